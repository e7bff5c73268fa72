// Stand-in for the FDT 2 standard library type Fdt.Dtm.Network.NetworkData<T>: the bus parameters of one network data item with its protocol specific part.
using System;
using System.Runtime.Serialization;

namespace Fdt.Dtm.Network
{
    [DataContract]
    public class NetworkData<T> : NetworkData
    {
        public NetworkData(int id, T protocolSpecificData) : base(id)
        {
            ProtocolSpecificData = protocolSpecificData;
        }

        [DataMember]
        public T ProtocolSpecificData { get; set; }
    }
}
