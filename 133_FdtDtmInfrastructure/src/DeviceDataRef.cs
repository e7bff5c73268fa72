using System.Xml.Serialization;

namespace Fdt.Dtm.Infrastructure
{
    /// <summary>
    /// DeviceDataRef (IEC 511 specific)
    /// </summary>
    [XmlRoot("DeviceDataRef")]
    public class DeviceDataRef
    {
        /// <summary>
        /// Id
        /// </summary>
        [XmlText]
        public string Id { get; set; }
    }
}
