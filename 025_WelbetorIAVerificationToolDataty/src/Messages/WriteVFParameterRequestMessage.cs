using System.Collections.Generic;
using System.Runtime.Serialization;
using Welbetor.IA.Device.AdvFunc.Datatypes.Parameters;
using Welbetor.IA.Dtm.AdvanceFunction.DataTypes;

namespace Welbetor.IA.VerificationTool.Datatypes.Messages
{
    /// <summary>
    /// Write VF parameter request message
    /// </summary>
    [DataContract]
    public class WriteVFParameterRequestMessage : VerificationToolRequestMessage
    {
        /// <summary>
        /// List of dictionary for writing
        /// </summary>
        [DataMember]
        public Dictionary<string, DataValue> Parameters { get; set; }
    }
}
