using System.Runtime.Serialization;

namespace Fdt.Dtm.Infrastructure.UserInterface.Messages
{
    /// <summary>
    /// Contains the response data for <see cref="WriteVariableRequestMessage" />.
    /// </summary>
    [DataContract]
    public sealed class WriteVariableResponseMessage : DtmResponseMessage
    {
        /// <summary>
        /// Constructor for this message.
        /// </summary>
        public WriteVariableResponseMessage()
            : base(true)
        {
        }
    }
}
