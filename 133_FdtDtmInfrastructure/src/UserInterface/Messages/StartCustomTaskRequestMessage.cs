using System.Diagnostics.CodeAnalysis;
using System.Runtime.Serialization;

namespace Fdt.Dtm.Infrastructure.UserInterface.Messages
{
    /// <summary>
    /// Request for starting a custom task.
    /// </summary>
    [DataContract]
    public sealed class StartCustomTaskRequestMessage : DtmRequestMessage
    {
        /// <summary>
        /// Constructor for this message.
        /// </summary>
        public StartCustomTaskRequestMessage()
            : base(true)
        {
        }
    }
}
