namespace Welbetor.IA.Dtm.Device.AdvFunc.BL
{
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using Welbetor.IA.AdvanceFunction.UI.DataTypes;
    using Welbetor.IA.Dtm.AdvanceFunction.DataTypes;
    using Welbetor.IA.Dtm.AdvanceFunction.Interface;
    using Welbetor.IA.Dtm.Device.AdvFunc.Datatypes;
    using Welbetor.IA.Dtm.Device.AdvFunc.Interfaces;
    using Fdt;
    using Fdt.Dtm;

    /// <summary>
    /// Base for the plug-in's advanced functions. Requests are filtered by the derived class,
    /// routed one by one through the handler manager on a delegate, and each answer is wrapped back
    /// into a DTM response.
    /// </summary>
    public abstract class AdvFunctionBaseBL : IYDtmFunction
    {
        #region - Constructor-

        public AdvFunctionBaseBL()
        {
            // Processes requests in order and keeps one response per request, including null when
            // no handler is registered for its type. EndSendMessages passes each one, null or not,
            // to CreateDtmResponseMessage.
            sendMessageFunc = (requests) =>
            {
                var responses = new List<AdvanceFunctionResponseMessage>();

                foreach (var request in requests)
                {
                    responses.Add(MessageHandlerMananger.ProcessMessage(request));
                }

                return responses;
            };
        }

        /// <summary>
        /// Protected so a derived class can replace the pipeline. BeginSendMessages and
        /// EndSendMessages must use the same delegate instance, because EndInvoke only accepts a
        /// result from its own BeginInvoke.
        /// </summary>
        protected Func<List<AdvanceFunctionRequestMessage>, List<AdvanceFunctionResponseMessage>> sendMessageFunc;

        #endregion

        #region - Properties -
        public abstract IFunctionComponentAdaptor FunctionComponentAdaptor { get; }

        public abstract AdvFuncMessageHandlerManager MessageHandlerMananger { get; }

        #endregion

        #region - Methods -
        protected abstract AdvFuncDtmRequestMessage CheckDtmRequestMessage(DtmRequestMessage request);

        protected abstract AdvFuncDtmResponseMessage CreateDtmResponseMessage(AdvanceFunctionResponseMessage item);

        /// <summary>
        /// Start the asynchronous operation of sending messages
        /// </summary>
        /// <param name="requestMessages">A request compilation of
        /// sending messages</param>
        /// <param name="progress">The event processing of progress</param>
        /// <param name="callback">The event processing of the complete operation</param>
        /// <param name="asyncState">The user information of the operation of this occurrence</param>
        /// <returns>IAsyncResult represents a result of the accepted a
        /// sending message for the progress of the asynchronous operation</returns>
        /// <exception cref="System.ArgumentException">thrown when a sending
        /// message failed.</exception>
        public virtual IAsyncResult BeginSendMessages(FdtList<DtmRequestMessage> requestMessages, ProgressCallback<FdtList<DtmResponseMessage>> progress, AsyncCallback callback, object asyncState)
        {
            // Messages for which CheckDtmRequestMessage returns null are dropped here. The
            // response list can therefore be shorter than the request list, and responses cannot
            // be matched to requests by position alone.
            var messageList = new List<AdvanceFunctionRequestMessage>();

            foreach (var message in requestMessages)
            {
                var advMessage = this.CheckDtmRequestMessage(message);
                if (advMessage != null)
                {
                    messageList.Add(advMessage.Message);
                }
            }

            // Delegate BeginInvoke runs the lambda on a thread-pool thread. Handlers may therefore
            // run off the caller's thread, and the progress callback is never used.
            return sendMessageFunc.BeginInvoke(messageList, callback, asyncState);
        }

        /// <summary>
        /// Cancel the underway asynchronous operation
        /// </summary>
        /// <param name="asyncResult">The result of the target asynchronous operation of the cancel</param>
        public void CancelSendMessages(IAsyncResult asyncResult)
        {
            // Do nothing
        }

        /// <summary>
        /// End the asynchronous operation of the sending message
        /// </summary>
        /// <param name="asyncResult">one accepted from the corresponding
        /// asynchronous operation result is BeginSendMessage</param>
        /// <returns>this is the sending message of waiting list acceptance.</returns>
        public virtual FdtList<DtmResponseMessage> EndSendMessages(IAsyncResult asyncResult)
        {
            // EndInvoke blocks until processing is finished and rethrows any exception a handler
            // did not catch.
            var responnses = this.sendMessageFunc.EndInvoke(asyncResult);
            var dtmResponseMessages = new FdtList<DtmResponseMessage>();
            foreach(var response in responnses)
            {
                dtmResponseMessages.Add(this.CreateDtmResponseMessage(response));
            }
            return dtmResponseMessages;
        }

        #endregion

        #region - Functions added for Release1.5.2 -
        public IEnumerable<ParameterInfo> GetParameterInfoCollection()
        {
            return null;
        }
        #endregion

        #region - IDtmFunction I/F -
        public virtual void Initialize(IFunctionAdaptor functionComponent)
        {
            // FunctionComponentAdaptor must already return an instance here. Handlers that
            // subscribe to FunctionAdaptor events in their constructors need this call to have
            // happened before they are created.
            FunctionComponentAdaptor.FunctionAdaptor = functionComponent;
        }

        #endregion
    }
}
