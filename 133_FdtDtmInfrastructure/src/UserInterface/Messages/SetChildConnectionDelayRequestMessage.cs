using System.Runtime.Serialization;

namespace Fdt.Dtm.Infrastructure.UserInterface.Messages
{
    /// <summary>
    /// Request for setting the active delay between two child communications.
    /// </summary>
    [DataContract]
    public sealed class SetChildConnectionDelayRequestMessage : DtmRequestMessage
    {
        /// <summary>
        /// Constructor for this message.
        /// </summary>
        /// <param name="delaySeconds">The delay between two child communications.</param>
        public SetChildConnectionDelayRequestMessage(int delaySeconds)
            : base(true)
        {
            // The value is stored unchecked, so zero or a negative delay reaches the receiver as
            // given and any range check is its job.
            DelaySeconds = delaySeconds;
        }

        /// <summary>
        /// The delay between two child communications.
        /// </summary>
        [DataMember]
        public int DelaySeconds { get; private set; }
    }
}
