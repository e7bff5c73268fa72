/*
 * Serializes as a SubstituteValueRef element whose text is Id.
 */
using System.Xml.Serialization;

namespace Fdt.Dtm.Infrastructure
{
    [XmlRoot("SubstituteValueRef")]
    public class SubstituteValueRef
    {
        [XmlText]
        public string Id { get; set; }
    }
}
