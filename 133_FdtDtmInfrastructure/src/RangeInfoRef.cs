/*
 * Serializes as a RangeInfoRef element whose text is Id.
 */
using System.Xml.Serialization;

namespace Fdt.Dtm.Infrastructure
{
    [XmlRoot("RangeInfoRef")]
    public class RangeInfoRef
    {
        [XmlText]
        public string Id { get; set; }
    }
}
