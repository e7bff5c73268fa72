/*
 * Four choices; unlike OutputSelectType there is no NonConnect member, so Velocity is zero here,
 * not one.
 */
using System.Runtime.Serialization;

namespace Welbetor.IA.VerificationTool.Datatypes
{
    [DataContract]
    public enum PVFLowSelectType
    {
        [EnumMember]
        Velocity,
        [EnumMember]
        Volume,
        [EnumMember]
        Mass,
        [EnumMember]
        Diag
    }
}
