using System.Runtime.Serialization;

namespace Welbetor.IA.Device.AdvFunc.Datatypes.Message
{
    /// <summary>
    /// Changes the user role using a PIN code.
    /// </summary>
    [DataContract]
    [KnownType(typeof(UserRoles))]
    public class WriteUserRoleRequestMessage : AdvFuncRequestMessage
    {
        /// <summary>
        /// If want enter service mode, Password is needed. 
        /// </summary>
        [DataMember]
        public string UserRolePinCode { get; set; }
    }
}
