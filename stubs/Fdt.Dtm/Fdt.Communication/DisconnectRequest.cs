// Stand-in for the FDT 2 standard library type Fdt.Communication.DisconnectRequest: a request to close the connection named by CommunicationReference.
using System;
using System.Runtime.Serialization;

namespace Fdt.Communication
{
    [DataContract]
    public class DisconnectRequest
    {
        public DisconnectRequest()
        {
        }

        public DisconnectRequest(Guid communicationReference, bool abortPendingTransactions)
        {
            CommunicationReference = communicationReference;
            AbortPendingTransactions = abortPendingTransactions;
        }

        [DataMember]
        public Guid CommunicationReference { get; set; }

        [DataMember]
        public bool AbortPendingTransactions { get; set; }
    }
}
