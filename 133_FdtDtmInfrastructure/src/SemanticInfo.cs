using System;
using System.Xml.Serialization;

namespace Fdt.Dtm.Infrastructure
{
    /// <summary>
    /// SemanticInfo (IEC 511 specific)
    /// </summary>
    [XmlRoot("SemanticInfo")]
    [Serializable()]
    public class SemanticInfo
    {
        /// <summary>
        /// ApplicationDomain
        /// </summary>
        [XmlElement("ApplicationDomain")]
        public string ApplicationDomain { get; set; }
        /// <summary>
        /// ParameterReadAddress
        /// </summary>
        [XmlElement("ParameterReadAddress")]
        public string ParameterReadAddress { get; set; }
        /// <summary>
        /// ParameterWriteAddress
        /// </summary>
        [XmlElement("ParameterWriteAddress")]
        public string ParameterWriteAddress { get; set; }
        /// <summary>
        /// SemanticId
        /// </summary>
        [XmlElement("SemanticId")]
        public string SemanticId { get; set; }
    }
}
