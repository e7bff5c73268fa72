/*
 * Serializes as an AlarmInfoRef element whose text is Id.
 */
using System.Xml.Serialization;

namespace Fdt.Dtm.Infrastructure
{
    [XmlRoot("AlarmInfoRef")]
    public class AlarmInfoRef
    {
        [XmlText]
        public string Id { get; set; }
    }
}
