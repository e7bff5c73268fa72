// Stand-in for the FDT 2 standard library type Fdt.Dtm.IO.SignalType: whether an IO signal is an input or an output.
using System.Runtime.Serialization;

namespace Fdt.Dtm.IO
{
    [DataContract]
    public enum SignalType
    {
        [EnumMember] Input,
        [EnumMember] Output
    }
}
