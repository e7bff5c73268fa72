// Stand-in for the FDT 2 standard library type Fdt.Dtm.Network.NetworkDataItem: base of one network data item, named by its id.
using System;
using System.Runtime.Serialization;

namespace Fdt.Dtm.Network
{
    [DataContract]
    public abstract class NetworkDataItem
    {
        protected NetworkDataItem(string id)
        {
            Id = id;
        }

        [DataMember]
        public string Id { get; set; }
    }
}
