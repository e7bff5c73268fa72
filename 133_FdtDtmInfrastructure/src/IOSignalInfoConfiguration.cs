/*
 * Root XML element listing the IOSignalInfoSetting entries; builders search this list to resolve
 * references between signals by Id.
 */
using System;
using System.Collections.Generic;
using System.Xml.Serialization;

namespace Fdt.Dtm.Infrastructure
{
    /// <summary>
    /// IOSignalInfoConfiguration (IEC 511 specific)
    /// </summary>
    [Serializable()]
    [XmlRoot("IOSignalInfoConfiguration")]
    public class IOSignalInfoConfiguration
    {
        [XmlArray("IOSignalInfoSettings")]
        public List<IOSignalInfoSetting> IOSignalInfoSettings { get; set; }
    }
}
