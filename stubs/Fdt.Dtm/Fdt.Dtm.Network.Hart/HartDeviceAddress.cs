// Stand-in for the FDT 2 standard library type Fdt.Dtm.Network.Hart.HartDeviceAddress: the address of a HART device: polling address, tags and long address.
using System.Runtime.Serialization;
using Fdt.Communication.Hart;

namespace Fdt.Dtm.Network.Hart
{
    [DataContract]
    public class HartDeviceAddress
    {
        public enum AddressingModeSelection
        {
            LongAddress,
            Long,
            LongFrameAddress,
            ShortMode,
            ShortFrame
        }

        public HartDeviceAddress(int pollingAddress, string shortTag, string longTag, AddressingModeSelection addressingMode, HartLongAddress longAddress)
        {
            PollingAddress = pollingAddress;
            ShortTag = shortTag;
            LongTag = longTag;
            AddressingMode = addressingMode;
            LongAddress = longAddress;
        }

        [DataMember]
        public int PollingAddress { get; set; }

        [DataMember]
        public string ShortTag { get; set; }

        [DataMember]
        public string LongTag { get; set; }

        [DataMember]
        public AddressingModeSelection AddressingMode { get; set; }

        [DataMember]
        public HartLongAddress LongAddress { get; set; }
    }
}
