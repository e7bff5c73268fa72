// Stand-in for the FDT 2 standard library type Fdt.FdtConfigurationErrorException: thrown when the configuration does not allow the call.
using System;

namespace Fdt
{
    [Serializable]
    public class FdtConfigurationErrorException : Exception
    {
        public FdtConfigurationErrorException()
        {
        }

        public FdtConfigurationErrorException(string message) : base(message)
        {
        }

        public FdtConfigurationErrorException(string message, Exception innerException) : base(message, innerException)
        {
        }
    }
}
