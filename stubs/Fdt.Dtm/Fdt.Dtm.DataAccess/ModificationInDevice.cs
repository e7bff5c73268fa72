// Stand-in for the FDT 2 standard library type Fdt.Dtm.DataAccess.ModificationInDevice: whether data was changed in the device and not yet read into the DTM.
using System.Runtime.Serialization;

namespace Fdt.Dtm.DataAccess
{
    [DataContract]
    public enum ModificationInDevice
    {
        [EnumMember] NotModified,
        [EnumMember] Modified
    }
}
