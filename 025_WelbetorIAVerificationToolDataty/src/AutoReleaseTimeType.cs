/*
 * Five auto-release intervals from ten minutes to twelve hours; leading underscores let the names
 * begin with digits.
 */
using System.Runtime.Serialization;

namespace Welbetor.IA.VerificationTool.Datatypes
{
    [DataContract]
    public enum AutoReleaseTimeType
    {
        [EnumMember]
        _10_Minute,
        [EnumMember]
        _30_Minute,
        [EnumMember]
        _1_Hour,
        [EnumMember]
        _3_Hour,
        [EnumMember]
        _12_Hour
    }
}
