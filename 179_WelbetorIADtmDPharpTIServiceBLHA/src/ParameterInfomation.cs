/*
 * Describes one device parameter as read from XML attributes. Each entry can produce two things: a
 * HartDeviceParameter, typed from its ValueType text, and a ParameterParser keyed by SymbolName.
 * Each subclass chooses which response parser that ParameterParser wraps and which of the offset,
 * length, reverse and packed-string settings it passes on.
 */
using Welbetor.IA.Dtm.AdvFunc.Comm;
using Welbetor.IA.Dtm.AdvanceFunction.DataTypes;
using Welbetor.IA.Dtm.Device.AdvFunc.DA.HART.Parameters;
using Welbetor.IA.Dtm.DPharpTI.Service.BL.HART.Command.ResponseParser;
using System.Xml.Serialization;

namespace Welbetor.IA.Dtm.DPharpTI.Service.BL.HART
{
    public abstract class ParameterInfomation
    {
        [XmlAttribute("SymbolName")]
        public string SymbolName { get; set; }
        [XmlAttribute("ValueType")]
        public string ValueType { get; set; }
        [XmlAttribute("DataLength")]
        public int DataLength { get; set; }

        /// <summary>
        /// ResStart counts from the start of the value, not from the start of the response. For
        /// HartStringReadParameter, ResStart 0 with ResLength 4 reads response bytes 2 to 5.
        /// </summary>
        [XmlAttribute("ResStart")]
        public int ResStart { get; set; }
        [XmlAttribute("ResLength")]
        public byte ResLength { get; set; }
        [XmlAttribute("Reverse")]
        public bool Reverse { get; set; }
        [XmlAttribute("IsPacedASCIIString")]
        public bool IsPacedASCIIString { get; set; }
        /// <summary>
        /// Each subclass decides which response parser SymbolName is bound to.
        /// </summary>
        public abstract ParameterParser CreateParser();

        public HartDeviceParameter CreateHartDeviceParameter()
        {
            // String is the fallback. A null ValueType, an unknown name or a different letter case
            // such as "float" matches no case and leaves the type as String.
            Datatype type = Datatype.String;
            switch (ValueType)
            {
                case "Float":
                    type = Datatype.Float;
                    break;
                case "Double":
                    type = Datatype.Double;
                    break;
                case "Byte":
                    type = Datatype.Byte;
                    break;
                case "Int":
                    type = Datatype.Int;
                    break;
                case "Long":
                    type = Datatype.Long;
                    break;
                case "UInt":
                    type = Datatype.UInt;
                    break;
                case "ULong":
                    type = Datatype.ULong;
                    break;
                case "DateTime":
                    type = Datatype.DateTime;
                    break;
                case "TimeSpan":
                    type = Datatype.TimeSpan;
                    break;
                case "String":
                    type = Datatype.String;
                    break;
                case "BinaryByteArray":
                    type = Datatype.BinaryByteArray;
                    break;
                case "BinaryBitArray":
                    type = Datatype.BinaryBitArray;
                    break;
                case "Enumerator":
                    type = Datatype.Enumerator;
                    break;
                case "Boolean":
                    type = Datatype.Boolean;
                    break;
                case "SByte":
                    type = Datatype.SByte;
                    break;
                case "DatatypeInfo":
                    type = Datatype.DatatypeInfo;
                    break;
            }
            HartDeviceParameter item = new HartDeviceParameter(SymbolName, type);
            // Only SymbolName, ValueType and DataLength reach the device parameter. The
            // response-position attributes are used only by CreateParser.
            item.DataSize = DataLength;
            return item;
        }
    }

    /// <summary>
    /// SymbolReadParser is built without arguments, so ResStart, ResLength, Reverse and
    /// IsPacedASCIIString have no effect for this kind of entry.
    /// </summary>
    public class SymbolReadParameter : ParameterInfomation
    {
        public override ParameterParser CreateParser()
        {
            return new ParameterParser(SymbolName, new Welbetor.IA.Dtm.Device.AdvFunc.DA.HART.Commands.ResponseParser.SymbolReadParser());
        }
    }
    /// <summary>
    /// All four position and format attributes are passed on, and the parser adds 2 to ResStart
    /// itself.
    /// </summary>
    public class HartStringReadParameter : ParameterInfomation
    {
        public override ParameterParser CreateParser()
        {
            return new ParameterParser(SymbolName, new HartReadStringResponseParser(ResStart, ResLength, Reverse, IsPacedASCIIString));
        }
    }
    /// <summary>
    /// ResStart, ResLength and Reverse are passed on, but IsPacedASCIIString is not, so that
    /// attribute does nothing for byte reads.
    /// </summary>
    public class HartReadBytesParameter : ParameterInfomation
    {
        public override ParameterParser CreateParser()
        {
            return new ParameterParser(SymbolName, new Welbetor.IA.Dtm.Device.AdvFunc.DA.HART.Commands.ResponseParser.ReadResponseParser(ResStart, ResLength, Reverse));
        }
    }
}
