/*
 * Four per-time units running from second to minute, hour and day; per_s is zero.
 */
using System.Runtime.Serialization;

namespace Welbetor.IA.VerificationTool.Datatypes
{
    [DataContract]
    public enum TimeUnitType
    {
        [EnumMember]
        per_s,
        [EnumMember]
        per_min,
        [EnumMember]
        per_h,
        [EnumMember]
        per_d
    }
}
