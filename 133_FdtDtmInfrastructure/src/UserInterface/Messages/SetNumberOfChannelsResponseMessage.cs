using System.Runtime.Serialization;

namespace Fdt.Dtm.Infrastructure.UserInterface.Messages
{
    /// <summary>
    /// Contains the response data for <see cref="SetNumberOfChannelsRequestMessage" />.
    /// </summary>
    [DataContract]
    public sealed class SetNumberOfChannelsResponseMessage : DtmResponseMessage
    {
        /// <summary>
        /// Constructor for this message.
        /// </summary>
        public SetNumberOfChannelsResponseMessage()
            : base(true)
        {
        }
    }
}
