// Stand-in for the FDT 2 standard library type Fdt.Dtm.DeviceScanInfo<T>: the information a scan found about one device, with its protocol specific part.
using System.Runtime.Serialization;

namespace Fdt.Dtm
{
    [DataContract]
    public class DeviceScanInfo<T> : DeviceScanInfo
    {
        public DeviceScanInfo(T scanInfo)
        {
            ScanInfo = scanInfo;
        }

        [DataMember]
        public T ScanInfo { get; set; }

        public override object ProtocolSpecificScanInfo
        {
            get { return ScanInfo; }
        }
    }
}
