// Stand-in for the FDT 2 standard library type Fdt.FdtCancelFailedException: thrown when an operation could not be cancelled (already completed or not cancellable).
using System;

namespace Fdt
{
    [Serializable]
    public class FdtCancelFailedException : Exception
    {
        public FdtCancelFailedException()
        {
        }

        public FdtCancelFailedException(string message) : base(message)
        {
        }

        public FdtCancelFailedException(string message, Exception innerException) : base(message, innerException)
        {
        }
    }
}
