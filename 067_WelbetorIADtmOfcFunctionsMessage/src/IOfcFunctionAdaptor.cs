using System;
using System.Collections.Generic;
using System.Linq;

namespace Welbetor.IA.Dtm.Ofc.Functions.MessageHandlers
{
    /// <summary>
    /// Function adapter wrapper for the hart advance functions
    /// </summary>
    public interface IOfcFunctionAdaptor
    {
        /// <summary>
        /// Begin Read with the functionadapter
        /// </summary>
        /// <param name="readRequests">The read requests.(Property Application/Slot or Unit/Index or Subindex)</param>
        /// <param name="progress">The progress.</param>
        /// <param name="callback">The callback.</param>
        /// <param name="asyncState">State of the asynchronous.</param>
        /// <returns>Result</returns>
        IEnumerable<Welbetor.IA.Dtm.AdvanceFunction.DataTypes.TransactionResponseInfo> BeginRead(
            IEnumerable<Welbetor.IA.Dtm.AdvanceFunction.DataTypes.ReadRequestInfo> readRequests,
            Fdt.ProgressCallback<IEnumerable<Welbetor.IA.Dtm.AdvanceFunction.DataTypes.TransactionResponseInfo>> progress = null,
            AsyncCallback callback = null,
            object asyncState = null);

        /// <summary>
        /// Begin Write with the functionadapter
        /// </summary>
        /// <param name="writeRequests">The write requests.</param>
        /// <param name="progress">The progress.</param>
        /// <param name="callback">The callback.</param>
        /// <param name="asyncState">State of the asynchronous.</param>
        /// <returns>Result</returns>
        IEnumerable<Welbetor.IA.Dtm.AdvanceFunction.DataTypes.TransactionResponseInfo> BeginWrite(
            IEnumerable<Welbetor.IA.Dtm.AdvanceFunction.DataTypes.WriteRequestInfo> writeRequests,
            Fdt.ProgressCallback<IEnumerable<Welbetor.IA.Dtm.AdvanceFunction.DataTypes.TransactionResponseInfo>> progress = null,
            AsyncCallback callback = null,
            object asyncState = null);

        /// <summary>
        /// OFC Request to Read Information created from file information.
        /// </summary>
        /// <param name="requestId">Request Ids string</param>
        /// <returns>ReadRequestInfo</returns>
        IEnumerable<Welbetor.IA.Dtm.AdvanceFunction.DataTypes.ReadRequestInfo> GetReadRequestInfo(string requestId);

        /// <summary>
        /// OFC Request to WriteRequest Information created from file information.
        /// </summary>
        /// <param name="requestId">Request Ids string</param>
        /// <returns>WriteRequestInfo</returns>
        IEnumerable<Welbetor.IA.Dtm.AdvanceFunction.DataTypes.WriteRequestInfo> GetWriteRequestInfo(string requestId);
    }
}
