// Stand-in for the FDT 2 standard library type Fdt.Communication.Hart.HartConnectRequest: a request to connect through a HART channel to the device at an address, made for the DTM instance with the given system tag.
using System;
using System.Runtime.Serialization;
using Fdt.Communication;
using Fdt.Dtm.Network.Hart;

namespace Fdt.Communication.Hart
{
    [DataContract]
    public class HartConnectRequest : ConnectRequest
    {
        public HartConnectRequest(Guid protocolId, Guid systemTag, HartDeviceAddress deviceAddress)
        {
            ProtocolId = protocolId;
            SystemTag = systemTag;
            DeviceAddress = deviceAddress;
        }

        [DataMember]
        public Guid ProtocolId { get; set; }

        [DataMember]
        public Guid SystemTag { get; set; }

        [DataMember]
        public HartDeviceAddress DeviceAddress { get; set; }
    }
}
