/*
 * Three verification choices serialized by name: Factory as zero, then Previous and Present.
 */
using System.Runtime.Serialization;

namespace Welbetor.IA.VerificationTool.Datatypes
{
    [DataContract]
    public enum VerificationNoType
    {
        [EnumMember]
        Factory,
        [EnumMember]
        Previous,
        [EnumMember]
        Present
    }
}
