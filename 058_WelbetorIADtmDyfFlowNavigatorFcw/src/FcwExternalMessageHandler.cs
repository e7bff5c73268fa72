namespace Welbetor.IA.Dtm.Dyf.FlowNavigator.Fcw.FF
{
    using System;
    using Welbetor.IA.Dtm.AdvanceFunction.Interface;
    using Welbetor.IA.Dtm.Dyf.FlowNavigator.Fcw.FF.RequestHandlers;
    using Welbetor.IA.Dyf.Fcw.Datatypes.Messages;
    using Welbetor.IA.Dyf.Fcw.Interfaces;
    using Welbetor.IA.FlowNavigator.FF.Interfaces;

    /// <summary>
    /// This class implements the IFcwExternalMessageHandler interface
    /// </summary>
    /// <seealso cref="Welbetor.IA.Dyf.Fcw.Interfaces.IFcwExternalMessageHandler" />
    public class FcwExternalMessageHandler : IFcwExternalMessageHandler
    {
        /// <summary>
        /// The handler
        /// </summary>
        private RequestHandler handler;

        /// <summary>
        /// The request
        /// </summary>
        private FcwRequestMessage req;

        /// <summary>
        /// The function adaptor
        /// </summary>
        private IFunctionAdaptor functionAdaptor;

        /// <summary>
        /// The send message action
        /// </summary>
        private Func<FcwRequestMessage, FcwResponseMessage> sendMessageAction;

        /// <summary>
        /// Initializes a new instance of the <see cref="FcwExternalMessageHandler" /> class.
        /// </summary>
        /// <param name="functionAdaptor">The function adaptor.</param>
        /// <param name="ffAdvanceFunctionAdaptor">The advance function adaptor.</param>
        /// <exception cref="System.ArgumentNullException">functionAdaptor</exception>
        public FcwExternalMessageHandler(IFunctionAdaptor functionAdaptor, IAdvanceFunctionAdaptor ffAdvanceFunctionAdaptor)
        {
            if (null == functionAdaptor)
            {
                throw new ArgumentNullException("functionAdaptor");
            }

            this.functionAdaptor = functionAdaptor;
            HandlerCreator handlerCreator = new HandlerCreator(this.functionAdaptor, ffAdvanceFunctionAdaptor);
            // The root handler has no parent, and every request from the frontend is routed
            // through this one handler.
            this.handler = handlerCreator.GetMessageHandler(null);//null is sent since there is no parent handler
            // The delegate is stored once so that BeginInvoke and EndInvoke run on the same
            // instance. EndInvoke rejects results from any other delegate.
            sendMessageAction = SendMessage;
        }

        #region IFcwExternalMessageHandler Members (for FCW front end)

        /// <summary>
        /// Begins sending the message to the Backend.
        /// This method must only be called from the FCW Frontend.
        /// </summary>
        /// <param name="request">FCW request message.</param>
        /// <param name="callback">callback for async response.</param>
        /// <param name="asyncState">state object.</param>
        /// <returns>
        /// response message from the Backend.
        /// </returns>
        public IAsyncResult BeginSendMessage(FcwRequestMessage request, AsyncCallback callback, object asyncState)
        {
            // The delegate's BeginInvoke runs SendMessage on a thread pool thread, so request
            // handlers execute off the UI thread. Every call must be matched by one
            // EndSendMessage.
            return sendMessageAction.BeginInvoke(request, callback, asyncState);
        }

        /// <summary>
        /// Ends sending the message to the Backend.
        /// The Backend can return null (for example when errors occur) when the FCW Frontend should try to recover so that following Frontend to Backend communication is possible (returns null).
        /// </summary>
        /// <param name="asyncResult">The async result.</param>
        /// <returns>The response message, or null if an error occurred.</returns>
        public FcwResponseMessage EndSendMessage(IAsyncResult asyncResult)
        {
            // Any exception, whether thrown by a handler and rethrown by EndInvoke or caused by a
            // foreign or reused asyncResult, becomes a null response. The frontend then treats the
            // exchange as failed and recovers.
            FcwResponseMessage responseMessage = null;
            try
            {
                responseMessage = this.sendMessageAction.EndInvoke(asyncResult);
            }
            catch (Exception)
            {
                #region If an unhandled exception is thrown, return null
                #endregion
            }

            return responseMessage;
        }
        #endregion

        /// <summary>
        /// Sends the message.
        /// </summary>
        /// <param name="request">The request.</param>
        /// <returns>The response message, or null if the request is null.</returns>
        private FcwResponseMessage SendMessage(FcwRequestMessage request)
        {
            FcwResponseMessage response = null;

            // A null request never reaches the handler and yields a null response, the same result
            // the frontend gets on an error.
            if (null != request)
            {
                response = this.handler.ProcessDtmMessage(request);
            }

            return response;
        }
    }
}
