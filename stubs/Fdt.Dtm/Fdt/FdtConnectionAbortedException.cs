// Stand-in for the FDT 2 standard library type Fdt.FdtConnectionAbortedException: thrown when a communication connection was aborted.
using System;

namespace Fdt
{
    [Serializable]
    public class FdtConnectionAbortedException : Exception
    {
        public FdtConnectionAbortedException()
        {
        }

        public FdtConnectionAbortedException(string message) : base(message)
        {
        }

        public FdtConnectionAbortedException(string message, Exception innerException) : base(message, innerException)
        {
        }
    }
}
