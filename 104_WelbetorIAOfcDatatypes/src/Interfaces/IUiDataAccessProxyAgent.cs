using System;
using System.Collections.Generic;
using Welbetor.IA.Ofc.Datatypes.Messages;

namespace Welbetor.IA.Ofc.Interfaces
{
    /// <summary>
    /// UI side data access interface: sends OFC requests to the DTM and hands back the responses.
    /// </summary>
    public interface IUiDataAccessProxyAgent
    {
        /// <summary>
        /// message processing start method
        /// </summary>
        /// <param name="requests">OFC request messages</param>
        /// <param name="callback">called with the OFC response messages</param>
        void ProcessMessage(List<OfcRequestMessage> requests, Action<List<OfcResponseMessage>> callback = null);
    }
}
