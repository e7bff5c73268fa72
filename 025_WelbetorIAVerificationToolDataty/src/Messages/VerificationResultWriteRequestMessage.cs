using System.Runtime.Serialization;

namespace Welbetor.IA.VerificationTool.Datatypes.Messages
{
    /// <summary>
    /// Verification Result Write Request Message.
    /// </summary>
    /// <seealso cref="Welbetor.IA.VerificationTool.Datatypes.Messages.VerificationToolRequestMessage" />
    [DataContract]
    public class VerificationResultWriteRequestMessage : VerificationToolRequestMessage
    {
        /// <summary>
        /// Gets or sets the value.
        /// </summary>
        /// <value>
        /// The value.
        /// </value>
        [DataMember]
        public byte[] BinaryValue { get; set; }
    }
}
