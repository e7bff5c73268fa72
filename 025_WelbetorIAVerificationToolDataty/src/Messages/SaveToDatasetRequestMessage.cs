using System.Collections.Generic;
using System.Runtime.Serialization;
using Welbetor.IA.VerificationTool.Datatypes.Parameters;

namespace Welbetor.IA.VerificationTool.Datatypes.Messages
{
    /// <summary>
    /// Request Message to save parameters to DataSet
    /// </summary>
    [DataContract]
    [KnownType(typeof(VerificationToolParameter))]
    public class SaveToDatasetRequestMessage : VerificationToolRequestMessage
    {
        /// <summary>
        /// Gets or sets the parameters
        /// </summary>
        /// <value>
        /// The parameters.
        /// </value>
        [DataMember]
        public List<VerificationToolParameter> Parameters { get; set; }
    }
}
