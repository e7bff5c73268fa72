/*
 * Reports whether activation succeeded; the serialized flag is set by the constructor and cannot
 * be changed from outside the class afterwards.
 */
using System.Runtime.Serialization;

namespace Welbetor.IA.Device.AdvFunc.Datatypes.Message
{
    [DataContract]
    public class ActivateResponseMessage : AdvFuncResponseMessage
    {
        [DataMember]
        public bool IsActivated { get; private set; }

        public ActivateResponseMessage(bool isActivated)
        {
            IsActivated = isActivated;
        }
    }
}
