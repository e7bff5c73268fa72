// Stand-in for the FDT 2 standard library type Fdt.Dtm.DeviceAddressInfo: the address of one child device on a channel, as read or set by the parent.
using System;
using System.Runtime.Serialization;
using Fdt.Dtm.Network;

namespace Fdt.Dtm
{
    [DataContract]
    public class DeviceAddressInfo
    {
        [DataMember]
        public Guid DtmSystemTag { get; set; }

        [DataMember]
        public DeviceAddress DeviceAddress { get; set; }
    }
}
