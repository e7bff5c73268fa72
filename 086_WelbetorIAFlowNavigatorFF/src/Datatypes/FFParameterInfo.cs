using System.Runtime.Serialization;
using Welbetor.IA.Dtm.AdvanceFunction.DataTypes;

namespace Welbetor.IA.FlowNavigator.FF.Datatypes
{
    /// <summary>
    /// Specifies the parameter information.
    /// </summary>
    [DataContract]
    public class FFParameterInfo
    {
        /// <summary>
        /// Gets or sets an unique identifier for the device parameter. The unique identifier is used to address a parameter.
        /// </summary>
        /// <value>
        /// The identifier.
        /// </value>
        [DataMember]
        public string ID { get; set; }

        /// <summary>
        /// Gets or sets the block object.
        /// </summary>
        /// <value>
        /// The block object.
        /// </value>
        [DataMember]
        public Block Block { get; set; }

        /// <summary>
        /// Gets or sets the name of the parameter.
        /// </summary>
        /// <value>
        /// The name of the parameter.
        /// </value>
        [DataMember]
        public string ParameterName { get; set; }

        /// <summary>
        /// Gets or sets the name of the element or record.
        /// </summary>         
        /// <value>
        /// The name of the element.
        /// </value>
        [DataMember]
        public string ParameterElementName { get; set; }

        /// <summary>
        /// Gets or sets the name of the member, will be used for complex parameters.
        /// </summary>
        /// <value>
        /// The name of the item.
        /// </value>
        [DataMember]
        public string ItemName { get; set; }

        /// <summary>
        /// Gets or sets the name of the element or record.
        /// </summary>
        /// <value>
        /// The name of the element.
        /// </value>
        [DataMember]
        public string ElementName { get; set; }

        /// <summary>
        /// Gets or sets name of the symbol defines this parameter.
        /// </summary>
        /// <value>
        /// The name of the symbol.
        /// </value>
        [DataMember]
        public string SymbolName { get; set; }

        /// <summary>
        /// Gets or sets the format information of a parameter.
        /// </summary>
        /// <value>
        /// The format.
        /// </value>
        [DataMember]
        public string Format { get; set; }

        /// <summary>
        /// Gets or sets the length of the data.
        /// </summary>
        /// <value>
        /// The length of the data.
        /// </value>
        [DataMember]
        public short DataLength { get; set; }

        /// <summary>
        /// Gets or sets the type of the data value.
        /// </summary>
        /// <value>
        /// The type of the data value.
        /// </value>
        [DataMember]
        public Datatype DataValueType { get; set; }

        /// <summary>
        /// Gets or sets the type of the value.
        /// </summary>
        /// <value>
        /// The type of the value.
        /// </value>
        [DataMember]
        public ParameterValueType Type { get; set; }
    }
}
