// Stand-in for the FDT 2 standard library type Fdt.FdtInvalidValueException: thrown when an argument or value is not valid.
using System;

namespace Fdt
{
    [Serializable]
    public class FdtInvalidValueException : Exception
    {
        public FdtInvalidValueException()
        {
        }

        public FdtInvalidValueException(string message) : base(message)
        {
        }

        public FdtInvalidValueException(string message, Exception innerException) : base(message, innerException)
        {
        }
    }
}
