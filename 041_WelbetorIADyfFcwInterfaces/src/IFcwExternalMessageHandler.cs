namespace Welbetor.IA.Dyf.Fcw.Interfaces
{
    using System;
    using Welbetor.IA.Dyf.Fcw.Datatypes.Messages;

    /// <summary>
    /// Represents external message handler interface
    /// </summary>
    public interface IFcwExternalMessageHandler
    {
        /// <summary>
        /// BeginSendMessage
        /// </summary>
        /// <param name="request">
        /// The request message
        /// </param>
        /// <param name="callback">
        /// The async method callback
        /// </param>
        /// <param name="asyncState">
        /// The async state
        /// </param>
        /// <returns>
        /// The async result
        /// </returns>
        IAsyncResult BeginSendMessage(FcwRequestMessage request, AsyncCallback callback, object asyncState);

        /// <summary>
        /// EndSendMessage
        /// </summary>
        /// <param name="asyncResult">
        /// The async operation result
        /// </param>
        /// <returns>
        /// The response message
        /// </returns>
        FcwResponseMessage EndSendMessage(IAsyncResult asyncResult);
    }
}
