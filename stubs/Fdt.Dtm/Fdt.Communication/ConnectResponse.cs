// Stand-in for the FDT 2 standard library type Fdt.Communication.ConnectResponse: the answer to a connect request; CommunicationReference names the connection.
using System;
using System.Runtime.Serialization;

namespace Fdt.Communication
{
    [DataContract]
    public class ConnectResponse
    {
        public ConnectResponse(Guid communicationReference)
        {
            CommunicationReference = communicationReference;
        }

        [DataMember]
        public Guid CommunicationReference { get; set; }
    }
}
