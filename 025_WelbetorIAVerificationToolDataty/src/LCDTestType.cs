/*
 * LCD test commands: NotExecute and Execute are zero and one, then four pattern displays take
 * values two to five.
 */
using System.Runtime.Serialization;

namespace Welbetor.IA.VerificationTool.Datatypes
{
    [DataContract]
    public enum LCDTestType
    {
        [EnumMember]
        NotExecute,
        [EnumMember]
        Execute,
        [EnumMember]
        ShowPattern1,
        [EnumMember]
        ShowPattern2,
        [EnumMember]
        ShowPattern3,
        [EnumMember]
        ShowPattern4

    }
}
