// Stand-in for the FDT 2 Common Components type Fdt.Dtm.CommonComponent.Infrastructure.DtmOperations.DtmOperationCancellationToken: tells the body of a DtmOperation that its cancellation was requested.
using System.Threading;

namespace Fdt.Dtm.CommonComponent.Infrastructure.DtmOperations
{
    public sealed class DtmOperationCancellationToken
    {
        private readonly CancellationTokenSource _Source = new CancellationTokenSource();

        public bool IsCancellationRequested
        {
            get { return _Source.IsCancellationRequested; }
        }

        public CancellationToken Token
        {
            get { return _Source.Token; }
        }

        public void ThrowIfCancellationRequested()
        {
            if (IsCancellationRequested)
            {
                throw new FdtOperationCancelledException("The operation was cancelled.");
            }
        }

        internal void Cancel()
        {
            _Source.Cancel();
        }
    }
}
