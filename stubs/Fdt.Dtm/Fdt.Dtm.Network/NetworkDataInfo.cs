// Stand-in for the FDT 2 standard library type Fdt.Dtm.Network.NetworkDataInfo: the network data items of a DTM for one protocol.
using System;
using System.Runtime.Serialization;

namespace Fdt.Dtm.Network
{
    [DataContract]
    public class NetworkDataInfo
    {
        public NetworkDataInfo(Guid protocolId, bool isReadOnly)
        {
            ProtocolId = protocolId;
            IsReadOnly = isReadOnly;
        }

        [DataMember]
        public Guid ProtocolId { get; set; }

        [DataMember]
        public bool IsReadOnly { get; set; }

        [DataMember]
        public FdtList<NetworkDataItem> NetworkDataItems { get; set; }
    }
}
