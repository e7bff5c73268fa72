// Stand-in for the FDT 2 standard library type Fdt.FdtInvalidStateException: thrown when the object is not in a state that allows the call.
using System;

namespace Fdt
{
    [Serializable]
    public class FdtInvalidStateException : Exception
    {
        public FdtInvalidStateException()
        {
        }

        public FdtInvalidStateException(string message) : base(message)
        {
        }

        public FdtInvalidStateException(string message, Exception innerException) : base(message, innerException)
        {
        }
    }
}
