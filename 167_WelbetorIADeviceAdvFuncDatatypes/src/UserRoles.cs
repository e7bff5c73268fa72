using System.Runtime.Serialization;

namespace Welbetor.IA.Device.AdvFunc.Datatypes
{
     /// <summary>
    /// User role definition
    /// </summary>
    [DataContract]
    public enum UserRoles
    {
        /// <summary>
        /// Lowest permission level
        /// </summary>
        [EnumMember]
        Customer = 0,

        /// <summary>
        /// Medium priority
        /// </summary>
        [EnumMember]
        Service = 1,

        /// <summary>
        /// Factory 
        /// </summary>
        [EnumMember]
        Factory = 2,

        /// <summary>
        /// Maintenance role between the customer and the service role; it leaves service mode
        /// with its own code.
        /// </summary>
        [EnumMember]
        Maintenance = 3,

        /// <summary>
        /// No service role: another name of the lowest level
        /// </summary>
        None = Customer,
        SERVICE = Service,
        ENGINEER = Factory
    }
}
