// Stand-in for the FDT 2 standard library type Fdt.Communication.DisconnectResponse: the answer to a disconnect request.
using System;
using System.Runtime.Serialization;

namespace Fdt.Communication
{
    [DataContract]
    public class DisconnectResponse
    {
        public DisconnectResponse(Guid communicationReference)
        {
            CommunicationReference = communicationReference;
        }

        [DataMember]
        public Guid CommunicationReference { get; set; }
    }
}
