namespace Welbetor.IA.SELVATRA.Verification.Datatypes
{
    using System.Runtime.Serialization;



    /// <summary>
    /// EnumOutAndCommTypeType
    /// </summary>
    [DataContract]
    public enum EnumOutAndCommTypeType
    {
        /// <summary>
        /// NAN
        /// </summary>
        [EnumMember]
        OutAndCommType_NAN = 0,

        /// <summary>
        /// HART
        /// </summary>
        [EnumMember]
        OutAndCommType_Hart = 1,

        /// <summary>
        /// FOUNDATION Fieldbus
        /// </summary>
        [EnumMember]
        OutAndCommType_FF = 2
    }
}
