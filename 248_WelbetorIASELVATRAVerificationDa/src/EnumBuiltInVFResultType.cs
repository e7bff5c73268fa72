using System;
using System.Runtime.Serialization;

namespace Welbetor.IA.SELVATRA.Verification.Datatypes
{
    /// <summary>
    /// Built-in VF Result
    /// implyed Type:PKT
    /// </summary>
    [DataContract]
    public enum EnumBuiltInVFResultType
    {
        /// <summary>
        /// Unknown
        /// </summary>
        [EnumMember]
        BuiltInVFResult_Unknown = 0,

        /// <summary>
        /// Passed
        /// </summary>
        [EnumMember]
        BuiltInVFResult_Passed = 1,

        /// <summary>
        /// Failed
        /// </summary>
        [EnumMember]
        BuiltInVFResult_Failed = 2,

        /// <summary>
        /// Canceled
        /// </summary>
        [EnumMember]
        BuiltInVFResult_Canceled = 3,

        /// <summary>
        /// Warning
        /// </summary>
        [EnumMember]
        BuiltInVFResult_Warning = 4,
    }
}
