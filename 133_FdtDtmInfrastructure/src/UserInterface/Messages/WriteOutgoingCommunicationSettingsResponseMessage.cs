using System.Runtime.Serialization;

namespace Fdt.Dtm.Infrastructure.UserInterface.Messages
{
    /// <summary>
    /// Contains the response data for <see cref="WriteOutgoingCommunicationSettingsRequestMessage" />.
    /// </summary>
    [DataContract]
    public sealed class WriteOutgoingCommunicationSettingsResponseMessage : DtmResponseMessage
    {
        /// <summary>
        /// Constructor for this message.
        /// </summary>
        public WriteOutgoingCommunicationSettingsResponseMessage()
            : base(true)
        {
        }
    }
}
