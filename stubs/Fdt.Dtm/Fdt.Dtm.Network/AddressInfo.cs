// Stand-in for the FDT 2 standard library type Fdt.Dtm.Network.AddressInfo: the device addresses of a DTM for one protocol.
using System;
using System.Runtime.Serialization;

namespace Fdt.Dtm.Network
{
    [DataContract]
    [KnownType(typeof(DeviceAddress<Fdt.Dtm.Network.Hart.HartDeviceAddress>))]
    public class AddressInfo
    {
        public AddressInfo()
        {
        }

        public AddressInfo(Guid protocolId)
        {
            ProtocolId = protocolId;
        }

        [DataMember]
        public Guid ProtocolId { get; set; }

        [DataMember]
        public FdtList<DeviceAddress> DeviceAddresses { get; set; }
    }
}
