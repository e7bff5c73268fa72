// Stand-in for the FDT 2 standard library type Fdt.Dtm.Network.Hart.HartNetworkData: the HART bus parameters: the highest polling address and how polling addresses are used.
using System.Runtime.Serialization;

namespace Fdt.Dtm.Network.Hart
{
    [DataContract]
    public class HartNetworkData
    {
        public enum PollingAddressRangeSelection
        {
            PollingAddress,
            ZeroToFifteen,
            ZeroToSixtyThree
        }

        public HartNetworkData(int maxPollingAddress, PollingAddressRangeSelection pollingAddressRange)
        {
            MaxPollingAddress = maxPollingAddress;
            PollingAddressRange = pollingAddressRange;
        }

        [DataMember]
        public int MaxPollingAddress { get; set; }

        [DataMember]
        public PollingAddressRangeSelection PollingAddressRange { get; set; }
    }
}
