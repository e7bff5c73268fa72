using System.Diagnostics.CodeAnalysis;
using System.Runtime.Serialization;

namespace Fdt.Dtm.Infrastructure.UserInterface.Messages
{
    /// <summary>
    /// Request for updating all variables in the device UI dataset.
    /// The real update is done in an own thread and indicated by an asynchronous event <see cref="VariableUpdateMessage"/>.
    /// </summary>
    [DataContract]
    public sealed class TriggerVariableUpdateRequestMessage : DtmRequestMessage
    {
        /// <summary>
        /// Constructor for this message.
        /// </summary>
        public TriggerVariableUpdateRequestMessage()
            : base(true)
        {
        }
    }
}
