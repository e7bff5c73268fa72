using System.Runtime.Serialization;

namespace Fdt.Dtm.Infrastructure.UserInterface.Messages
{
    /// <summary>
    /// Request for writing the communication settings.
    /// </summary>
    [DataContract]
    public sealed class WriteOutgoingCommunicationSettingsRequestMessage : DtmRequestMessage
    {
        /// <summary>
        /// Only the outgoing direction is written; the incoming direction has its own request
        /// message.
        /// </summary>
        public WriteOutgoingCommunicationSettingsRequestMessage(bool useSequentialCommunication):base(true)
        {
            // Set only here; the private setter keeps the value fixed once the message is built.
            UseSequentialCommunication = useSequentialCommunication;
        }

        /// <summary>
        /// Use sequential communication?
        /// </summary>
        [DataMember]
        public bool UseSequentialCommunication { get; private set; }
    }
}
