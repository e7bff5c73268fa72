using System.Collections.Generic;
using System.Runtime.Serialization;

namespace Welbetor.IA.VerificationTool.Datatypes.Messages
{
    /// <summary>
    /// Read Parameter Request Message
    /// </summary>
    [DataContract]
    public class ReadParameterRequestMessage : VerificationToolRequestMessage
    {
        /// <summary>
        /// Gets or sets You should set the updated parameters.
        /// </summary>
        /// <value>
        /// You should set the updated parameters.
        /// </value>
        [DataMember]
        public List<string> Parameters { get; set; }

    }
}
