/*
 * XML shape of one I/O signal's settings, as read by the builders. Plain fields are child
 * elements, IsSupported is an attribute, and references to other signals are small wrapper types
 * whose text is the target Id. Strings are kept unparsed, so IECDatatype and SignalType are only
 * checked when a builder turns them into enums. Boolean elements that are left out deserialize as
 * false.
 */
using System.Collections.Generic;
using System.Xml.Serialization;

namespace Fdt.Dtm.Infrastructure
{
    /// <summary>
    /// IOSignalInfoSetting (IEC 511 specific)
    /// </summary>
    [XmlRoot("IOSignalInfoSetting")]
    [System.Serializable()]
    public class IOSignalInfoSetting
    {
        /// <summary>
        /// Serialized as an XML attribute, as in &lt;IOSignalInfoSetting IsSupported="true"&gt;,
        /// while the other members are child elements.
        /// </summary>
        [XmlAttribute("IsSupported")]
        public bool IsSupported { get; set; }

        /// <summary>
        /// Id
        /// </summary>
        [XmlElement("Id")]
        public string Id { get; set; }
        /// <summary>
        /// Name
        /// </summary>
        [XmlElement("Name")]
        public string Name { get; set; }
        /// <summary>
        /// Descriptor
        /// </summary>
        [XmlElement("Descriptor")]
        public string Descriptor { get; set; }
        /// <summary>
        /// IECDatatype
        /// </summary>
        [XmlElement("IECDatatype")]
        public string IECDatatype { get; set; }
        /// <summary>
        /// IsSafety
        /// </summary>
        [XmlElement("IsSafety")]
        public bool IsSafety { get; set; }
        /// <summary>
        /// Label
        /// </summary>
        [XmlElement("Label")]
        public string Label { get; set; }

        /// <summary>
        /// RoutedIOSignalId
        /// </summary>
        [XmlElement("RoutedIOSignalId")]
        public string RoutedIOSignalId { get; set; }
        /// <summary>
        /// SignalType
        /// </summary>
        [XmlElement("SignalType")]
        public string SignalType { get; set; }
        /// <summary>
        /// SemanticInfo
        /// </summary>
        [XmlArray("SemanticInfos")]
        public List<SemanticInfo> SemanticInfos { get; set; }
        /// <summary>
        /// UnitInfoRef
        /// </summary>
        [XmlElement("UnitInfoRef")]
        public UnitInfoRef UnitInfoRef { get; set; }
        /// <summary>
        /// AlarmInfoRefs
        /// </summary>
        [XmlArray("AlarmInfoRefs")]
        public List<AlarmInfoRef> AlarmInfoRefs { get; set; }
        /// <summary>
        /// RangeInfoRefs
        /// </summary>
        [XmlArray("RangeInfoRefs")]
        public List<RangeInfoRef> RangeInfoRefs { get; set; }
        /// <summary>
        /// SubstituteValueRef
        /// </summary>
        [XmlElement("SubstituteValueRef")]
        public SubstituteValueRef SubstituteValueRef { get; set; }
        /// <summary>
        /// DeviceDataRef
        /// </summary>
        [XmlElement("DeviceDataRef")]
        public DeviceDataRef DeviceDataRef { get; set; }

        /// <summary>
        /// Carries the HART variable assignment; when this element is absent,
        /// HartIOSignalInfoBuilder leaves the protocol-specific info unset.
        /// </summary>
        [XmlElement("IOSignalProtocolSpecificInfo")]
        public IOSignalProtocolSpecificInfo IOSignalProtocolSpecificInfo { get; set; }
    }
}
