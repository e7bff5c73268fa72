/*
 * Two velocity units: m__s as zero and ft__s as one.
 */
using System.Runtime.Serialization;

namespace Welbetor.IA.VerificationTool.Datatypes
{
    [DataContract]
    public enum VelocityFlowUnitType
    {
        [EnumMember]
        m__s,
        [EnumMember]
        ft__s
    }
}
