using System;
using System.Runtime.Serialization;

namespace Welbetor.IA.SELVATRA.Verification.Datatypes
{
    /// <summary>
    /// Analog Input Option 
    /// implyed Type:R
    /// </summary>
    [DataContract]
    public enum EnumAnalogInputOptType
    {
        /// <summary>
        /// Value 0, meaning the option was not read. Invalid (1) and Valid (2) are the values the
        /// device reports.
        /// </summary>
        [EnumMember]
        AnalogInputOpt_NAN = 0,
        
        /// <summary>
        /// Not Exist
        /// </summary>
        [EnumMember]
        AnalogInputOpt_Invalid = 1,

        /// <summary>
        /// Exist
        /// </summary>
        [EnumMember]
        AnalogInputOpt_Valid = 2,
    }
}
