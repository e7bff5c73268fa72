// Stand-in for the FDT 2 standard library type Fdt.Dtm.Network.DeviceAddress: base of one device address; Address names the network data item it belongs to.
using System;
using System.Runtime.Serialization;

namespace Fdt.Dtm.Network
{
    [DataContract]
    public abstract class DeviceAddress
    {
        protected DeviceAddress(string address)
        {
            Address = address;
        }

        /// <summary>Id of the network data item this address belongs to.</summary>
        [DataMember]
        public string Address { get; set; }
    }
}
