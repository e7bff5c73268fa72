/*
 * Request contract adding one Password string, serialized as text alongside the base request's
 * fields.
 */
using System.Runtime.Serialization;

namespace Welbetor.IA.Device.AdvFunc.Datatypes.Message
{
    [DataContract]
    public class ReleaseWriteProtectRequestMessage : AdvFuncRequestMessage
    {
        [DataMember]
        public string Password { get; set; }
    }
}
