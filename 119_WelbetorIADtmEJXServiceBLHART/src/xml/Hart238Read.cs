/*
 * Maps a Hart238Read element to a command that reads Length bytes at Address. The address is kept
 * as text so it can be written either as hex with a 0x prefix or as decimal.
 */
using System.Xml.Serialization;
using Welbetor.IA.Dtm.EJX.Service.BL.HART.Command;
using System.Xml;
using System;

namespace Welbetor.IA.Dtm.EJX.Service.BL.HART.xml
{
    public class Hart238Read : Command
    {
        [XmlAttribute("Address")]
        public string Address { get; set; }

        [XmlAttribute("Length")]
        public byte Length { get; set; }

        public override Welbetor.IA.Dtm.AdvFunc.Comm.ReadCommand CreateCommand()
        {
            uint IAddress;
            // The prefix check is case-insensitive. "0x1A" gives 26 and "26" gives 26, while text
            // that fails to parse leaves IAddress at 0, because TryParse sets its out value to 0
            // on failure.
            if (Address.ToUpper().StartsWith("0X"))
            {
                uint.TryParse(Address.ToUpper().Replace("0X", ""),
                    System.Globalization.NumberStyles.HexNumber,
                    null,
                     out IAddress);
            }
            else { 
                uint.TryParse(Address.ToUpper().Replace("0X",""), out IAddress);
            }
            return new Hart238ReadCommand(ExecuteCommand, IAddress, Length);
        }

    }
}
