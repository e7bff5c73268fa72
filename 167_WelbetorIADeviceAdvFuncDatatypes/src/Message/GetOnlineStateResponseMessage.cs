/*
 * Response contract with a single flag; IsOnline stays false unless the responder sets it.
 */
using System.Runtime.Serialization;

namespace Welbetor.IA.Device.AdvFunc.Datatypes.Message
{
    [DataContract]
    public class GetOnlineStateResponseMessage : AdvFuncResponseMessage
    {
        [DataMember]
        public bool IsOnline { get; set;  }
    }
}
