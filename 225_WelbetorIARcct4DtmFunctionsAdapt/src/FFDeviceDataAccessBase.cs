/*
 * Holds a wrapped data access object and forwards asynchronous read and write calls to it. Begin
 * and Cancel calls go straight through. EndRead and EndWrite pass the finished responses through
 * abstract conversion hooks that subclasses implement. Calls follow the Begin/End pairing: the
 * IAsyncResult returned by Begin is what the matching End or Cancel call takes back.
 */
namespace Welbetor.IA.Rcct4.Dtm.Functions.Adaptor.FF
{
    using System;
    using System.Collections.Generic;
    using System.Runtime.CompilerServices;
    using Fdt;
    using Welbetor.IA.Dtm.AdvanceFunction.DataTypes;
    using Welbetor.IA.Dtm.AdvanceFunction.Interface;
    using Welbetor.IA.AdvFunc.FF;
    using Welbetor.IA.AdvFunc.FF.Interfaces;

    public abstract class FFDeviceDataAccessBase
    {
        /// <summary>
        /// Set once in the constructor and exposed read-only through AdaptedDataAccess; subclasses
        /// cast it back to its concrete type to initialize it.
        /// </summary>
        private IDataAccess adaptedDataAccess;

        /// <summary>
        /// Runs on every EndRead result; an override that returns its argument leaves the responses
        /// unchanged.
        /// </summary>
        protected abstract IEnumerable<TransactionResponseInfo> ConvertFFToHartReadResponses(IEnumerable<TransactionResponseInfo> result);

        protected abstract IEnumerable<TransactionResponseInfo> ConvertFromFFToHartWriteResponses(IEnumerable<TransactionResponseInfo> result);

        /// <summary>
        /// Only the wrapped object is kept here; subclass constructors use the builder and adaptor
        /// to initialize it.
        /// </summary>
        public FFDeviceDataAccessBase(IDataAccess _adaptedDataAccess, IParameterInfoBuilder paramInfoBuilder, IAdvanceFunctionAdaptor adaptor)
        {
            this.adaptedDataAccess = _adaptedDataAccess;
        }

        public IDataAccess AdaptedDataAccess
        {
            get
            {
                return this.adaptedDataAccess;
            }
        }

        public IAsyncResult BeginRead(IEnumerable<ReadRequestInfo> readRequests, ProgressCallback<IEnumerable<TransactionResponseInfo>> progress, AsyncCallback callback, object asyncState)
        {
            return this.AdaptedDataAccess.BeginRead(readRequests, progress, callback, asyncState);
        }

        public IAsyncResult BeginWrite(IEnumerable<WriteRequestInfo> writeRequests, ProgressCallback<IEnumerable<TransactionResponseInfo>> progress, AsyncCallback callback, object asyncState)
        {
            return this.AdaptedDataAccess.BeginWrite(writeRequests, progress, callback, asyncState);
        }

        public void CancelRead(IAsyncResult asyncResult)
        {
            this.AdaptedDataAccess.CancelRead(asyncResult);
        }

        public void CancelWrite(IAsyncResult asyncResult)
        {
            this.AdaptedDataAccess.CancelWrite(asyncResult);
        }

        public IEnumerable<TransactionResponseInfo> EndRead(IAsyncResult asyncResult)
        {
            // If the wrapped EndRead throws, the exception propagates and the conversion hook is
            // never reached.
            var result = this.AdaptedDataAccess.EndRead(asyncResult);
            return this.ConvertFFToHartReadResponses(result);
        }

        public IEnumerable<TransactionResponseInfo> EndWrite(IAsyncResult asyncResult)
        {
            var result = this.AdaptedDataAccess.EndWrite(asyncResult);
            return this.ConvertFromFFToHartWriteResponses(result);
        }

        public event DataValueChanged OnDataValueChanged;
    }
}
