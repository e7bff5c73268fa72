/*
 * HART part of a signal setting: the DeviceVariableAssignment text must name a
 * HartIOSignalInfo.VariableAssignment member, and DeviceVariableCode is passed through unchanged.
 */
using System;
using System.Xml.Serialization;

namespace Fdt.Dtm.Infrastructure
{
    [Serializable()]
    [XmlRoot("IOSignalProtocolSpecificInfo")]
    public class IOSignalProtocolSpecificInfo
    {
        /// <summary>
        /// DeviceVariableAssignment
        /// </summary>
        [XmlElement("DeviceVariableAssignment")]
        public string DeviceVariableAssignment { get; set; }
        /// <summary>
        /// DeviceVariableCode
        /// </summary>
        [XmlElement("DeviceVariableCode")]
        public int DeviceVariableCode { get; set; }
    }
}
