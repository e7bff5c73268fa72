/*
 * Declares a contract for sending batches of read and write requests. Each call returns
 * transaction responses and takes an optional progress callback, completion callback and state
 * object. Two lookups return the read or write requests stored under a string id.
 */
using System;
using System.Collections.Generic;
using Fdt;
using Welbetor.IA.Dtm.AdvanceFunction.DataTypes;
using ReadRequestInfo = Welbetor.IA.Dtm.AdvanceFunction.DataTypes.ReadRequestInfo;
using WriteRequestInfo = Welbetor.IA.Dtm.AdvanceFunction.DataTypes.WriteRequestInfo;

namespace Welbetor.IA.Dtm.Ofc.Functions.MessageHandlers
{
    public interface IOfcFunctionAdaptor
    {
        /// <summary>
        /// Progress, callback and state all default to null, so a caller may pass only the request
        /// batch.
        /// </summary>
        IEnumerable<TransactionResponseInfo> BeginRead(
            IEnumerable<ReadRequestInfo> readRequests,
            ProgressCallback<IEnumerable<TransactionResponseInfo>> progress = null,
            AsyncCallback callback = null,
            object asyncState = null);

        IEnumerable<TransactionResponseInfo> BeginWrite(
            IEnumerable<WriteRequestInfo> writeRequests,
            ProgressCallback<IEnumerable<TransactionResponseInfo>> progress = null,
            AsyncCallback callback = null,
            object asyncState = null);

        /// <summary>
        /// The read and write lookups are separate methods, each keyed by the same kind of string
        /// id.
        /// </summary>
        IEnumerable<ReadRequestInfo> GetReadRequestInfo(string requestId);
    
        IEnumerable<WriteRequestInfo> GetWriteRequestInfo(string requestId);
    }
}
