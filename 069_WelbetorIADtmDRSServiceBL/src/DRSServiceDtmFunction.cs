/*
 * Business logic of the DRS service DTM function. It unwraps DRS request messages from the FDT
 * message list and runs each one through a handler chosen by its exact type, on a delegate invoked
 * asynchronously. It then wraps the results back into DTM response messages. BeginSendMessages
 * starts the work and EndSendMessages collects it, so EndSendMessages must get the IAsyncResult
 * that BeginSendMessages returned. Initialize stores the function adaptor that every handler uses
 * for device access. ServiceParameterTable comes from a subclass and is the table the parameter
 * handlers share.
 */
using System;
using Fdt;
using Fdt.Dtm;
using Welbetor.IA.AdvanceFunction.UI.DataTypes;
using Welbetor.IA.Dtm.AdvanceFunction.DataTypes;
using Welbetor.IA.Dtm.AdvanceFunction.Interface;
using Welbetor.IA.Dtm.DRS.Service.BL.MessageHandlers;
using Welbetor.IA.Dtm.DRS.Service.Datatypes.Messages;
using Welbetor.IA.DRS.Service.Datatypes.Messages;
using Welbetor.IA.DRS.Service.Datatypes.Parameter;

namespace Welbetor.IA.Dtm.DRS.Service.BL
{
    /// <summary>
    /// DRS service DTM function business logic
    /// </summary>
    public abstract class DRSServiceDtmFunction : IYDtmFunction
    {
        /// <summary>
        /// Set only by Initialize; until then, each handler that ProcessMessage creates receives
        /// null.
        /// </summary>
        private IFunctionAdaptor functionAdaptor;
        public abstract ServiceParameterTable ServiceParameterTable { get; }
        /// <summary>
        /// Created once in the constructor, so BeginSendMessages and EndSendMessages invoke and end
        /// the same delegate instance.
        /// </summary>
        private Func<System.Collections.Generic.List<AdvanceFunctionRequestMessage>, System.Collections.Generic.List<AdvanceFunctionResponseMessage>>
                    sendMessageFunc = null;

        public DRSServiceDtmFunction()
        {
            // Processes requests one after another in list order, so the response list lines up
            // with the request list, including null entries for requests ProcessMessage does not
            // recognise.
            sendMessageFunc = (requests) =>
            {
                System.Collections.Generic.List<AdvanceFunctionResponseMessage> responses = new System.Collections.Generic.List<AdvanceFunctionResponseMessage>();
                foreach (AdvanceFunctionRequestMessage request in requests)
                {
                    responses.Add(this.ProcessMessage(request));
                }
                return responses;
            };
        }

        /// <summary>
        /// Process advance function request message
        /// </summary>
        /// <param name="requestMessage">advance function request message</param>
        /// <returns>advance function response message</returns>
        public AdvanceFunctionResponseMessage ProcessMessage(AdvanceFunctionRequestMessage requestMessage)
        {
            if (requestMessage != null)
            {
                // Dispatch compares exact runtime types, so a subclass of one of these request
                // types falls through to the null result; a new handler is built for each message.
                if (requestMessage.GetType() == typeof(ReadParameterRequestMessage))
                {
                    ReadParameterRequestHandler readParameterRequestHandler = new ReadParameterRequestHandler(this.functionAdaptor, ServiceParameterTable);
                    return readParameterRequestHandler.ProcessDtmMessage(requestMessage);
                }

                if (requestMessage.GetType() == typeof(GetParameterValueRequestMessage))
                {
                    GetParameterValueRequestHandler getPolicyByNameRequestHandler = new GetParameterValueRequestHandler(this.functionAdaptor, ServiceParameterTable);
                    return getPolicyByNameRequestHandler.ProcessDtmMessage(requestMessage);
                }

                if (requestMessage.GetType() == typeof(ReadMemoryRequestMessage))
                {
                    ReadMemoryRequestHandler readMemoryRequestHandler = new ReadMemoryRequestHandler(this.functionAdaptor);
                    return readMemoryRequestHandler.ProcessDtmMessage(requestMessage);
                }

                if (requestMessage.GetType() == typeof(ClearRecoverCountRequestMessage))
                {
                    ClearRecoverCountRequestHandler readMemoryRequestHandler = new ClearRecoverCountRequestHandler(this.functionAdaptor);
                    return readMemoryRequestHandler.ProcessDtmMessage(requestMessage);
                }
            }
            // Reached for a null request or for any other message type.
            return null;
        }

        /// <summary>
        /// Begin to send message to function
        /// </summary>
        /// <param name="requestMessages">request message list</param>
        /// <param name="progress">progress callback</param>
        /// <param name="callback">download message callback</param>
        /// <param name="asyncState">async state</param>
        /// <returns>async result</returns>
        public IAsyncResult BeginSendMessages(FdtList<DtmRequestMessage>
            requestMessages, ProgressCallback<FdtList<DtmResponseMessage>> progress, AsyncCallback callback, object asyncState)
        {
            System.Collections.Generic.List<AdvanceFunctionRequestMessage> requests = new System.Collections.Generic.List<AdvanceFunctionRequestMessage>();
            // Items that are not DRSServiceDtmRequestMessage are skipped, so they get no response
            // at all.
            foreach (var request in requestMessages)
            {
                DRSServiceDtmRequestMessage drsRequest = request as DRSServiceDtmRequestMessage;
                if (drsRequest != null)
                {
                    requests.Add(drsRequest.RequestMessage);
                }
            }
            // The progress callback is not used; callback and asyncState go straight to the
            // delegate's asynchronous invocation.
            return sendMessageFunc.BeginInvoke(requests, callback, asyncState);
        }

        /// <summary>
        /// Cancel the sending of messages
        /// </summary>
        /// <param name="asyncResult">async result</param>
        public void CancelSendMessages(IAsyncResult asyncResult) { }

        /// <summary>
        /// End the sending of messages
        /// </summary>
        /// <param name="asyncResult">async result</param>
        public Fdt.FdtList<DtmResponseMessage> EndSendMessages(IAsyncResult asyncResult)
        {
            // Blocks until the delegate finishes and rethrows any exception raised inside it.
            var advanceFunctionResponses = sendMessageFunc.EndInvoke(asyncResult);
            var dtmResponses = new FdtList<DtmResponseMessage>();
            foreach (var r in advanceFunctionResponses)
            {
                // Each result is wrapped, even a null one, so the output count equals the number
                // of DRS requests taken in by BeginSendMessages.
                dtmResponses.Add(new DRSServiceDtmResponseMessage(r));
            }
            return dtmResponses;
        }

        /// <summary>
        /// Get the parameter info collection
        /// </summary>
        /// <returns>always null</returns>
        public System.Collections.Generic.IEnumerable<ParameterInfo> GetParameterInfoCollection()
        {
            return null;
        }

        /// <summary>
        /// Initializes the DTM.
        /// </summary>
        public void Initialize(IFunctionAdaptor functionComponent)
        {
            this.functionAdaptor = functionComponent;
        }
    }
}
