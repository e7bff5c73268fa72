using System.Runtime.Serialization;

namespace Fdt.Dtm.Infrastructure.UserInterface.Messages
{
    /// <summary>
    /// Contains the response data for <see cref="WriteIncomingCommunicationSettingsRequestMessage" />.
    /// </summary>
    [DataContract]
    public sealed class WriteIncomingCommunicationSettingsResponseMessage : DtmResponseMessage
    {
        /// <summary>
        /// Constructor for this message.
        /// </summary>
        public WriteIncomingCommunicationSettingsResponseMessage()
            : base(true)
        {
        }
    }
}
