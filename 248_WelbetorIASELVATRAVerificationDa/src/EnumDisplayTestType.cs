using System;
using System.Runtime.Serialization;

namespace Welbetor.IA.SELVATRA.Verification.Datatypes
{
    /// <summary>
    ///  Display Test 
    /// implyed Type:P
    /// </summary>
    [DataContract]
    public enum EnumDisplayTestType
    {
        /// <summary>
        /// Not execute test
        /// </summary>
        [EnumMember]
        DisplayTestType_Not_Execute = 0,

        /// <summary>
        /// Execute test
        /// </summary>
        [EnumMember]
        DisplayTestType_Execute = 1,

        /// <summary>
        /// All Segment On
        /// </summary>
        [EnumMember]
        DisplayTestType_All_On = 2,

        /// <summary>
        /// All Segment Off
        /// </summary>
        [EnumMember]
        DisplayTestType_All_Off = 3,

        /// <summary>
        /// Alphanumeric Only
        /// </summary>
        [EnumMember]
        DisplayTestType_Only_Numeric = 4,

        /// <summary>
        /// Unit only
        /// </summary>
        [EnumMember]
        DisplayTestType_Only_Unit = 5,

        /// <summary>
        /// Icon Only
        /// </summary>
        [EnumMember]
        DisplayTestType_Only_Icon = 6,
    }
}
