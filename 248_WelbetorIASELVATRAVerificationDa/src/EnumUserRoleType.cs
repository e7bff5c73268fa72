namespace Welbetor.IA.SELVATRA.Verification.Datatypes
{
    using System.Runtime.Serialization;



    /// <summary>
    /// EnumUserRoleType
    /// </summary>
    [DataContract]
    public enum EnumUserRoleType
    {
        /// <summary>
        /// ANA
        /// </summary>
        [EnumMember]
        UserRole_ANA = 0,

        /// <summary>
        /// Customer
        /// </summary>
        [EnumMember]
        UserRole_Customer = 1,

        /// <summary>
        /// Service
        /// </summary>
        [EnumMember]
        UserRole_Service = 2,

        /// <summary>
        /// Factory
        /// </summary>
        [EnumMember]
        UserRole_Factory = 3
    }
}
