using System.Collections.Generic;
using System.Runtime.Serialization;

namespace Welbetor.IA.VerificationTool.Datatypes.Messages
{
    /// <summary>
    /// Read VF parameter request message
    /// </summary>
    [DataContract]
    public class ReadVFParameterRequestMessage : VerificationToolRequestMessage
    {
        /// <summary>
        ///  List of parameter need to read
        /// </summary>
        [DataMember]
        public List<string> Parameters { get; set; }

        /// <summary>
        /// Read VF parameter request messages
        /// </summary>
        public ReadVFParameterRequestMessage() : base()
        {
        }
    }
}
