using System.Runtime.Serialization;

namespace Fdt.Dtm.Infrastructure.UserInterface.Messages
{
    /// <summary>
    /// Contains the response data for <see cref="TriggerVariableUpdateRequestMessage" />.
    /// </summary>
    [DataContract]
    public sealed class TriggerVariableUpdateResponseMessage : DtmResponseMessage
    {
        /// <summary>
        /// Constructor for this message.
        /// </summary>
        public TriggerVariableUpdateResponseMessage()
            : base(true)
        {
        }
    }
}
