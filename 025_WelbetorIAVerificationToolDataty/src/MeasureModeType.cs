/*
 * Two measurement modes serialized by name; StandardDF is zero and EnhancedDF is one.
 */
using System.Runtime.Serialization;

namespace Welbetor.IA.VerificationTool.Datatypes
{
    [DataContract]
    public enum MeasureModeType
    {
        [EnumMember]
        StandardDF,
        [EnumMember]
        EnhancedDF
    }
}
