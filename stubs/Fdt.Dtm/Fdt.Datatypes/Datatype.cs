// Stand-in for the FDT 2 standard library type Fdt.Datatypes.Datatype: the kind of data a DatatypeInfo or EnumInfo describes.
using System.Runtime.Serialization;

namespace Fdt.Datatypes
{
    [DataContract]
    public enum Datatype
    {
        [EnumMember]
        Enum,

        [EnumMember]
        TypeEnum,

        [EnumMember]
        Enumerator
    }
}
