namespace Welbetor.IA.SELVATRA.Verification.Datatypes
{
    using System.Runtime.Serialization;



    /// <summary>
    /// EnumVerifcationOptType
    /// </summary>
    [DataContract]
    public enum EnumVerifcationOptType
    {
        /// <summary>
        /// NAN
        /// </summary>
        [EnumMember]
        VerifcationOpt_NAN = 0,

        /// <summary>
        /// Invalid
        /// </summary>
        [EnumMember]
        VerifcationOpt_Invalid = 1,

        /// <summary>
        /// Valid
        /// </summary>
        [EnumMember]
        VerifcationOpt_Valid = 2
    }
}
