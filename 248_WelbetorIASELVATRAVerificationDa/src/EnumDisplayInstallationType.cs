using System;
using System.Runtime.Serialization;

namespace Welbetor.IA.SELVATRA.Verification.Datatypes
{
    /// <summary>
    /// Display Installation
    /// implyed Type: R
    /// </summary>
    [DataContract]
    public enum EnumDisplayInstallationType
    {
        /// <summary>
        /// Value 0, meaning display installation was not read. Only 1 and 2 are values the device
        /// reports.
        /// </summary>
        [EnumMember]
        DisplayInstallation_NAN = 0,

        /// <summary>
        /// Not Exist
        /// </summary>
        [EnumMember]
        DisplayInstallation_Invalid = 1,

        /// <summary>
        /// Exist
        /// </summary>
        [EnumMember]
        DisplayInstallation_Valid = 2,
    }
}
