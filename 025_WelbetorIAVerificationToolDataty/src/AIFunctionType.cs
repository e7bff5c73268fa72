/*
 * Lists the analog-input function choices; the data contract serializes each value by its member
 * name.
 */
using System.Runtime.Serialization;

namespace Welbetor.IA.VerificationTool.Datatypes
{
    [DataContract]
    public enum AIFunctionType
    {
        [EnumMember]
        Nofunction,
        [EnumMember]
        Monitoring,
        [EnumMember]
        Difftemperture,
        [EnumMember]
        Exttemperture
    }
}
