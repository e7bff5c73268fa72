/*
 * Switch selection with None as zero, followed by SW1 and SW2.
 */
using System.Runtime.Serialization;

namespace Welbetor.IA.VerificationTool.Datatypes
{
    [DataContract]
    public enum IO8SwitchType
    {
        [EnumMember]
        None,
        [EnumMember]
        SW1,
        [EnumMember]
        SW2
    }
}
