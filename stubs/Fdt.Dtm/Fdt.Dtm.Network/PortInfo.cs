// Stand-in for the FDT 2 standard library type Fdt.Dtm.Network.PortInfo: the ports of a DTM.
using System;
using System.Runtime.Serialization;

namespace Fdt.Dtm.Network
{
    [DataContract]
    public class PortInfo
    {
        [DataMember]
        public FdtList<BusCategory> Ports { get; set; }
    }
}
