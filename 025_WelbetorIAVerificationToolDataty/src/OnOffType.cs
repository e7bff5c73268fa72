/*
 * Off is zero and On is one; both are serialized by name.
 */
using System.Runtime.Serialization;

namespace Welbetor.IA.VerificationTool.Datatypes
{
    [DataContract]
    public enum OnOffType
    {
        [EnumMember]
        Off,
        [EnumMember]
        On
    }
}
