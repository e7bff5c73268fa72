/*
 * Three diagnostic output choices serialized by name: Zero, Measuredvalue, or Hold.
 */
using System.Runtime.Serialization;

namespace Welbetor.IA.VerificationTool.Datatypes
{
    [DataContract]
    public enum DiagnosticOutputType
    {
        [EnumMember]
        Zero,
        [EnumMember]
        Measuredvalue,
        [EnumMember]
        Hold

    }
}
