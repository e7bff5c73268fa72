// Stand-in for the FDT 2 standard library type Fdt.Datatypes.EnumType: how the entries of an EnumInfo are to be used.
using System.Runtime.Serialization;

namespace Fdt.Datatypes
{
    [DataContract]
    public enum EnumType
    {
        [EnumMember]
        Default,

        [EnumMember]
        Normal,

        [EnumMember]
        EnumList,

        [EnumMember]
        VariableAllowed
    }
}
