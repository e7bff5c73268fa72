using System.Collections.Generic;
using System.Runtime.Serialization;
using Welbetor.IA.Dtm.AdvanceFunction.DataTypes;

namespace Welbetor.IA.VerificationTool.Datatypes.Messages
{
    /// <summary>
    /// Write Parameter Request Message
    /// </summary>
    [DataContract]
    [KnownType(typeof(ParameterData))]
    public partial class WriteParameterRequestMessage : VerificationToolRequestMessage
    {
        /// <summary>
        /// Gets or sets the parameter data.
        /// </summary>
        /// <value>
        /// The parameter data.
        /// </value>
        [DataMember]
        public List<ParameterData> ParameterData { get; set; }
    }
}
