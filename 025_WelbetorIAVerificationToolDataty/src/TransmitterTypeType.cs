/*
 * Transmitter type with Non as zero; the underscores let the names begin with digits.
 */
using System.Runtime.Serialization;

namespace Welbetor.IA.VerificationTool.Datatypes
{
    [DataContract]
    public enum TransmitterTypeType
    {
        [EnumMember]
        Non,
        [EnumMember]
        _1A_Type,
        [EnumMember]
        _4A_Type
    }
}
