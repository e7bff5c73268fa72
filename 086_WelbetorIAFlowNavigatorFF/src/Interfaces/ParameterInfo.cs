using System.Runtime.Serialization;

namespace Welbetor.IA.FlowNavigator.FF.Interfaces
{
    /// <summary>
    /// The ParameterInfo class describes data about specific parameters on a Block
    /// </summary>
    [DataContract]
    public class ParameterInfo
    {
        /// <summary>
        /// Gets or sets the name of the tag.
        /// </summary>
        [DataMember]
        public string BlockTag { get; set; }

        /// <summary>
        /// Gets or sets the name of the element
        /// </summary>
        [DataMember]
        public string ElementName { get; set; }

        /// <summary>
        /// Gets or sets the label.
        /// </summary>
        /// <value>
        /// The label.
        /// </value>
        [DataMember]
        public string Label { get; set; }

        /// <summary>
        /// Gets or sets the name of the parameter.
        /// </summary>
        [DataMember]
        public string ParameterName { get; set; }

        /// <summary>
        /// Gets or sets the name of the symbol.
        /// </summary>
        /// <value>
        /// The name of the symbol.
        /// </value>
        [DataMember]
        public string SymbolName { get; set; }

        /// <summary>
        /// Gets or sets the parameter value.
        /// </summary>
        [DataMember]
        public string Value { get; set; }

        /// <summary>
        /// Gets or sets the parameter unit.
        /// </summary>
        [DataMember]
        public string Unit { get; set; }
    }
}
