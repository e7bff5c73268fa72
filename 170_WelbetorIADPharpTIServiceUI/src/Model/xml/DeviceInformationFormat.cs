/*
 * XML mapping for the device-information layout. Infos holds ParameterTextLine children inside an
 * Infos wrapper element. HeaderInfo and WriteProtectInfo are single ParameterTextLine elements,
 * and IconPath is read from an attribute.
 */
using System.Xml;
using System.Xml.Serialization;
using System.Collections.Generic;




namespace Welbetor.IA.DPharpTI.Service.UI.Model.xml
{
    [XmlRoot("DeviceInformationFormat")]
    public class DeviceInformationFormat
    {
        [XmlAttribute("IconPath")]
        public string IconPath { get; set; }

        [XmlArray("Infos")]
        [XmlArrayItem("ParameterTextLine", typeof(ParameterTextLine))]
        public List<ParameterTextLine> Infos { get; set; }

        [XmlElement("HeaderInfo", typeof(ParameterTextLine))]
        public ParameterTextLine HeaderInfo { get; set; }

        [XmlElement("WriteProtectInfo", typeof(ParameterTextLine))]
        public ParameterTextLine WriteProtectInfo { get; set; }
    }
}
