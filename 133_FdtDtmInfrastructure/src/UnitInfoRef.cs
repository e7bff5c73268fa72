/*
 * Serializes as a UnitInfoRef element whose text is Id.
 */
using System.Xml.Serialization;

namespace Fdt.Dtm.Infrastructure
{
    [XmlRoot("UnitInfoRef")]
    public class UnitInfoRef
    {
        [XmlText]
        public string Id { get; set; }
    }
}
