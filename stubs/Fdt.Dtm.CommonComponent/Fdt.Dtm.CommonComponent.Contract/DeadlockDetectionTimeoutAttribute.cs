// Stand-in for the FDT 2 Common Components type Fdt.Dtm.CommonComponent.Contract.DeadlockDetectionTimeoutAttribute: the time in milliseconds after which a DTM call counts as deadlocked.
using System;

namespace Fdt.Dtm.CommonComponent.Contract
{
    [AttributeUsage(AttributeTargets.Class)]
    public class DeadlockDetectionTimeoutAttribute : Attribute
    {
        public DeadlockDetectionTimeoutAttribute(int timeout)
        {
            Timeout = timeout;
        }

        public int Timeout { get; private set; }
    }
}
