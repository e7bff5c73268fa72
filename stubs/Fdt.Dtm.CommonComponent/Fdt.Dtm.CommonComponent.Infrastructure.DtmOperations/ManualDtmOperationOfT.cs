// Stand-in for the FDT 2 Common Components type Fdt.Dtm.CommonComponent.Infrastructure.DtmOperations.ManualDtmOperation<T>: a DtmOperation<T> whose body only starts the work; it completes when SetResult, SetException or SetCancelled is called.
using System;

namespace Fdt.Dtm.CommonComponent.Infrastructure.DtmOperations
{
    public class ManualDtmOperation<T> : DtmOperation<T>
    {
        private readonly Action<ManualDtmOperation<T>, DtmOperationCancellationToken> _ManualBody;

        public ManualDtmOperation(string name, Action<ManualDtmOperation<T>> body)
            : this(name, body, null, null)
        {
        }

        public ManualDtmOperation(string name, Action<ManualDtmOperation<T>> body, AsyncCallback callback, object asyncState)
            : this(name, (operation, token) => body(operation), callback, asyncState)
        {
        }

        public ManualDtmOperation(string name, Action<ManualDtmOperation<T>, DtmOperationCancellationToken> body)
            : this(name, body, null, null)
        {
        }

        public ManualDtmOperation(string name, Action<ManualDtmOperation<T>, DtmOperationCancellationToken> body, AsyncCallback callback, object asyncState)
            : base(name, (Func<DtmOperationContext, DtmOperationCancellationToken, T>)null, callback, asyncState)
        {
            _ManualBody = body;
        }

        /// <summary>Completes the operation with its result.</summary>
        public void SetResult(T result)
        {
            SetResultValue(result);
            Complete(null);
        }

        /// <summary>Completes the operation with a failure that GetResult rethrows.</summary>
        public void SetException(Exception exception)
        {
            Complete(exception);
        }

        public void SetCancelled()
        {
            SetCancelled(string.Format("The operation '{0}' was cancelled.", Name));
        }

        public void SetCancelled(string message)
        {
            Complete(new FdtOperationCancelledException(message));
        }

        internal override bool CompletesWhenBodyReturns
        {
            get { return false; }
        }

        internal override void RunBody()
        {
            if (_ManualBody != null)
            {
                _ManualBody(this, CancellationToken);
            }
        }
    }
}
