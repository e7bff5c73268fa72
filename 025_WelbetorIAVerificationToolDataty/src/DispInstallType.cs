/*
 * Tells whether a display is installed; NoDisp is zero.
 */
using System.Runtime.Serialization;

namespace Welbetor.IA.VerificationTool.Datatypes
{
    [DataContract]
    public enum DispInstallType
    {
        [EnumMember]
        NoDisp,
        [EnumMember]
        WithDisp

    }
}
