/*
 * Request contract with no members of its own, so only the base request's fields are serialized.
 */
using System.Runtime.Serialization;

namespace Welbetor.IA.Device.AdvFunc.Datatypes.Message
{
    [DataContract]
    public class GetDeviceInfoFromDeviceRequestMessage : AdvFuncRequestMessage
    {
    }
}
