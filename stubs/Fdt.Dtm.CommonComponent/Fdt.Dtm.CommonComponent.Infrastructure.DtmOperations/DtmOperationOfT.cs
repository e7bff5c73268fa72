// Stand-in for the FDT 2 Common Components type Fdt.Dtm.CommonComponent.Infrastructure.DtmOperations.DtmOperation<T>: a DtmOperation whose body returns a result that GetResult hands back.
using System;

namespace Fdt.Dtm.CommonComponent.Infrastructure.DtmOperations
{
    public class DtmOperation<T> : DtmOperation
    {
        private T _Result;

        public DtmOperation(string name, Func<DtmOperationContext, T> body)
            : this(name, body, null, null)
        {
        }

        public DtmOperation(string name, Func<DtmOperationContext, T> body, AsyncCallback callback, object asyncState)
            : this(name, (context, token) => body(context), callback, asyncState)
        {
        }

        public DtmOperation(string name, Func<DtmOperationContext, DtmOperationCancellationToken, T> body)
            : this(name, body, null, null)
        {
        }

        public DtmOperation(string name, Func<DtmOperationContext, DtmOperationCancellationToken, T> body, AsyncCallback callback)
            : this(name, body, callback, null)
        {
        }

        public DtmOperation(string name, Func<DtmOperationContext, DtmOperationCancellationToken, T> body, AsyncCallback callback, object asyncState)
            : base(name, (Action<DtmOperationContext, DtmOperationCancellationToken>)null, callback, asyncState)
        {
            Body = body;
        }

        private Func<DtmOperationContext, DtmOperationCancellationToken, T> Body { get; set; }

        /// <summary>Waits for the operation and returns the body's result; rethrows its failure.</summary>
        public T GetResult()
        {
            Wait();
            return _Result;
        }

        public static new T End(IAsyncResult asyncResult)
        {
            if (asyncResult == null)
            {
                throw new ArgumentNullException("asyncResult");
            }
            var operation = (DtmOperation<T>)asyncResult;
            try
            {
                return operation.GetResult();
            }
            finally
            {
                operation.Dispose();
            }
        }

        protected void SetResultValue(T result)
        {
            _Result = result;
        }

        internal override void RunBody()
        {
            if (Body != null)
            {
                _Result = Body(this, CancellationToken);
            }
        }
    }
}
