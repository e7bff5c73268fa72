/*
 * Requests entry into service mode; it adds no members to the inherited request fields.
 */
using System.Runtime.Serialization;

namespace Welbetor.IA.Device.AdvFunc.Datatypes.Message
{
    [DataContract]
    public class EnterServiceModeRequestMessage : AdvFuncRequestMessage
    {
    }
}
