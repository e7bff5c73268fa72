using System;
using System.Xml.Serialization;

namespace Welbetor.IA.Rcct.Common
{
    /// <summary>
    /// Maps one device type ID to a revision name; both values are read from XML attributes.
    /// </summary>
    public class DeviceRevision
    {
        /// <summary>
        /// Gets or sets the Device Type ID.
        /// </summary>
        /// <value>
        /// The Device ID.
        /// </value>
        [XmlAttribute]
        public string DeviceTypeID { get; set; }

        /// <summary>
        /// Gets or sets the Tag Name.
        /// </summary>
        /// <value>
        /// The Tag Name.
        /// </value>
        [XmlAttribute]
        public string Name { get; set; }

    }
}
