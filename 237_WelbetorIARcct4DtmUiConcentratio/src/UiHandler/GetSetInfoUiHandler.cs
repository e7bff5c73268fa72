/*
 * Reads the stored set information from the DTM for Rcct4GetSetInfoRequestMessage requests, and
 * passes any other request to the successor. It shows a wait progress and sends a
 * ReadSetInfoDtmRequestMessage tagged with the function's invoke id inside a synchronous
 * DtmOperation. In OnCompleted, the first ReadSetInfoDtmResponseMessage becomes an
 * Rcct4GetSetInfoResponseMessage carrying the set list and the selected set. The progress
 * indicator lives in a field shared by the request and completion paths.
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
using Welbetor.IA.Rcct.Common.DataTypes.Download;
using Welbetor.IA.Rcct.Dtm.Message.Concentration.Request;
using Welbetor.IA.Rcct.Dtm.Message.Concentration.Response;
using Welbetor.IA.Rcct4.Dtm.Ui.Concentration.Properties;
using Welbetor.IA.Rcct4.Message.Request;
using Welbetor.IA.Rcct4.Message.Response;

namespace Welbetor.IA.Rcct4.Dtm.Ui.Concentration.UiHandler
{
    internal class GetSetInfoUiHandler : BaseUiHandler
    {
        /// <summary>
        /// Created in ProcessMessage and finished in OnCompleted, which sets it to 100 percent,
        /// disposes it and clears it.
        /// </summary>
        private IProgressUi setinfoProgress;

        internal GetSetInfoUiHandler(IUserInterfaceFunctionComponent dtmComponent)
            : base(dtmComponent)
        {
        }

        internal override void ProcessMessage(
            RcctBaseRequestMessage rcctRequestMessage, 
            Action<RcctBaseResponseMessage> callback = null)
        {
            Rcct4GetSetInfoRequestMessage getSetInfoRequestMessage =
                    rcctRequestMessage as Rcct4GetSetInfoRequestMessage;

            if (getSetInfoRequestMessage == null)
            {
                if (Successor != null)
                {
                    Successor.ProcessMessage(rcctRequestMessage, callback);
                }

                return;
            }

            // Shown before the request is sent, so the progress field is already set when
            // OnCompleted runs and disposes it.
            Action action = new Action(() =>
                {
                    setinfoProgress =
                        dtmComponent.FrameUi.ShowProgress(RcctResources.Wait, null);
                });
            action.Invoke();

            ReadSetInfoDtmRequestMessage readSetInfoRequestMsg =
                        new ReadSetInfoDtmRequestMessage(
                        dtmComponent.Function.InvokeId);

            FdtList<Fdt.Dtm.DtmRequestMessage> dtmRequests =
                        new FdtList<Fdt.Dtm.DtmRequestMessage>();
            dtmRequests.Add(readSetInfoRequestMsg);

            // The callback is the last argument to BeginSendMessages, so it comes back to
            // OnCompleted as ar.AsyncState.
            DtmOperation operation = new DtmOperation(
                        "Processing SetInfo",
                        context =>
                        {
                            dtmComponent.DtmUiMessaging.BeginSendMessages(
                                dtmRequests,
                                null,
                                new AsyncCallback(OnCompleted),
                                callback);
                        });

                    dtmComponent.DtmOperation.Start(
                        "Processing SetInfo",
                        operation,
                        DtmOperationExecutionType.Synchronous,
                        DtmOperationThreadType.Generator);
        }
        
        /// <summary>
        /// Every outcome, whether the reply was used, rejected or threw, ends the progress display
        /// in the finally block.
        /// </summary>
        private void OnCompleted(IAsyncResult ar)
        {
            if (ar != null)
            {
                try
                {
                    FdtList<Fdt.Dtm.DtmResponseMessage> responses =
                                dtmComponent.DtmUiMessaging.EndSendMessages(ar);

                    // All five checks must pass for the caller to get a reply; otherwise the user
                    // sees a Failed message box and the callback is not called. Because the
                    // callback travels as AsyncState, a request sent without a callback also lands
                    // in this failure path.
                    if (ar.AsyncState != null &&
                        responses != null &&
                        responses.Count > 0 &&
                        responses[0] != null &&
                        responses[0] is ReadSetInfoDtmResponseMessage)
                    {
                        // SetInfo is copied into a list with ToList before it is wrapped together
                        // with the selected set.
                        ReadSetInfoDtmResponseMessage setInfoResponse = responses[0] as ReadSetInfoDtmResponseMessage;
                        (ar.AsyncState as Action<RcctBaseResponseMessage>)(
                            new Rcct4GetSetInfoResponseMessage(setInfoResponse.SetInfo.ToList(), setInfoResponse.SelectedSet));
                    }
                    else
                    {
                        dtmComponent.FrameUi.ShowMessageBox(
                            RcctResources.Failed,
                            RcctResources.Rotamass,
                            MessageBoxButton.OK,
                            MessageBoxImage.Stop);
                    }
                }
                catch (Exception ex)
                {
                    // Exceptions, including those from EndSendMessages or from the callback
                    // itself, are logged and shown with the same Failed message box as a rejected
                    // reply.
                    LoggerUtility.Log(ex.Message, ex.StackTrace);
                    dtmComponent.FrameUi.ShowMessageBox(
                            RcctResources.Failed,
                            RcctResources.Rotamass,
                            MessageBoxButton.OK,
                            MessageBoxImage.Stop);
                }
                finally
                {
                    if (setinfoProgress != null)
                    {
                        setinfoProgress.UpdateProgress(new ProgressInfo(100));
                        setinfoProgress.Dispose();
                        setinfoProgress = null;
                    }
                }   
            }
        }
    }
}
