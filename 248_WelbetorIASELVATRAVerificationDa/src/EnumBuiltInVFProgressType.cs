using System;
using System.Runtime.Serialization;

namespace Welbetor.IA.SELVATRA.Verification.Datatypes
{
    /// <summary>
    /// Built-in VF
    /// implyed Type: PKT
    /// </summary>
    [DataContract]
    public enum EnumBuiltInVFProgressType
    {
        /// <summary>
        /// Not in progress
        /// </summary>
        [EnumMember]
        BuiltInVFProgress_NotExecute = 0,

        /// <summary>
        /// 1 in 10
        /// </summary>
        [EnumMember]
        BuiltInVFProgress_In_Progress_1_in_10 = 1,

        /// <summary>
        /// 2 in 10
        /// </summary>
        [EnumMember]
        BuiltInVFProgress_In_Progress_2_in_10 = 2,

        /// <summary>
        /// 3 in 10
        /// </summary>
        [EnumMember]
        BuiltInVFProgress_In_Progress_3_in_10 = 3,

        /// <summary>
        /// 4 in 10
        /// </summary>
        [EnumMember]
        BuiltInVFProgress_In_Progress_4_in_10 = 4,

        /// <summary>
        /// 5 in 10
        /// </summary>
        [EnumMember]
        BuiltInVFProgress_In_Progress_5_in_10 = 5,

        /// <summary>
        /// 6 in 10
        /// </summary>
        [EnumMember]
        BuiltInVFProgress_In_Progress_6_in_10 = 6,

        /// <summary>
        /// 7 in 10
        /// </summary>
        [EnumMember]
        BuiltInVFProgress_In_Progress_7_in_10 = 7,

        /// <summary>
        /// 8 in 10
        /// </summary>
        [EnumMember]
        BuiltInVFProgress_In_Progress_8_in_10 = 8,

        /// <summary>
        /// 9 in 10
        /// </summary>
        [EnumMember]
        BuiltInVFProgress_In_Progress_9_in_10 = 9,

        /// <summary>
        /// 10 in 10
        /// </summary>
        [EnumMember]
        BuiltInVFProgress_In_Progress_10_in_10 = 10,

        /// <summary>
        /// Process successfully completed
        /// </summary>
        [EnumMember]
        BuiltInVFProgress_Succeeded = 11,

        /// <summary>
        /// Process was aborted
        /// </summary>
        [EnumMember]
        BuiltInVFProgress_Canceled = 12,
    }
}
