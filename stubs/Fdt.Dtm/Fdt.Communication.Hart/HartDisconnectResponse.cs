// Stand-in for the FDT 2 standard library type Fdt.Communication.Hart.HartDisconnectResponse: the answer to a HART disconnect request.
using System;
using System.Runtime.Serialization;

namespace Fdt.Communication.Hart
{
    [DataContract]
    public class HartDisconnectResponse : DisconnectResponse
    {
        public HartDisconnectResponse(Guid communicationReference) : base(communicationReference)
        {
        }
    }
}
