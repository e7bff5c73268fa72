/*
 * Response to a service-mode entry request, adding a publicly settable flag that tells whether
 * service mode was entered.
 */
using System.Runtime.Serialization;

namespace Welbetor.IA.Device.AdvFunc.Datatypes.Message
{
    [DataContract]
    public class EnterServiceModeResponseMessage : AdvFuncResponseMessage
    {
        [DataMember]
        public bool IsEnteredServiceMode { get; set; }
    }
}
