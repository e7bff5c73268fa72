/*
 * Request contract with no members; only the base request's fields travel.
 */
using System.Runtime.Serialization;

namespace Welbetor.IA.Device.AdvFunc.Datatypes.Message
{
    [DataContract]
    public class ReadWriteProtectRequestMessage : AdvFuncRequestMessage
    {
    }
}
