// Stand-in for the FDT 2 standard library type Fdt.Dtm.Network.NetworkData: base of the bus parameters of one network data item.
using System;
using System.Runtime.Serialization;

namespace Fdt.Dtm.Network
{
    [DataContract]
    public abstract class NetworkData : NetworkDataItem
    {
        protected NetworkData(int id) : base(id.ToString(System.Globalization.CultureInfo.InvariantCulture))
        {
        }
    }
}
