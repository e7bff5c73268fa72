using System.Runtime.Serialization;

namespace Fdt.Dtm.Infrastructure.UserInterface.Messages
{
    /// <summary>
    /// Request for writing the communication settings.
    /// </summary>
    [DataContract]
    public sealed class WriteIncomingCommunicationSettingsRequestMessage : DtmRequestMessage
    {
        /// <summary>
        /// Only the incoming direction is written; the outgoing direction has its own request
        /// message.
        /// </summary>
        public WriteIncomingCommunicationSettingsRequestMessage(bool useSequentialCommunication):base(true)
        {
            // Set only here; the private setter keeps the value fixed once the message is built.
            UseSequentialCommunication = useSequentialCommunication;
        }

        /// <summary>
        /// Use sequetial communication?
        /// </summary>
        [DataMember]
        public bool UseSequentialCommunication { get; private set; }
    }
}
