/*
 * Declares asynchronous batch reads and writes of parameter values in the Begin/Cancel/End
 * pattern, with a progress callback for transaction responses and an event for changed values.
 */
using System.Collections.Generic;
using Fdt;
using Fdt.Dtm.DataAccess;
using Welbetor.IA.Dtm.AdvanceFunction.DataTypes;
using System;

namespace Welbetor.IA.Dtm.AdvanceFunction.Interface
{
    public interface IDataAccess
    {
        /// <summary>
        /// The returned IAsyncResult is the handle later passed to CancelRead and EndRead.
        /// </summary>
        IAsyncResult BeginRead(IEnumerable<ReadRequestInfo> readRequests, ProgressCallback<IEnumerable<TransactionResponseInfo>> progress, AsyncCallback callback, object asyncState);
        IAsyncResult BeginWrite(IEnumerable<WriteRequestInfo> writeRequests, ProgressCallback<IEnumerable<TransactionResponseInfo>> progress, AsyncCallback callback, object asyncState);
        void CancelRead(IAsyncResult asyncResult);
        void CancelWrite(IAsyncResult asyncResult);
        System.Collections.Generic.IEnumerable<Welbetor.IA.Dtm.AdvanceFunction.DataTypes.TransactionResponseInfo> EndRead(IAsyncResult asyncResult);
        System.Collections.Generic.IEnumerable<Welbetor.IA.Dtm.AdvanceFunction.DataTypes.TransactionResponseInfo> EndWrite(IAsyncResult asyncResult);
        /// <summary>
        /// Raised with a DataValueChangedEventArgs carrying the Id, Parameter, new DataValue and
        /// any error info.
        /// </summary>
        event DataValueChanged OnDataValueChanged;
    }
}
