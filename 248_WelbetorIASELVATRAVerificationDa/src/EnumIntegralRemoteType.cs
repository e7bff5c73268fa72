/*
 * Declares a data-contract enum with three members, integral, remote and NAN, numbered 0 to 2 so
 * each has a fixed serialized value.
 */
namespace Welbetor.IA.SELVATRA.Verification.Datatypes
{
    using System.Runtime.Serialization;



    /// <summary>
    /// EnumIntegralRemoteType
    /// </summary>
    [DataContract]
    public enum EnumIntegralRemoteType
    {
        /// <summary>
        /// Integral
        /// </summary>
        [EnumMember]
        IntegralRemoteType_Integral = 0,

        /// <summary>
        /// Remote
        /// </summary>
        [EnumMember]
        IntegralRemoteType_Remote = 1,

        /// <summary>
        /// NAN takes value 2; its EnumMember attribute lets data contract serialization carry it
        /// like the other two members.
        /// </summary>
        [EnumMember]
        IntegralRemoteType_NAN = 2
    }
}
