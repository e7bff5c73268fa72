/*
 * Request contract with no members of its own; its type alone tells this call apart from others.
 */
using System.Runtime.Serialization;

namespace Welbetor.IA.Device.AdvFunc.Datatypes.Message
{
    [DataContract]
    public class GetDtmRuntimeInfoRequestMessage : AdvFuncRequestMessage
    {
    }
}
