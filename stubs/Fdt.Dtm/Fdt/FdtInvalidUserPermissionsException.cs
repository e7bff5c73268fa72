// Stand-in for the FDT 2 standard library type Fdt.FdtInvalidUserPermissionsException: thrown when the current user may not do this.
using System;

namespace Fdt
{
    [Serializable]
    public class FdtInvalidUserPermissionsException : Exception
    {
        public FdtInvalidUserPermissionsException()
        {
        }

        public FdtInvalidUserPermissionsException(string message) : base(message)
        {
        }

        public FdtInvalidUserPermissionsException(string message, Exception innerException) : base(message, innerException)
        {
        }
    }
}
