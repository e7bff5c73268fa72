/*
 * Request contract carrying one UserRoles value for the exchange.
 */
using System.Runtime.Serialization;

namespace Welbetor.IA.Device.AdvFunc.Datatypes.Message
{
    [DataContract]
    [KnownType(typeof(UserRoles))]
    public class LeaveServiceModeRequestMessage : AdvFuncRequestMessage
    {
        /// <summary>
        /// An unset role serializes as Customer, the enum's zero value.
        /// </summary>
        [DataMember]
        public UserRoles UserRole { get; set; }
    }
}
