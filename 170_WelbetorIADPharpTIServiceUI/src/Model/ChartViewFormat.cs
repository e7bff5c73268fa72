using System.Collections.Generic;
using System.Xml.Serialization;

namespace Welbetor.IA.DPharpTI.Service.UI.Model
{
    /// <summary>
    /// XML layout of the error record chart (Format_ChartView.xml): the run time lines and the
    /// records shown as columns.
    /// </summary>
    [XmlRoot("ChartViewFormat")]
    public class ChartViewFormat
    {
        [XmlElement("RunTimeTextLine")]
        public ParameterTextLine RunTimeTextLine { get; set; }

        [XmlElement("RunTimeErrorlatestTextLine")]
        public ParameterTextLine RunTimeErrorlatestTextLine { get; set; }

        [XmlArray("Records")]
        [XmlArrayItem("ErrorRecordItemLine", typeof(ErrorRecordItemLine))]
        public List<ErrorRecordItemLine> Records { get; set; }
    }

    /// <summary>
    /// One chart column: its label and the index of the error record it shows.
    /// </summary>
    public class ErrorRecordItemLine
    {
        [XmlAttribute("Label")]
        public string Label { get; set; }

        [XmlAttribute("RecordIndex")]
        public int RecordIndex { get; set; }
    }
}
