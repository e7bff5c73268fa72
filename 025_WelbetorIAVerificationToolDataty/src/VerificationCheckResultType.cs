/*
 * Outcome of a verification check: Passed is zero, the default of an unset field; Failed,
 * Canceled, NoData, Unknown and Skipped follow as one to five.
 */
using System.Runtime.Serialization;

namespace Welbetor.IA.VerificationTool.Datatypes
{
    [DataContract]
    public enum VerificationCheckResultType
    {
        [EnumMember]
        Passed,
        [EnumMember]
        Failed,
        [EnumMember]
        Canceled,
        [EnumMember]
        NoData,
        [EnumMember]
        Unknown,
        [EnumMember]
        Skipped
    }
}
