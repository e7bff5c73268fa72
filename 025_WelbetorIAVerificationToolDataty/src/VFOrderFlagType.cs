/*
 * Three-state order flag serialized by name: VFOrderFlag_Invalid is zero, VFOrderFlag_Valid one,
 * and VFOrderFlag_NAN two.
 */
using System.Runtime.Serialization;

namespace Welbetor.IA.VerificationTool.Datatypes
{
    [DataContract]
    public enum VFOrderFlagType
    {
        [EnumMember]
        VFOrderFlag_Invalid,
        [EnumMember]
        VFOrderFlag_Valid,
        [EnumMember]
        VFOrderFlag_NAN
    }
}
