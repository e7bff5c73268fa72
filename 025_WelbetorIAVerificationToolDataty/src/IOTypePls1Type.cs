/*
 * Four Pls1 I/O type choices; NM1 follows the NAN, ACT, PAS set as value three.
 */
using System.Runtime.Serialization;

namespace Welbetor.IA.VerificationTool.Datatypes
{
    [DataContract]
    public enum IOTypePls1Type
    {
        [EnumMember]
        NAN,
        [EnumMember]
        ACT,
        [EnumMember]
        PAS,
        [EnumMember]
        NM1
    }
}
