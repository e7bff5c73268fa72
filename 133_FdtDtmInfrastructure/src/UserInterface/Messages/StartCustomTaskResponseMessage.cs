using System.Runtime.Serialization;

namespace Fdt.Dtm.Infrastructure.UserInterface.Messages
{
    /// <summary>
    /// Contains the response data for <see cref="StartCustomTaskRequestMessage" />.
    /// </summary>
    [DataContract]
    public sealed class StartCustomTaskResponseMessage : DtmResponseMessage
    {
        /// <summary>
        /// Constructor for this message.
        /// </summary>
        public StartCustomTaskResponseMessage()
            : base(true)
        {
        }

        /// <summary>
        /// Was the custom task cancelled by the user?
        /// </summary>
        [DataMember]
        public bool Cancelled { get; set; }
    }
}
