// Stand-in for the FDT 2 standard library type Fdt.FdtInvalidDataObjectException: thrown when a data object is not valid for the call.
using System;

namespace Fdt
{
    [Serializable]
    public class FdtInvalidDataObjectException : Exception
    {
        public FdtInvalidDataObjectException()
        {
        }

        public FdtInvalidDataObjectException(string message) : base(message)
        {
        }

        public FdtInvalidDataObjectException(string message, Exception innerException) : base(message, innerException)
        {
        }
    }
}
