using System.Diagnostics.CodeAnalysis;
using System.Runtime.Serialization;

namespace Fdt.Dtm.Infrastructure.UserInterface.Messages
{
    /// <summary>
    /// Request for showing the global progress display.
    /// </summary>
    [DataContract]
    public sealed class ShowFrameProgressRequestMessage : DtmRequestMessage
    {
        /// <summary>
        /// Constructor for this message.
        /// </summary>
        public ShowFrameProgressRequestMessage()
            : base(true) { }
    }
    
}
