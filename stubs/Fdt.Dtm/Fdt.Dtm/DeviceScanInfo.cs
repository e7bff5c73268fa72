// Stand-in for the FDT 2 standard library type Fdt.Dtm.DeviceScanInfo: base of the information a scan found about one device.
using System.Runtime.Serialization;

namespace Fdt.Dtm
{
    [DataContract]
    public abstract class DeviceScanInfo
    {
        /// <summary>The protocol specific part (e.g. a HartDeviceScanInfo).</summary>
        public abstract object ProtocolSpecificScanInfo { get; }
    }
}
