// Stand-in for the FDT 2 standard library type Fdt.FdtInvalidReferenceException: thrown when a reference (id, channel, DTM) names nothing known.
using System;

namespace Fdt
{
    [Serializable]
    public class FdtInvalidReferenceException : Exception
    {
        public FdtInvalidReferenceException()
        {
        }

        public FdtInvalidReferenceException(string message) : base(message)
        {
        }

        public FdtInvalidReferenceException(string message, Exception innerException) : base(message, innerException)
        {
        }
    }
}
