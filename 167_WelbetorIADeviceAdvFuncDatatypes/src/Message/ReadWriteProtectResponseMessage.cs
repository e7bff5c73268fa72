/*
 * Response contract with one flag; IsProtected stays false unless the responder sets it.
 */
using System.Runtime.Serialization;

namespace Welbetor.IA.Device.AdvFunc.Datatypes.Message
{
    [DataContract]
    public class ReadWriteProtectResponseMessage : AdvFuncResponseMessage
    {
        [DataMember]
        public bool IsProtected { get; set; }
    }
}
