// Stand-in for the FDT 2 standard library type Fdt.Communication.Hart.HartLongAddress: the 5-byte HART long (unique) address.
using System.Runtime.Serialization;

namespace Fdt.Communication.Hart
{
    [DataContract]
    public class HartLongAddress
    {
        public HartLongAddress()
        {
            Bytes = new byte[5];
        }

        public HartLongAddress(byte[] bytes)
        {
            Bytes = bytes;
        }

        [DataMember]
        public byte[] Bytes { get; set; }
    }
}
