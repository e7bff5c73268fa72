/*
 * Handles standard and advanced concentration calculation requests as one link in a chain of
 * handlers, and passes any other request to the successor. A matching request is wrapped in a
 * ConcentrationDtmRequestMessage tagged with the function's invoke id. That message is sent
 * through the DTM UI messaging inside a DtmOperation. The caller's callback travels as the async
 * state of the send, so OnCompleted can hand it the RcctBaseResponseMessage unwrapped from the
 * first response.
 */
using System;
using System.Linq;
using System.Windows;
using Fdt;
using Fdt.Dtm;
using Fdt.Dtm.CommonComponent.Contract.DtmOperations;
using Fdt.Dtm.CommonComponent.Contract.UserInterface;
using Fdt.Dtm.CommonComponent.Infrastructure.DtmOperations;
using Fdt.Frame.Ui;
using Welbetor.IA.Rcct.BaseMessage;
using Welbetor.IA.Rcct.Common;
using Welbetor.IA.Rcct.Dtm.Message;
using Welbetor.IA.Rcct4.Dtm.Ui.Concentration.Properties;
using Welbetor.IA.Rcct4.Message.Request;


namespace Welbetor.IA.Rcct4.Dtm.Ui.Concentration.UiHandler
{
    internal class CalculationUiHandler : BaseUiHandler
    {
        private IProgressUi calculateProgress;


        internal CalculationUiHandler(IUserInterfaceFunctionComponent dtmComponent)
            : base(dtmComponent)
        {
        }
        
        
        /// <summary>
        /// A null request fails both type tests and goes to the successor, if there is one. With no
        /// successor, any unmatched request is dropped without calling the callback.
        /// </summary>
        internal override void ProcessMessage(
            RcctBaseRequestMessage rcctRequestMessage,
            Action<RcctBaseResponseMessage> callback = null)
        {
            if (rcctRequestMessage != null &&
                (rcctRequestMessage is Rcct4StandardCalculationRequestMessage ||
                 rcctRequestMessage is Rcct4AdvancedCalculationRequestMessage))
            {
                FdtList<Fdt.Dtm.DtmRequestMessage> dtmRequests =
                        new FdtList<Fdt.Dtm.DtmRequestMessage>();
                dtmRequests.Add(new ConcentrationDtmRequestMessage(
                    dtmComponent.Function.InvokeId, rcctRequestMessage));

                // The send runs inside a DtmOperation started synchronously on the generator
                // thread type. The reply is handled in OnCompleted, not here.
                DtmOperation operation = new DtmOperation(
                        "Processing Calculation",
                        context =>
                        {
                            // The callback is the last argument, so it comes back to OnCompleted
                            // as ar.AsyncState.
                            dtmComponent.DtmUiMessaging.BeginSendMessages(
                                dtmRequests,
                                null,
                                new AsyncCallback(OnCompleted),
                                callback);

                        });

                dtmComponent.DtmOperation.Start(
                    "Processing Calculation",
                    operation,
                    DtmOperationExecutionType.Synchronous,
                    DtmOperationThreadType.Generator);
                   
            }
            else if (Successor != null)
            {
                Successor.ProcessMessage(rcctRequestMessage, callback);
            }
        }
       
        /// <summary>
        /// Ends the send and, when a callback was given and at least one response came back, calls
        /// it with the wrapped response of the first one. Any exception, including one from
        /// EndSendMessages or from the callback itself, is logged and shown to the user in a Failed
        /// message box. A null ar does nothing.
        /// </summary>
        private void OnCompleted(IAsyncResult ar)
        {
            if (ar != null)
            {
                try
                {
                    FdtList<DtmResponseMessage> responses =
                                dtmComponent.DtmUiMessaging.EndSendMessages(ar);

                    // With no callback or no responses, the caller gets no reply and no message
                    // box is shown.
                    if (ar.AsyncState != null &&
                        responses != null &&
                        responses.Count > 0)
                    {
                        (ar.AsyncState as Action<RcctBaseResponseMessage>)(
                            (responses.FirstOrDefault() as ConcentrationDtmResponseMessage).RcctBaseResponseMessage);
                    }
                }
                catch (Exception ex)
                {
                    LoggerUtility.Log(ex.Message, ex.StackTrace);
                    dtmComponent.FrameUi.ShowMessageBox(
                                RcctResources.Failed,
                                RcctResources.Rotamass,
                                MessageBoxButton.OK,
                                MessageBoxImage.Stop);
                }
                finally
                {
                    if (calculateProgress != null)
                    {
                        calculateProgress.UpdateProgress(new ProgressInfo(100));
                        calculateProgress.Dispose();
                        calculateProgress = null;
                    }
                }
            }
        }
    }
}
