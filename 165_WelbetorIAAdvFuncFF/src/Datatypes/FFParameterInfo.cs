namespace Welbetor.IA.AdvFunc.FF.Datatypes
{
    using System.Runtime.Serialization;
    using Dtm.AdvanceFunction.DataTypes;

    /// <summary>
    /// Information about the parameter.
    /// </summary>
    [DataContract]
    public class FFParameterInfo
    {
        /// <summary>
        /// The ID is the key that DeviceDataAccess looks up in the parameter dictionary and the
        /// first key tried for datatype lookup.
        /// </summary>
        private string id;
        /// <summary>
        /// Block must not be null for reads or writes, because its Name is used as the block tag
        /// sent to the adaptor.
        /// </summary>
        private Block block;
        private string parameterName;
        private string parameterElementName;
        private string itemName;
        /// <summary>
        /// For reads, a blank value here falls back to ParameterElementName; writes always send
        /// ParameterElementName and ignore this field.
        /// </summary>
        private string elementName;
        /// <summary>
        /// The symbol name is the fallback key for datatype lookup when the ID finds nothing.
        /// </summary>
        private string symbolName;
        private string strFormat;
        /// <summary>
        /// The data length is a short, so values above 32767 cannot be stored; writes size their
        /// byte buffer with it.
        /// </summary>
        private short dataLength;
        /// <summary>
        /// Enum here triggers the mapping from a raw index to an enum entry after a read.
        /// </summary>
        private Datatype valueType;
        private ParameterValueType type;
        /// <summary>
        /// This flag is passed unchanged to the adaptor on both reads and writes.
        /// </summary>
        private bool isReadByIndex;

        /// <summary>
        /// Gets or sets the ID string of Parameter or Datatype.
        /// </summary>
        [DataMember]
        public string ID { get => id; set => id = value; }

        /// <summary>
        /// Gets or sets the block the data resides in.
        /// </summary>
        [DataMember]
        public Block Block { get => block; set => block = value; }

        /// <summary>
        /// Gets or sets the name of parameter. This would be shown on the display during a read or write operation.
        /// </summary>
        [DataMember]
        public string ParameterName { get => parameterName; set => parameterName = value; }

        /// <summary>
        /// Gets or sets the element name of the parameter.
        /// </summary>
        [DataMember]
        public string ParameterElementName { get => parameterElementName; set => parameterElementName = value; }

        /// <summary>
        /// Gets or sets item name used to send to device if required.
        /// </summary>
        [DataMember]
        public string ItemName { get => itemName; set => itemName = value; }

        /// <summary>
        /// Gets or sets the element name to send to device if required.
        /// </summary>
        [DataMember]
        public string ElementName { get => elementName; set => elementName = value; }

        /// <summary>
        /// Gets or sets the symbol name. This would be used to read the datatype information if not available in <see cref="IDatatypeInfoBuilder" />.
        /// </summary>
        [DataMember]
        public string SymbolName { get => symbolName; set => symbolName = value; }

        /// <summary>
        /// Gets or sets the format string.
        /// </summary>
        [DataMember]
        public string Format { get => strFormat; set => strFormat = value; }

        /// <summary>
        /// Gets or sets the length of data.
        /// </summary>
        [DataMember]
        public short DataLength { get => dataLength; set => dataLength = value; }

        /// <summary>
        /// Gets or sets the data value type.
        /// </summary>
        [DataMember]
        public Datatype DataValueType { get => valueType; set => valueType = value; }

        /// <summary>
        /// Gets or sets the type of parameter.
        /// </summary>
        [DataMember]
        public ParameterValueType Type { get => type; set => type = value; }

        /// <summary>
        /// Gets or sets the indicator whether to read by using index or not.
        /// </summary>
        [DataMember]
        public bool IsReadByIndex { get => isReadByIndex; set => isReadByIndex = value; }
    }

    /// <summary>
    /// Type of parameter value.
    /// </summary>
    public enum ParameterValueType
    {
        /// <summary>
        /// Denotes custom type.
        /// </summary>
        Custom,

        /// <summary>
        /// Denotes packed ASCII.
        /// </summary>
        PackedAscii,

        /// <summary>
        /// Denotes date.
        /// </summary>
        Date,

        /// <summary>
        /// Denotes date and time.
        /// </summary>
        DateTime,

        /// <summary>
        /// Denotes integer.
        /// </summary>
        Int,

        /// <summary>
        /// Denotes unsigned 32 bit interger.
        /// </summary>
        UInt32,

        /// <summary>
        /// Denotes float.
        /// </summary>
        Float,

        /// <summary>
        /// Denotes double.
        /// </summary>
        Double,

        /// <summary>
        /// Denotes byte.
        /// </summary>
        Byte,

        /// <summary>
        /// Denotes string.
        /// </summary>
        String,

        /// <summary>
        /// Denotes long.
        /// </summary>
        Long,

        /// <summary>
        /// Denotes short.
        /// </summary>
        Short,

        /// <summary>
        /// Denotes bit array.
        /// </summary>
        BitArray,

        /// <summary>
        /// Denotes enum.
        /// </summary>
        Enum,

        /// <summary>
        /// Denotes unsigned 8 bit integer.
        /// </summary>
        UInt8,

        /// <summary>
        /// Denotes unsigned 16 bit integer.
        /// </summary>
        UInt16,

        /// <summary>
        /// Denotes byte array.
        /// </summary>
        ByteArray
    }
}
