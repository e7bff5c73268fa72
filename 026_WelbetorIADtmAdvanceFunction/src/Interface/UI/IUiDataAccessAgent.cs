using System.Collections.Generic;
using Welbetor.IA.Dtm.AdvanceFunction.DataTypes;
using System;

namespace Welbetor.IA.Dtm.AdvanceFunction.Interface.UI
{
    /// <summary>
    /// Interface for processing data access request generated in the DTM's User Interface.
    /// </summary>
    public interface IUiDataAccessAgent
    {
        /// <summary>
        /// Processes a batch of UI requests and reports the results through the callback rather
        /// than a return value, so the callback may run after the call returns.
        /// </summary>
        void ProcessMessage ( IEnumerable<AdvancedFunctionRequestMessage> requests, Action<IEnumerable<AdvancedFunctionResponseMessage>> callback);                
    }
}
