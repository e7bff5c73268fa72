/*
 * Twenty I/O type codes follow a default None; integers follow declaration order, so inserting a
 * member shifts every later number, while serialization uses names.
 */
using System.Runtime.Serialization;

namespace Welbetor.IA.VerificationTool.Datatypes
{
    [DataContract]
    public enum IOTypeType
    {
        [EnumMember]
        None,
        [EnumMember]
        JA__DA,
        [EnumMember]
        JB__DB,
        [EnumMember]
        JC__DC,
        [EnumMember]
        JD__DD,
        [EnumMember]
        JE__DE,
        [EnumMember]
        JF__DE,
        [EnumMember]
        JG__DG,
        [EnumMember]
        JH__DH,
        [EnumMember]
        JJ__DJ,
        [EnumMember]
        JK__DK,
        [EnumMember]
        JL__DL,
        [EnumMember]
        JM__DM,
        [EnumMember]
        JN__DN,
        /// <summary>
        /// M0 and M2 sit between JN__DN and JP__DP, so M0 is 14 and JP__DP is 16 as integers.
        /// </summary>
        [EnumMember]
        M0,
        [EnumMember]
        M2,
        [EnumMember]
        JP__DP,
        [EnumMember]
        JQ__DQ,
        [EnumMember]
        JR__DR,
        [EnumMember]
        JS__DS,
        [EnumMember]
        JT__DT,
    }
}
