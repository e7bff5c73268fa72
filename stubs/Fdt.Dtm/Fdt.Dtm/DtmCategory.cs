// Stand-in for the FDT 2 standard library type Fdt.Dtm.DtmCategory: the kind of DTM: device, communication or gateway DTM.
using System.Runtime.Serialization;

namespace Fdt.Dtm
{
    [DataContract]
    public enum DtmCategory
    {
        [EnumMember] Device,
        [EnumMember] Communication,
        [EnumMember] Gateway
    }
}
