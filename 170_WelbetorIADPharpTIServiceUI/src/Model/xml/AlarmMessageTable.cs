/*
 * XML mapping for per-byte alarm tables. Messages elements sit directly under the root, and each
 * one groups the RecordMessage entries that are tested against the error-record byte at ByteIndex.
 */
using System.Xml;
using System.Xml.Serialization;
using System.Collections.Generic;


using Welbetor.IA.DPharpTI.Service.UI.Model;

namespace Welbetor.IA.DPharpTI.Service.UI.Model.xml
{
    [XmlRoot("AlarmMessageTable")]
    public class AlarmMessageTable
    {
        [XmlElement("Messages", typeof(Messages))]
        public List<Messages> Messages { get; set; }
    }

    public class Messages
    {
        [XmlAttribute("ByteIndex")]
        public int ByteIndex { get; set; }

        [XmlElement("RecordMessage", typeof(AlarmMessage))]
        public List<AlarmMessage> RecordMessage { get; set; }

    }
}
