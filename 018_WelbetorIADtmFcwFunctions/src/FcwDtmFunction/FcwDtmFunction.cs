using System;
using System.Collections.Generic;
using Welbetor.IA.Dtm.AdvanceFunction.DataTypes;
using Welbetor.IA.Dtm.AdvanceFunction.Interface;
using Fdt;
using Fdt.Dtm;
using Welbetor.IA.Dtm.Fcw.Functions.DtmMessageHandlers;
using Welbetor.IA.Fcw;
using Welbetor.IA.Fcw.Datatypes.Messages;
using Welbetor.IA.Dtm.Fcw.Functions.Datatypes.Messages;
using Welbetor.IA.Fcw.Common.Utility;

namespace Welbetor.IA.Dtm.Fcw.Functions.FcwDtmFunction
{
    /// <summary>
    /// FCW DTM Function
    /// </summary>
    public class FcwDtmFunction : IYDtmFunction
    {
        #region FcwHandlerManager
        /// <summary>
        /// Gets the Fcw Handler Manager in Function from FCW.DLL project.
        /// </summary>
        private FcwHandlerManager FcwHandlerManager
        {
            get
            {
                // The manager is created on first use. It needs the adaptor from Initialize, and
                // the external handler's constructor throws if that adaptor is null.
                if (fcwHandlerManager == null)
                {
                    var externalMessageHandler = new DtmExternalMessageHandler(functionAdaptor);
                    fcwHandlerManager = new FcwHandlerManager(externalMessageHandler);
                }

                return fcwHandlerManager;
            }
        }
        #endregion

        // In this areas it declares the methods and variables that we need for our function.
        #region - Member(s)

        private IFunctionAdaptor functionAdaptor;
        private FcwHandlerManager fcwHandlerManager;

        FdtList<DtmResponseMessage> response;
		
        #endregion
		
        #region - Constructor(s)
        /// <summary>
        /// Initializes a new instance of the <see cref="FcwDtmFunction"/> class.
        /// </summary>
        public FcwDtmFunction()
        {
            // Assign DTM process to asynchronous method.
            funcResult = new Func<Fdt.FdtList<Fdt.Dtm.DtmRequestMessage>, Fdt.FdtList<Fdt.Dtm.DtmResponseMessage>>(ProcessDtmMessage);

            // Duplicate FCW.DLL assembly path resolve issue.
            AppDomain.CurrentDomain.AssemblyResolve += new System.ResolveEventHandler(AssemblyUtil.OnAssemblyResolve);
        }

        #endregion

        Func<FdtList<DtmRequestMessage>, FdtList<DtmResponseMessage>> funcResult;
		
        #region - Interface Implementation...

        /// <summary>
        /// The Cancel Send Messages method cancels a SendMessages.
        /// </summary>
        /// <param name="asyncResult">The AsyncResult object of SendMessages.</param>
        public void CancelSendMessages(IAsyncResult asyncResult)
        {
            // Cancelling is not supported. A started batch always runs to completion.
            throw new NotSupportedException();
        }

        /// <summary>
        /// The End Send Messages method event is called when the
        /// system needs to retrieve the DTMResponseMessage(s). After
        /// this method has been called, there will be no further
        /// calls to access these DTMResponseMessages.
        /// </summary>
        /// <param name="asyncResult">The AsyncResult object.</param>
        /// <returns>The FdtList DTMResponseMessage object.</returns>
        public FdtList<DtmResponseMessage> EndSendMessages(IAsyncResult asyncResult)
        {
            // Takes the IAsyncResult from BeginSendMessages. EndInvoke rethrows any exception that
            // ProcessDtmMessage raised.
            return funcResult.EndInvoke(asyncResult);
        }

        /// <summary>
        /// The Initialize method is called when the host has
        /// established a connection with DTM Function and it will
        /// set the context for the further iteration between host
        /// and Function DTM.
        /// </summary>
        /// <param name="ifunctionAdaptor">Interface for a Function DTM implements.</param>
        public void Initialize(IFunctionAdaptor ifunctionAdaptor)
        {
            functionAdaptor = ifunctionAdaptor;
        }

        /// <summary>
        /// Send the request(DTMRequestMessages) to the DTM, processes the 
        /// request(DTMRequestMessages) collection, and gets the response(DTMResponseMessages) collection.
        /// Function performs all input/output/calculation process, and response it to host.
        /// </summary>
        /// <param name="requestMessages">The DTM Request messages.</param>
        /// <param name="progress">The Progress callback method.</param>
        /// <param name="callback">The Async Callback method.</param>
        /// <param name="asyncState">The AsyncState object.</param>
        public IAsyncResult BeginSendMessages(FdtList<DtmRequestMessage> requestMessages, ProgressCallback<FdtList<DtmResponseMessage>> progress, AsyncCallback callback, object asyncState)
        {
            // The progress callback is not used. Results are available only through
            // EndSendMessages.
            return funcResult.BeginInvoke(requestMessages, callback, asyncState);
        }

        /// <summary>
        /// Gets the Collection of function input parameter information on an output parameter expression.
        /// </summary>
        /// <returns>Collection of function input parameter information.</returns>
        public IEnumerable<ParameterInfo> GetParameterInfoCollection()
        {
            throw new NotSupportedException();
        }
        #endregion

        #region ProcessDtmMessage method implement

        /// <summary>
        /// Process the DTM messages by using 'DtmExternalMessageHandler'.
        /// </summary>
        /// <param name="request">Collection of DTM request messages [IN]</param>
        /// <returns>Collection of DTM response messages</returns>
        private FdtList<DtmResponseMessage> ProcessDtmMessage(FdtList<DtmRequestMessage> request)
        {
            // A null request list gives a null result, not an empty list.
            if (request == null)
            {
                return null;
            }

            var dtmResponseMessage = new FdtList<DtmResponseMessage>();
            var inMessage = request as List<DtmRequestMessage>;
            // Each request yields exactly one response slot, in the same order as the requests.
            foreach (var item in inMessage)
            {
                var dtmFcwRequestMessage = (FcwDtmRequestMessage)item;
                FcwDtmResponseMessage fcwDtmResponseMessage = null;
                if (dtmFcwRequestMessage != null)
                {
                    try
                    {
                        // Every exception from the handler manager is swallowed. That request's
                        // slot is then left null.
                        var fcwResponseMessage = FcwHandlerManager.GetMessageHandler().ProcessDtmMessage(dtmFcwRequestMessage.FcwRequestMessage);
                        fcwDtmResponseMessage = new FcwDtmResponseMessage(fcwResponseMessage);
                    }
                    catch (Exception)
                    {
                    }
                }

                // The response is added even when it is null, so positions stay aligned with the
                // requests.
                dtmResponseMessage.Add(fcwDtmResponseMessage);
            }

            return dtmResponseMessage;
        }
        #endregion
    }
}
