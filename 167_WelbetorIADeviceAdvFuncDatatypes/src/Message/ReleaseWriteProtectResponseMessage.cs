/*
 * Response contract with one flag; IsProtected stays false unless the responder assigns it.
 */
using System.Runtime.Serialization;

namespace Welbetor.IA.Device.AdvFunc.Datatypes.Message
{
    [DataContract]
    public class ReleaseWriteProtectResponseMessage : AdvFuncResponseMessage
    {
        [DataMember]
        public bool IsProtected { get; set; }
    }
}
