using System;
using System.Collections.Generic;
using Welbetor.IA.Fcw.Datatypes.Messages;

namespace Welbetor.IA.Fcw.Interfaces
{
    /// <summary>
    /// UI side control-related interface
    /// </summary>
    public interface IUiDataAccessProxyAgent
    {
        /// <summary>
        /// Bus specification ID
        /// </summary>
        string BusID { get; }

        /// <summary>
        /// message processing start method
        /// </summary>
        /// <param name="requests"></param>
        /// <param name="callback"></param>
        void ProcessMessage(List<FcwRequestMessage> requests, Action<List<FcwResponseMessage>> callback = null);
    }
}
