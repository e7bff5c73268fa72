// Stand-in for the FDT 2 standard library type Fdt.Communication.ScanRequest: a request to scan a channel for connected devices.
using System.Runtime.Serialization;

namespace Fdt.Communication
{
    [DataContract]
    public class ScanRequest
    {
    }
}
