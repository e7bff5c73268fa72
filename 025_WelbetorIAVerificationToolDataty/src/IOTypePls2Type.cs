/*
 * Five Pls2 choices; ACT splits into ACT1 and ACT2, so PAS is 3 here but 2 in IOTypePls1Type.
 */
using System.Runtime.Serialization;

namespace Welbetor.IA.VerificationTool.Datatypes
{
    [DataContract]
    public enum IOTypePls2Type
    {
        [EnumMember]
        NAN,
        [EnumMember]
        ACT1,
        [EnumMember]
        ACT2,
        [EnumMember]
        PAS,
        [EnumMember]
        NM2      
    }
}
