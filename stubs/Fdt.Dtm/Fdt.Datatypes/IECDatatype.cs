// Stand-in for the FDT 2 standard library type Fdt.Datatypes.IECDatatype: the IEC 61131 datatype of an IO signal.
using System.Runtime.Serialization;

namespace Fdt.Datatypes
{
    [DataContract]
    public enum IECDatatype
    {
        [EnumMember] BOOL,
        [EnumMember] BYTE,
        [EnumMember] WORD,
        [EnumMember] DWORD,
        [EnumMember] SINT,
        [EnumMember] INT,
        [EnumMember] DINT,
        [EnumMember] USINT,
        [EnumMember] UINT,
        [EnumMember] UDINT,
        [EnumMember] REAL,
        [EnumMember] LREAL,
        [EnumMember] STRING
    }
}
