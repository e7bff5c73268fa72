// Stand-in for the FDT 2 standard library type Fdt.Dtm.DeviceStatus: the status of the device as the DTM read it, given as status flags.
using System.Runtime.Serialization;

namespace Fdt.Dtm
{
    [DataContract]
    public class DeviceStatus
    {
        public DeviceStatus(StatusFlag statusFlags)
        {
            StatusFlags = statusFlags;
        }

        [DataMember]
        public StatusFlag StatusFlags { get; private set; }
    }
}
