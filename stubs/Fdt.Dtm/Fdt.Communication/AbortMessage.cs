// Stand-in for the FDT 2 standard library type Fdt.Communication.AbortMessage: tells a connected DTM that its connection was aborted.
using System;
using System.Runtime.Serialization;

namespace Fdt.Communication
{
    [DataContract]
    public class AbortMessage
    {
        public AbortMessage(Guid communicationReference, FdtList<AbortDetails> details)
        {
            CommunicationReference = communicationReference;
            Details = details;
        }

        [DataMember]
        public Guid CommunicationReference { get; set; }

        [DataMember]
        public FdtList<AbortDetails> Details { get; set; }
    }
}
