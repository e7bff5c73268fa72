namespace Welbetor.IA.Dyf.Fcw.Interfaces
{
    using System;
    using System.Collections.Generic;
    using Welbetor.IA.Dyf.Fcw.Datatypes.Messages;

    /// <summary>
    /// The UI data access proxy agent interface.
    /// </summary>
    public interface IUiDataAccessProxyAgent
    {
        /// <summary>
        /// Gets bus ID
        /// </summary>
        string BusID { get; }

        /// <summary>
        /// Begin process messages.
        /// </summary>
        /// <param name="requests">
        /// The request message.
        /// </param>
        /// <param name="callback">
        /// The async method callback.
        /// </param>
        /// <param name="asyncState">
        /// The async state.
        /// </param>
        /// <returns>
        /// The async result.
        /// </returns>
        IAsyncResult BeginProcessMessage(IEnumerable<FcwRequestMessage> requests, AsyncCallback callback, object asyncState);

        /// <summary>
        /// End process messages.
        /// </summary>
        /// <param name="asyncResult">
        /// The async operation result.
        /// </param>
        /// <returns>
        /// The response message.
        /// </returns>
        IEnumerable<FcwResponseMessage> EndProcessMessage(IAsyncResult asyncResult);
    }
}
