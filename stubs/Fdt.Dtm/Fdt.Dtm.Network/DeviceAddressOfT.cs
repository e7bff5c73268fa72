// Stand-in for the FDT 2 standard library type Fdt.Dtm.Network.DeviceAddress<T>: one device address with its protocol specific part.
using System;
using System.Runtime.Serialization;

namespace Fdt.Dtm.Network
{
    [DataContract]
    public class DeviceAddress<T> : DeviceAddress
    {
        public DeviceAddress(string address, T protocolSpecificAddress) : base(address)
        {
            ProtocolSpecificAddress = protocolSpecificAddress;
        }

        [DataMember]
        public T ProtocolSpecificAddress { get; set; }
    }
}
