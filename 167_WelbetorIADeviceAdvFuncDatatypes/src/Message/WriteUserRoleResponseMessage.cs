/*
 * Response contract with no members of its own; only the base response's fields are serialized.
 */
using System.Runtime.Serialization;

namespace Welbetor.IA.Device.AdvFunc.Datatypes.Message
{
    [DataContract]
    public class WriteUserRoleResponseMessage : AdvFuncResponseMessage
    {
    }
}
