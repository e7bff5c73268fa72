namespace Welbetor.IA.SELVATRA.Verification.Datatypes
{
    using System.Runtime.Serialization;



    /// <summary>
    /// EnumWriteProtectCodeType
    /// </summary>
    [DataContract]
    public enum EnumWriteProtectCodeType
    {
        /// <summary>
        /// NAN
        /// </summary>
        [EnumMember]
        WriteProtectCode_NAN = 0,

        /// <summary>
        /// No
        /// </summary>
        [EnumMember]
        WriteProtectCode_No = 1,

        /// <summary>
        /// Yes
        /// </summary>
        [EnumMember]
        WriteProtectCode_Yes = 2
    }
}
