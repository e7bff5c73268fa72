/*
 * Defines the XML layout that drives the text output. XmlSerializer maps the OutputFormat root and
 * its Lines array onto OutputLine subclasses, choosing each subclass by the child element's name.
 * The line objects hold only settings: labels, value indexes, record indexes and units.
 * OutputLineFactory later dispatches on each line's runtime type to render it. Value indexes name
 * ServiceOutput display parameters, and VisibleOperation attaches a condition that ServiceOutput
 * evaluates before a parameter line is written.
 */
using System;
using System.Collections.Generic;

namespace Welbetor.IA.DPharpTI.Service.UI.Model
{
    // This is XML Definition for Layout
    [System.Xml.Serialization.XmlRoot("OutputFormat")]
    public class OutputFormat
    {
        /// <summary>
        /// When the attribute is absent, XmlSerializer leaves this false.
        /// </summary>
        [System.Xml.Serialization.XmlAttribute("IsShowPassWord")]
        public bool IsShowPassWord { get; set; }

        [System.Xml.Serialization.XmlAttribute("NeedToMatrix")]
        public bool NeedToMatrix { get; set; }

        /// <summary>
        /// Held as text like the other value indexes here, and null when the attribute is missing.
        /// </summary>
        [System.Xml.Serialization.XmlAttribute("ErrorRecPointValueIndex")]
        public string ErrorRecPointValueIndex { get; set; }

        /// <summary>
        /// The element name of each child of Lines selects the subclass, so &lt;TextLine
        /// Content="..."/&gt; becomes a TextLine. Child order in the XML is the rendering order. A
        /// new line type needs an entry here and a branch in OutputLineFactory.CreateOutputLine.
        /// </summary>
        [System.Xml.Serialization.XmlArray("Lines")]
        [System.Xml.Serialization.XmlArrayItem("CurrentErrorTitleTextLine", typeof(CurrentErrorTitleTextLine))]
        [System.Xml.Serialization.XmlArrayItem("CurrentErrorAlarmsTextLine", typeof(CurrentErrorAlarmsTextLine))]
        [System.Xml.Serialization.XmlArrayItem("RecordTitleTextLine", typeof(RecordTitleTextLine))]
        [System.Xml.Serialization.XmlArrayItem("RecordAlarmsTextLine", typeof(RecordAlarmsTextLine))]
        [System.Xml.Serialization.XmlArrayItem("IntervalTextLine", typeof(IntervalTextLine))]
        [System.Xml.Serialization.XmlArrayItem("TitleLine", typeof(TitleLine))]
        [System.Xml.Serialization.XmlArrayItem("TextLine", typeof(TextLine))]
        [System.Xml.Serialization.XmlArrayItem("ParameterTextLine", typeof(ParameterTextLine))]
        public List<OutputLine> Lines { get; set; }
    }

    /// <summary>
    /// Empty base type that lets all line kinds share one list. A bare OutputLine matches no
    /// dispatch branch and renders nothing.
    /// </summary>
    public class OutputLine
    {
    }
    /// <summary>
    /// Text Format Block
    /// </summary>
    public class TextLine : OutputLine
    {
        /// <summary>
        /// 内容
        /// </summary>
        [System.Xml.Serialization.XmlAttribute("Content")]
        public string Content { get; set; }
    }

    public class TitleLine : OutputLine
    {
        /// <summary>
        /// 内容
        /// </summary>
        [System.Xml.Serialization.XmlAttribute("Content")]
        public string Content { get; set; }

    }

    /// <summary>
    /// Parameter Format Block
    /// </summary>
    public class ParameterTextLine : OutputLine
    {
        /// <summary>
        /// ラベル
        /// </summary>
        [System.Xml.Serialization.XmlAttribute("Label")]
        public string Label { get; set; }

        /// <summary>
        /// パラメータ値取り出し用Index
        /// </summary>
        [System.Xml.Serialization.XmlAttribute("ValueIndex")]
        public string ValueIndex { get; set; }

        /// <summary>
        /// 単位表記
        /// </summary>
        [System.Xml.Serialization.XmlAttribute("Unit")]
        public string Unit { get; set; }

        /// <summary>
        /// Optional child element. When it is absent the property stays null and the display
        /// factory always writes the line. When it is present, the line is written only if
        /// ServiceOutput.ExecuteVisibleOperation returns true.
        /// </summary>
        [System.Xml.Serialization.XmlElement("VisibleOperation", typeof(VisibleOperation))]
        public VisibleOperation VisibleOperation { get; set; }
    }

    /// <summary>
    /// 現在エラー Format Block
    /// </summary>
    public class CurrentErrorTitleTextLine : OutputLine
    {
        /// <summary>
        /// Written before the time value with no separator added, so any spacing must be part of
        /// the label.
        /// </summary>
        [System.Xml.Serialization.XmlAttribute("Label")]
        public string Label { get; set; }

        /// <summary>
        /// ValueIndex of the parameter whose output follows the label. Empty or whitespace means
        /// the label is written alone.
        /// </summary>
        [System.Xml.Serialization.XmlAttribute("TimeValueIndex")]
        public string TimeValueIndex { get; set; }
    }

    /// <summary>
    /// Has no settings. The display factory lists every current alarm, or " No Error" when there
    /// are none.
    /// </summary>
    public
    class CurrentErrorAlarmsTextLine : OutputLine
    {

    }

    /// <summary>
    /// Record Format Block
    /// </summary>
    public class RecordTitleTextLine : OutputLine
    {
        /// <summary>
        /// RecordIndex
        /// </summary>
        [System.Xml.Serialization.XmlAttribute("RecordIndex")]
        public int RecordIndex { get; set; }

        /// <summary>
        /// ラベル
        /// </summary>
        [System.Xml.Serialization.XmlAttribute("Label")]
        public string Label { get; set; }

        [System.Xml.Serialization.XmlAttribute("TimeValueIndex")]
        public string TimeValueIndex { get; set; }
    }

    /// <summary>
    /// RecordIndex 0 makes the display factory compute the time since the last error. Any other
    /// index reads that error record's stored interval.
    /// </summary>
    public class IntervalTextLine : OutputLine
    {
        /// <summary>
        /// IntervalHeaderLabel
        /// </summary>
        [System.Xml.Serialization.XmlAttribute("Label")]
        public string Label { get; set; }

        /// <summary>
        /// RecordIndex
        /// </summary>
        [System.Xml.Serialization.XmlAttribute("RecordIndex")]
        public int RecordIndex { get; set; }
    }

    public
    class RecordAlarmsTextLine : OutputLine
    {
        /// <summary>
        /// Used directly as an index into DisplayErrorRecords.Errors, so it must be within that
        /// collection's range.
        /// </summary>
        [System.Xml.Serialization.XmlAttribute("RecordIndex")]
        public int RecordIndex { get; set; }
    }

    /// <summary>
    /// Visible Operation Format
    /// </summary>
    public class VisibleOperation
    {

        /// <summary>
        /// 第一項目の演算値格納用
        /// </summary>
        [System.Xml.Serialization.XmlAttribute("ValueOne")]
        public string ValueOne { get; set; }

        /// <summary>
        /// Controls how ServiceOutput.ParseVariableValue reads ValueOne. Ref looks it up as a
        /// parameter ValueIndex. Unsigned8 and Unsigned16 parse it as a decimal or 0x hex constant.
        /// String uses it as written. Any other type yields null, which makes the whole operation
        /// false.
        /// </summary>
        [System.Xml.Serialization.XmlAttribute("ValueOneType")]
        public ValueType ValueOneType { get; set; }

        /// <summary>
        /// 第二項目の演算値格納用
        /// </summary>
        [System.Xml.Serialization.XmlAttribute("ValueTwo")]
        public string ValueTwo { get; set; }

        [System.Xml.Serialization.XmlAttribute("ValueTwoType")]
        public ValueType ValueTwoType { get; set; }

        /// <summary>
        /// Number_eq and Number_neq parse both sides as doubles. String_eq and String_neq compare
        /// the text. Any other operator leaves the line hidden.
        /// </summary>
        [System.Xml.Serialization.XmlAttribute("OperatorType")]
        public OperatorTypes OperatorType { get; set; }

    }
}
