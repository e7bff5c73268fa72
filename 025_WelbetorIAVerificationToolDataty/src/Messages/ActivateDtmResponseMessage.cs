/*
 * Response that reports whether activation succeeded. IsActivated is set only through the
 * constructor, because its setter is private.
 */
using System.Runtime.Serialization;

namespace Welbetor.IA.VerificationTool.Datatypes.Messages
{
    [DataContract]
    public class ActivateDtmResponseMessage : VerificationToolResponseMessage
    {
        [DataMember]
        public bool IsActivated 
        {
            private set;
            get;
        }

        public ActivateDtmResponseMessage(bool isActivated)
        {
            IsActivated = isActivated;
        }
    }
}
