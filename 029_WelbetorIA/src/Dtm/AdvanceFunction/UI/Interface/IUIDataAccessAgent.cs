using System;
using System.Collections.Generic;
using Welbetor.IA.AdvanceFunction.UI.DataTypes;

namespace Welbetor.IA.Dtm.AdvanceFunction.UI.Interface
{
    /// <summary>
    /// Defines data access methods for the client to communicate with its server counterpart.
    /// </summary>
    public interface IUIDataAccessAgent
    {
        /// <summary>
        /// Posts a message to the server by an UI client.
        /// </summary>
        /// <param name="requests">List of request message to be sent to server.</param>
        /// <param name="callback">Call back method to be run when UI client receive message from server as a response.</param>
        void ProcessMessage(List<AdvanceFunctionRequestMessage> requests, Action<List<AdvanceFunctionResponseMessage>> callback);
    }
}
