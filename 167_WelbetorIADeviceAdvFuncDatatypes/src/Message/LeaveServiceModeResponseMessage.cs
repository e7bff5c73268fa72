/*
 * Response contract whose only member is a flag that stays false until the responder assigns it.
 */
using System.Runtime.Serialization;

namespace Welbetor.IA.Device.AdvFunc.Datatypes.Message
{
    [DataContract]
    public class LeaveServiceModeResponseMessage : AdvFuncResponseMessage
    {
        [DataMember]
        public bool IsEnteredServiceMode { get; set; }
    }
}
