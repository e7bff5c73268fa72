using System.Runtime.Serialization;

namespace Fdt.Dtm.Infrastructure.UserInterface.Messages
{
    /// <summary>
    /// Contains the response data for <see cref="ShowFrameMessageBoxRequestMessage" />.
    /// </summary>
    [DataContract]
    public sealed class ShowFrameMessageBoxResponseMessage : DtmResponseMessage
    {
        /// <summary>
        /// Constructor for this message. Only success responses can be sent, no response data available.
        /// </summary>
        public ShowFrameMessageBoxResponseMessage()
            : base(true) { }
    }
}
