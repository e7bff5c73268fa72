using System.Runtime.Serialization;

namespace Fdt.Dtm.Infrastructure.UserInterface.Messages
{
    /// <summary>
    /// Contains the response data for <see cref="ShowFrameProgressRequestMessage" />.
    /// </summary>
    [DataContract]
    public sealed class ShowFrameProgressResponseMessage : DtmResponseMessage
    {
        /// <summary>
        /// Constructor for this message. Only success responses can be sent.
        /// </summary>
        public ShowFrameProgressResponseMessage()
            : base(true) { }
    }
}
