using System.Collections.Generic;
using System.Xml.Serialization;

namespace Welbetor.IA.DPharpTI.Service.UI.Model
{
    /// <summary>
    /// XML table of the error log (ParameterTable_ErrorRecords.xml): which parameters hold the run
    /// times, the current error and each stored error record, and the parameters themselves.
    /// </summary>
    [XmlRoot("ErrorRecordParameters")]
    public class ErrorRecordParameters
    {
        /// <summary>
        /// Parameter holding the total run time in seconds.
        /// </summary>
        [XmlAttribute("RunTimeValueIndex")]
        public string RunTimeValueIndex { get; set; }

        /// <summary>
        /// Parameter holding the run time in seconds at which the latest error was stored.
        /// </summary>
        [XmlAttribute("RunTimeLastErrorValueIndex")]
        public string RunTimeLastErrorValueIndex { get; set; }

        [XmlElement("CurrentError")]
        public ErrorRecordParameter CurrentError { get; set; }

        /// <summary>
        /// Stored records, latest first; a layout's RecordIndex points into this list.
        /// </summary>
        [XmlArray("Records")]
        [XmlArrayItem("ErrorRecord", typeof(ErrorRecordParameter))]
        public List<ErrorRecordParameter> Records { get; set; }

        [XmlArray("Parameters")]
        [XmlArrayItem("DisplayParameter", typeof(DisplayParameter))]
        public List<DisplayParameter> Parameters { get; set; }

        /// <summary>
        /// A new list on each call; empty when the table has no parameters.
        /// </summary>
        public List<DisplayParameter> GetAllDisplayParameters()
        {
            return Parameters == null ? new List<DisplayParameter>() : new List<DisplayParameter>(Parameters);
        }
    }

    /// <summary>
    /// One error record: the parameter with its alarm bytes (a second one when the record is
    /// stored in two halves) and the parameter with the interval time to the previous record.
    /// </summary>
    public class ErrorRecordParameter
    {
        [XmlAttribute("RecordValueIndex")]
        public string RecordValueIndex { get; set; }

        /// <summary>
        /// Optional lower half of the record.
        /// </summary>
        [XmlAttribute("RecordBValueIndex")]
        public string RecordBValueIndex { get; set; }

        [XmlAttribute("IntervalTimeValueIndex")]
        public string IntervalTimeValueIndex { get; set; }
    }
}
