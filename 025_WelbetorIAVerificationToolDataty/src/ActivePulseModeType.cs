/*
 * Two active pulse modes, Normal being zero; the data contract serializes each by name.
 */
using System.Runtime.Serialization;

namespace Welbetor.IA.VerificationTool.Datatypes
{
    [DataContract]
    public enum ActivePulseModeType
    {
        [EnumMember]
        Normal,
        [EnumMember]
        Formagneticcounter
    }
}
