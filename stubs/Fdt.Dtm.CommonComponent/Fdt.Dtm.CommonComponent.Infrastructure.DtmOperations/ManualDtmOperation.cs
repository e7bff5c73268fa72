// Stand-in for the FDT 2 Common Components type Fdt.Dtm.CommonComponent.Infrastructure.DtmOperations.ManualDtmOperation: a DtmOperation whose body only starts the work; it completes when SetCompleted is called.
using System;

namespace Fdt.Dtm.CommonComponent.Infrastructure.DtmOperations
{
    public class ManualDtmOperation : DtmOperation
    {
        private readonly Action<ManualDtmOperation, DtmOperationCancellationToken> _ManualBody;

        public ManualDtmOperation(string name, Action<ManualDtmOperation> body)
            : this(name, body, null, null)
        {
        }

        public ManualDtmOperation(string name, Action<ManualDtmOperation> body, AsyncCallback callback, object asyncState)
            : this(name, (operation, token) => body(operation), callback, asyncState)
        {
        }

        public ManualDtmOperation(string name, Action<ManualDtmOperation, DtmOperationCancellationToken> body, AsyncCallback callback, object asyncState)
            : base(name, (Action<DtmOperationContext, DtmOperationCancellationToken>)null, callback, asyncState)
        {
            _ManualBody = body;
        }

        /// <summary>Completes the operation successfully.</summary>
        public void SetCompleted()
        {
            Complete(null);
        }

        /// <summary>Completes the operation with a failure that Wait rethrows.</summary>
        public void SetException(Exception exception)
        {
            Complete(exception);
        }

        /// <summary>Completes the operation as cancelled.</summary>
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
