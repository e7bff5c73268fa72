// Stand-in for the FDT 2 standard library type Fdt.Dtm.StatusFlag: the flags of a device status read by a DTM (only NoFlags is named by the callers).
using System;
using System.Runtime.Serialization;

namespace Fdt.Dtm
{
    [Flags]
    [DataContract]
    public enum StatusFlag
    {
        [EnumMember] NoFlags = 0
    }
}
