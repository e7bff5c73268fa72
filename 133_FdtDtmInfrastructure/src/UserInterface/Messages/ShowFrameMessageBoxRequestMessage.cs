using System.Runtime.Serialization;

namespace Fdt.Dtm.Infrastructure.UserInterface.Messages
{
    /// <summary>
    /// Request for displaying a message box.
    /// </summary>
    [DataContract]
    public sealed class ShowFrameMessageBoxRequestMessage : DtmRequestMessage
    {
        /// <summary>
        /// Constructor for this message.
        /// </summary>
        /// <param name="messageText">The message box's text.</param>
        public ShowFrameMessageBoxRequestMessage(string messageText)
            : base(true)
        {
            // Stored as given, so a null text reaches the receiver unchanged.
            MessageText = messageText;
        }

        /// <summary>
        /// Contains the message box's text.
        /// </summary>
        [DataMember]
        public string MessageText { get; private set; }
    }
}
