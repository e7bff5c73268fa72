using System.Runtime.Serialization;

namespace Fdt.Dtm.Infrastructure.UserInterface.Messages
{
    /// <summary>
    /// Request for setting the number of communication channels.
    /// </summary>
    [DataContract]
    public sealed class SetNumberOfChannelsRequestMessage : DtmRequestMessage
    {
        /// <summary>
        /// Constructor for this message.
        /// </summary>
        /// <param name="newNumberOfChannels">The new value for the number of communication channels.</param>
        public SetNumberOfChannelsRequestMessage(int newNumberOfChannels)
            : base(true)
        {
            // No range check is made here; zero or a negative count is passed on as given and must
            // be rejected by the receiver.
            NewNumberOfChannels = newNumberOfChannels;
        }

        /// <summary>
        /// The new value for the number of communication channels.
        /// </summary>
        [DataMember]
        public int NewNumberOfChannels { get; private set; }
    }
}
