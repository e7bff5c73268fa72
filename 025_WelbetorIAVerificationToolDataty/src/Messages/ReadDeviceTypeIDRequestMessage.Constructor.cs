using System;
using System.Runtime.Serialization;

namespace Welbetor.IA.VerificationTool.Datatypes.Messages
{
    /// <summary>
    /// Request Message to read Device Type ID
    /// </summary>
    [DataContract]
    public partial class ReadDeviceTypeIDRequestMessage : VerificationToolRequestMessage
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="ReadDeviceTypeIDRequestMessage"/> class.
        /// </summary>
        public ReadDeviceTypeIDRequestMessage()
           {
       }
    }
}
