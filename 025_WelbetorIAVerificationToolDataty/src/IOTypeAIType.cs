/*
 * Three AI I/O type choices serialized by member name; NAN is zero.
 */
using System.Runtime.Serialization;

namespace Welbetor.IA.VerificationTool.Datatypes
{
    [DataContract]
    public enum IOTypeAIType
    {
        [EnumMember]
        NAN,
        [EnumMember]
        ACT,
        [EnumMember]
        PAS
    }
}
