// Stand-in for the FDT 2 standard library type Fdt.FdtOperationFailedException: thrown when an FDT operation failed.
using System;

namespace Fdt
{
    [Serializable]
    public class FdtOperationFailedException : Exception
    {
        public FdtOperationFailedException()
        {
        }

        public FdtOperationFailedException(string message) : base(message)
        {
        }

        public FdtOperationFailedException(string message, Exception innerException) : base(message, innerException)
        {
        }
    }
}
