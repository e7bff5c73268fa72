// Stand-in for the FDT 2 standard library type Fdt.Dtm.IO.ProtocolIOSignalInfo: base of the protocol specific part of an IO signal.
using System.Runtime.Serialization;

namespace Fdt.Dtm.IO
{
    [DataContract]
    public abstract class ProtocolIOSignalInfo
    {
    }
}
