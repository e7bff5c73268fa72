using System.Runtime.Serialization;

namespace Fdt.Dtm.Infrastructure.UserInterface.Messages
{
    /// <summary>
    /// Contains the response data for <see cref="SetChildConnectionDelayRequestMessage" />.
    /// </summary>
    [DataContract]
    public sealed class SetChildConnectionDelayResponseMessage : DtmResponseMessage
    {
        /// <summary>
        /// Constructor for this message.
        /// </summary>
        public SetChildConnectionDelayResponseMessage()
            : base(true)
        {
        }
    }
}
