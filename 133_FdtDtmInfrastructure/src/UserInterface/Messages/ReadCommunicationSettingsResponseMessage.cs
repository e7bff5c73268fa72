using System.Runtime.Serialization;

namespace Fdt.Dtm.Infrastructure.UserInterface.Messages
{
    /// <summary>
    /// Contains the response data for <see cref="ReadCommunicationSettingsRequestMessage" />.
    /// </summary>
    [DataContract]
    public sealed class ReadCommunicationSettingsResponseMessage : DtmResponseMessage
    {
        /// <summary>
        /// Constructor for this message.
        /// </summary>
        public ReadCommunicationSettingsResponseMessage(bool useSequentialIncomingCommunication, bool useSequentialOutgoingCommunication)
            : base(true)
        {
            // The two flags are independent, so incoming and outgoing sequential communication can
            // differ.
            UseSequentialIncomingCommunication = useSequentialIncomingCommunication;
            // Set only here because the setters are private; a receiver cannot change the flags
            // after construction.
            UseSequentialOutgoingCommunication = useSequentialOutgoingCommunication;
        }

        /// <summary>
        /// Is sequential incoming communication active?
        /// </summary>
        [DataMember]
        public bool UseSequentialIncomingCommunication { get; private set; }

        /// <summary>
        /// Is sequential outgoing communication active?
        /// </summary>
        [DataMember]
        public bool UseSequentialOutgoingCommunication { get; private set; }
    }
}
