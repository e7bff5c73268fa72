/*
 * Two-state execute flag; Notexecute is zero and so the default value.
 */
using System.Runtime.Serialization;


namespace Welbetor.IA.VerificationTool.Datatypes
{
    [DataContract]
    public enum ExecutionType
    {
        [EnumMember]
        Notexecute,
        [EnumMember]
        Execute
    }
}
