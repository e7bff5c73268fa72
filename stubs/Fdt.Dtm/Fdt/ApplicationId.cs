// Stand-in for the FDT 2 standard library type Fdt.ApplicationId: the kind of application a function or report belongs to.
using System.Runtime.Serialization;

namespace Fdt
{
    [DataContract]
    public enum ApplicationId
    {
        [EnumMember] HART7,
        [EnumMember] HART7_OFF,
        [EnumMember] MainApplication,
        [EnumMember] DtmHost,
        [EnumMember] Agent,
        [EnumMember] OnlineParameterization,
        [EnumMember] OfflineParameterization,
        [EnumMember] WebBrowser
    }
}
