/*
 * Chooses which quantity an output carries: NonConnect as zero, then velocity, volume flow, mass
 * flow, calorie and Diag.
 */
using System.Runtime.Serialization;

namespace Welbetor.IA.VerificationTool.Datatypes
{
    [DataContract]
    public enum OutputSelectType
    {
        [EnumMember]
        NonConnect,
        [EnumMember]
        Velocity,
        [EnumMember]
        Volumeflow,
        [EnumMember]
        Massflow,
        [EnumMember]
        Calorie,
        [EnumMember]
        Diag
    }
}
