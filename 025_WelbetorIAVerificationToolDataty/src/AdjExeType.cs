/*
 * Three adjustment commands serialized by name; Stop is zero and so the default value.
 */
using System.Runtime.Serialization;

namespace Welbetor.IA.VerificationTool.Datatypes
{
    [DataContract]
    public enum AdjExeType
    {
        [EnumMember]
        Stop,
        [EnumMember]
        ZeroStart,
        [EnumMember]
        AdjStart
    }
}
