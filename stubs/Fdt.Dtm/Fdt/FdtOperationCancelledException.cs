// Stand-in for the FDT 2 standard library type Fdt.FdtOperationCancelledException: thrown when an operation ended because it was cancelled.
using System;

namespace Fdt
{
    [Serializable]
    public class FdtOperationCancelledException : Exception
    {
        public FdtOperationCancelledException()
        {
        }

        public FdtOperationCancelledException(string message) : base(message)
        {
        }

        public FdtOperationCancelledException(string message, Exception innerException) : base(message, innerException)
        {
        }
    }
}
