// Stand-in for the FDT 2 standard library type Fdt.FdtMappingException: thrown when a value could not be mapped between representations.
using System;

namespace Fdt
{
    [Serializable]
    public class FdtMappingException : Exception
    {
        public FdtMappingException()
        {
        }

        public FdtMappingException(string message) : base(message)
        {
        }

        public FdtMappingException(string message, Exception innerException) : base(message, innerException)
        {
        }
    }
}
