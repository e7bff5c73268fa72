namespace Welbetor.IA.Dtm.FlowNavigator.Fcw.FF
{
    using System;
    using System.Windows;
    using Welbetor.IA.Dtm.AdvanceFunction.Interface;
    using Welbetor.IA.Dtm.FlowNavigator.Fcw.FF.Handlers;
    using Welbetor.IA.Fcw.Datatypes.Messages;
    using Welbetor.IA.Fcw.Interfaces;

    /// <summary>
    /// Implementation of <see cref="IFcwExternalMessageHandler"/> interface.
    /// </summary>
    public class FcwExternalMessageHandler : IFcwExternalMessageHandler
    {
        /// <summary>
        /// The request handler.
        /// </summary>
        private RequestHandler handler;

        /// <summary>
        /// The FCW message.
        /// </summary>
        private FcwRequestMessage req = null;

        /// <summary>
        /// The function adaptor.
        /// </summary>
        private IFunctionAdaptor functionAdaptor;

        /// <summary>
        /// The action use delegate.
        /// </summary>
        private Func<FcwRequestMessage, FcwResponseMessage> sendMessageAction;

        /// <summary>
        /// Initializes a new instance of the <see cref="FcwExternalMessageHandler"/> class.
        /// </summary>
        /// <param name="functionAdaptor">The function adaptor.</param>
        /// <param name="ffFunctionAdaptor">The FF function adaptor.</param>
        /// <exception cref="System.ArgumentNullException">functionAdaptor - is <c>null</c>, ffFunctionAdaptor - is <c>null</c> </exception>
        public FcwExternalMessageHandler(IFunctionAdaptor functionAdaptor, Welbetor.IA.FlowNavigator.FF.Interfaces.IAdvanceFunctionAdaptor ffFunctionAdaptor)
        {
            // Both adaptors are required, because the handler creator below is built from both of
            // them.
            if (functionAdaptor == null)
            {
                throw new ArgumentNullException("functionAdaptor");
            }

            if (ffFunctionAdaptor == null)
            {
                throw new ArgumentNullException("ffFunctionAdaptor");
            }

            this.functionAdaptor = functionAdaptor;

            // Get request handler instance from HandlerCreator
            HandlerCreator creator = new HandlerCreator(this.functionAdaptor, ffFunctionAdaptor);
            if (creator != null)
            {
                // Null is passed as the message. The one handler returned here serves every
                // request this instance relays.
                this.handler = creator.GetMessageHandler(null);
            }

            // Wrapping SendMessage in a delegate lets BeginSendMessage and EndSendMessage use the
            // delegate's asynchronous invoke pattern. The request then runs on a thread-pool
            // thread, not the caller's.
            this.sendMessageAction = this.SendMessage;
        }

        /// <summary>
        /// Begins the send message.
        /// </summary>
        /// <param name="request">The request.</param>
        /// <param name="callback">The callback.</param>
        /// <param name="asyncState">State of the asynchronous.</param>
        /// <returns>IAsyncResult object</returns>
        public IAsyncResult BeginSendMessage(FcwRequestMessage request, AsyncCallback callback, object asyncState)
        {
            // The callback and state are passed through unchanged. Callers must hand the returned
            // IAsyncResult back to EndSendMessage to get the response.
            return this.sendMessageAction.BeginInvoke(request, callback, asyncState);
        }

        /// <summary>
        /// Ends the send message.
        /// </summary>
        /// <param name="asyncResult">The async result.</param>
        /// <returns>Response message from Native DTM.</returns>
        public FcwResponseMessage EndSendMessage(IAsyncResult asyncResult)
        {
            FcwResponseMessage resMsg = null;
            // Any exception raised while the request was handled surfaces from EndInvoke. It is
            // caught here, so the caller receives null rather than an exception.
            try
            {
                resMsg = this.sendMessageAction.EndInvoke(asyncResult);
            }
            catch (Exception)
            {
            }

            return resMsg;
        }

        /// <summary>
        /// Sends Fcw request.
        /// </summary>
        /// <param name="request">The request message.</param>
        /// <returns>Response message from Native DTM.</returns>
        private FcwResponseMessage SendMessage(FcwRequestMessage request)
        {
            FcwResponseMessage resMsg = null;

            // A null request yields a null response and never reaches the handler.
            if (request != null)
            {
                resMsg = this.handler.ProcessDtmMessage(request);
            }

            return resMsg;
        }
    }
}
