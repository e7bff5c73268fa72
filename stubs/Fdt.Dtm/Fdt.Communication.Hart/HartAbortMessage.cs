// Stand-in for the FDT 2 standard library type Fdt.Communication.Hart.HartAbortMessage: tells a connected HART DTM that its connection was aborted.
using System;
using System.Runtime.Serialization;

namespace Fdt.Communication.Hart
{
    [DataContract]
    public class HartAbortMessage : AbortMessage
    {
        public HartAbortMessage(Guid communicationReference, FdtList<AbortDetails> details) : base(communicationReference, details)
        {
        }
    }
}
