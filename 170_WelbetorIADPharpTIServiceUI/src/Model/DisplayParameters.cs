using System.Collections.Generic;
using System.Xml.Serialization;

namespace Welbetor.IA.DPharpTI.Service.UI.Model
{
    /// <summary>
    /// XML table of the parameters a sheet shows (ParameterTable_Display.xml, ServiceParameterTable.xml).
    /// </summary>
    [XmlRoot("DisplayParameters")]
    public class DisplayParameters
    {
        [XmlElement("DisplayParameter", typeof(DisplayParameter))]
        public List<DisplayParameter> Parameters { get; set; }

        /// <summary>
        /// A new list on each call, so callers may add to it; empty when the table has no entries.
        /// </summary>
        public List<DisplayParameter> GetAllDisplayParameters()
        {
            return Parameters == null ? new List<DisplayParameter>() : new List<DisplayParameter>(Parameters);
        }
    }

    /// <summary>
    /// One parameter of a layout: the index the layouts name, the device symbol it is read from,
    /// how its bytes are decoded and an optional operation on the decoded value.
    /// </summary>
    public class DisplayParameter
    {
        [XmlAttribute("ValueIndex")]
        public string ValueIndex { get; set; }

        [XmlAttribute("SymbolName")]
        public string SymbolName { get; set; }

        /// <summary>
        /// Decoder name, see ServiceParameterConverter.Convert (Hex, Float, Unsigned8 ...).
        /// </summary>
        [XmlAttribute("Format")]
        public string Format { get; set; }

        [XmlAttribute("StringFormat")]
        public string StringFormat { get; set; }

        [XmlElement("MathCalculateOperation", typeof(MathCalculateOperation))]
        [XmlElement("SwitchCaseOperation", typeof(SwitchCaseOperation))]
        public Operation Operation { get; set; }
    }

    /// <summary>
    /// Base of the operations a display parameter may carry.
    /// </summary>
    public abstract class Operation
    {
    }

    /// <summary>
    /// Decoded value (operator) Value, where Value is a constant or another parameter (Ref).
    /// </summary>
    public class MathCalculateOperation : Operation
    {
        [XmlAttribute("OperationType")]
        public OperationType OperationType { get; set; }

        [XmlAttribute("Value")]
        public string Value { get; set; }

        [XmlAttribute("ValueType")]
        public ValueType ValueType { get; set; }
    }

    /// <summary>
    /// Maps the decoded value to a text: the first case whose value matches gives the output.
    /// </summary>
    public class SwitchCaseOperation : Operation
    {
        [XmlElement("Case", typeof(CaseOperation))]
        [XmlElement("Default", typeof(DefaultOperation))]
        public List<CaseOperation> Cases { get; set; }
    }

    public class CaseOperation
    {
        [XmlAttribute("Value")]
        public string Value { get; set; }

        [XmlAttribute("ValueType")]
        public ValueType ValueType { get; set; }

        [XmlAttribute("OutputValue")]
        public string OutputValue { get; set; }

        [XmlAttribute("OutputValueType")]
        public ValueType OutputValueType { get; set; }
    }

    /// <summary>
    /// Case that matches any value.
    /// </summary>
    public class DefaultOperation : CaseOperation
    {
    }
}
