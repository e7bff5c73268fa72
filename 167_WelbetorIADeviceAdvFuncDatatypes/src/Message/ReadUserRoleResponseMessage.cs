/*
 * Response contract returning one UserRoles value.
 */
using System.Runtime.Serialization;

namespace Welbetor.IA.Device.AdvFunc.Datatypes.Message
{
    [DataContract]
    [KnownType(typeof(UserRoles))]
    public class ReadUserRoleResponseMessage : AdvFuncResponseMessage
    {
        /// <summary>
        /// An unset value reads as Customer, which shares zero with the alias None.
        /// </summary>
        [DataMember]
        public UserRoles UserRole { get; set; }
    }
}
