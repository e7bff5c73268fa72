// Stand-in for the FDT 2 standard library type Fdt.Communication.Hart.HartConnectResponse: the answer to a HART connect request with the address of the connected device.
using System;
using System.Runtime.Serialization;
using Fdt.Dtm.Network.Hart;

namespace Fdt.Communication.Hart
{
    [DataContract]
    public class HartConnectResponse : ConnectResponse
    {
        public HartConnectResponse(Guid communicationReference, int preambleCount, bool primaryMaster, HartDeviceAddress deviceAddress)
            : base(communicationReference)
        {
            PreambleCount = preambleCount;
            PrimaryMaster = primaryMaster;
            DeviceAddress = deviceAddress;
        }

        [DataMember]
        public int PreambleCount { get; set; }

        [DataMember]
        public bool PrimaryMaster { get; set; }

        [DataMember]
        public HartDeviceAddress DeviceAddress { get; set; }
    }
}
