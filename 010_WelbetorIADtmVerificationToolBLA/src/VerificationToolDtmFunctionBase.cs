using Fdt;
using Fdt.Dtm;
using Fdt.Dtm.DataAccess;
using Welbetor.IA.AdvanceFunction.UI.DataTypes;
using Welbetor.IA.Dtm.AdvanceFunction.DataTypes;
using Welbetor.IA.Dtm.AdvanceFunction.Interface;
using Welbetor.IA.Dtm.VerificationTool.BL.AXG.HART.MessageHandlers;
using System.Collections.Generic;
using Welbetor.IA.Dtm.VerificationTool.Datatypes.Messages;

namespace Welbetor.IA.Dtm.VerificationTool.BL.AXG.HART
{
    /// <summary>
    /// represents the VerificationToolDtmFunctionBase
    /// </summary>
    public class VerificationToolDtmFunctionBase : IYDtmFunction
    {
        #region message handler functions
        /// <summary>
        /// message handler manager
        /// </summary>
        private VerificationToolHandlerManager handlerManager;

        /// <summary>
        /// maintains functionAdaptor
        /// </summary>
        protected IFunctionAdaptor functionAdaptor;

        /// <summary>
        /// Gets an instance of VerificationToolHandlerManager
        /// </summary>
        public VerificationToolHandlerManager HandlerManager
        {
            get
            {
                if (this.handlerManager == null)
                {
                    // Created lazily from whatever adaptor is set at first access; an access
                    // before Initialize builds the manager with a null adaptor and keeps it.
                    this.handlerManager = new VerificationToolHandlerManager(this.functionAdaptor);
                }

                return this.handlerManager;
            }
        }

        /// <summary>
        /// Initializes a new instance of the VerificationToolDtmFunctionBase class
        /// </summary>
        public VerificationToolDtmFunctionBase()
        {
            // Requests are handled one after another, and the responses come back in the same
            // order as the requests.
            this.sendMessageFunc = (requests) =>
            {
                var responses = new List<AdvanceFunctionResponseMessage>();
                foreach (var request in requests)
                {
                    responses.Add(this.HandlerManager.ProcessMessage(request));
                }

                return responses;
            };
        }

        /// <summary>
        /// Sends the request messages to Dtm functionality. 
        /// Its caller can be notified of an asynchronous write operation.
        /// </summary>
        /// <param name="requestMessages">Request messages to send to Dtm functionality.</param>
        /// <param name="progress">Reports progress to client while the api is processing.</param>
        /// <param name="callback">Users method to be called when the function has completed.</param>
        /// <param name="asyncState">An user-defined object that qualifies or contains information about an asynchronous.</param>
        /// <returns>Async status for BeginSendMessages function.</returns>
        public System.IAsyncResult BeginSendMessages(FdtList<DtmRequestMessage> requestMessages, ProgressCallback<FdtList<DtmResponseMessage>> progress, System.AsyncCallback callback, object asyncState)
        {
            var requests = new List<AdvanceFunctionRequestMessage>();
            // Messages that are not VerificationToolDtmRequestMessage are dropped silently, so the
            // response count can be lower than the request count.
            foreach (DtmRequestMessage message in requestMessages)
            {
                var requestMessage = message as VerificationToolDtmRequestMessage;
                if (requestMessage != null)
                {
                    requests.Add(requestMessage.Message);
                }
            }

            // Delegate BeginInvoke runs the handlers on a thread-pool thread; the progress
            // callback is never called.
            return this.sendMessageFunc.BeginInvoke(requests, callback, asyncState);
        }

        /// <summary>
        /// Cancels the BeginSendMessages request corresponding to an async object.
        /// </summary>
        /// <param name="asyncResult">The async status for message sending.</param>
        public void CancelSendMessages(System.IAsyncResult asyncResult)
        {
        }

        /// <summary>
        /// Returns the result of BeginSendMessages function invocation.
        /// </summary>
        /// <param name="asyncResult">The async status for message sending.</param>
        /// <returns>Result of progress callback FdtList of DtmResponseMessage</returns>
        public FdtList<DtmResponseMessage> EndSendMessages(System.IAsyncResult asyncResult)
        {
            // EndInvoke rethrows any exception thrown by a handler while the messages were being
            // processed.
            List<AdvanceFunctionResponseMessage> responses = this.sendMessageFunc.EndInvoke(asyncResult);
            var responseMessages = new FdtList<DtmResponseMessage>();
            foreach (var response in responses)
            {
                responseMessages.Add(new VerificationToolDtmResponseMessage(response));
            }

            return responseMessages;
        }
        #endregion

        #region parameter access functions
        /// <summary>
        /// Returns all of the ids of the parameters of the functionality handled by the DTM, along with the type of each the parameter.
        /// </summary>
        /// <returns>Enumerable of ParameterInfo</returns>
        public IEnumerable<ParameterInfo> GetParameterInfoCollection()
        {
            return null;
        }
        #endregion

        /// <summary>
        /// Initialize the Dtm function
        /// </summary>
        /// <param name="functionComponent"> Reference to the IDtmFunctionAdaptor</param>
        public virtual void Initialize(IFunctionAdaptor functionComponent)
        {
            this.functionAdaptor = functionComponent;
            // Reading the property forces the handler manager to be built now, with the adaptor
            // just stored.
            var p = this.HandlerManager; // do some initialize for handlers
        }

        #region Member Variables 
        /// <summary>
        /// func of the sendMessageFunc
        /// </summary>
        private System.Func<List<AdvanceFunctionRequestMessage>, List<AdvanceFunctionResponseMessage>> sendMessageFunc;
        #endregion
    }
}
