/*
 * Maps one alarm entry from XML attributes and exposes its code as a number for bit tests:
 * RecordCodeUlong reads a code with a "0x" prefix as hex and any other code as decimal.
 */
using System;
using System.Xml;
using System.Xml.Serialization;
using Welbetor.IA.DPharpTI.Service.UI.Model.xml;

namespace Welbetor.IA.DPharpTI.Service.UI.Model
{
    public class AlarmMessage
    {
        [XmlAttribute("AlarmNo")]
        public string AlarmNo { get; set; }
        [XmlAttribute("RecordCode")]
        public string RecordCode { get; set; }
        [XmlAttribute("RecordState")]
        public string RecordState { get; set; }
        [XmlAttribute("RecordValue")]
        public string RecordValue { get; set; }
        public ulong RecordCodeUlong
        {
            get
            {
                ulong temp;
                // Upper-casing first makes the prefix check case-insensitive. A failed parse
                // leaves temp at 0, so that code matches no bits. Example: "0x10" gives 16 and
                // "10" gives 10.
                if (this.RecordCode.ToUpper().StartsWith("0X"))
                {
                    UInt64.TryParse(this.RecordCode.ToUpper().Replace("0X", ""), System.Globalization.NumberStyles.HexNumber, null, out temp);
                }
                else
                {

                    UInt64.TryParse(this.RecordCode.ToUpper().Replace("0X", ""), out temp);
                }
                return temp;
            }
        }
    }
}
