// Stand-in for the FDT 2 standard library type Fdt.Dtm.DataAccess.ModificationInDtm: whether the DTM data was changed in the DTM and not yet stored or downloaded.
using System.Runtime.Serialization;

namespace Fdt.Dtm.DataAccess
{
    [DataContract]
    public enum ModificationInDtm
    {
        [EnumMember] NotModified,
        [EnumMember] Modified,
        [EnumMember] DeviceType
    }
}
