using System.Diagnostics.CodeAnalysis;
using System.Runtime.Serialization;

namespace Fdt.Dtm.Infrastructure.UserInterface.Messages
{
    /// <summary>
    /// Request for reading the information about the communication settings.
    /// </summary>
    [DataContract]
    public sealed class ReadCommunicationSettingsRequestMessage : DtmRequestMessage
    {
        /// <summary>
        /// Takes no arguments; the response carries both sequential flags, one for incoming and one
        /// for outgoing communication.
        /// </summary>
        public ReadCommunicationSettingsRequestMessage()
            : base(true)
        {
        }
    }
}
