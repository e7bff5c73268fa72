// Stand-in for the FDT 2 standard library type Fdt.Communication.Hart.HartDisconnectRequest: a request to close the HART connection named by its communication reference.
using System;
using System.Runtime.Serialization;
using Fdt.Communication;

namespace Fdt.Communication.Hart
{
    [DataContract]
    public class HartDisconnectRequest : DisconnectRequest
    {
        public HartDisconnectRequest(Guid communicationReference)
        {
            CommunicationReference = communicationReference;
        }
    }
}
