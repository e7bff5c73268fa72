/*
 * Maps a Hart231Read element to a command that sends its RecordIndex attribute, a byte from 0 to
 * 255, with ExecuteCommand as the symbol id.
 */
using System.Xml.Serialization;
using Welbetor.IA.Dtm.AdvFunc.Comm;
using Welbetor.IA.Dtm.EJX.Service.BL.HART.Command;

namespace Welbetor.IA.Dtm.EJX.Service.BL.HART.xml
{
    public class Hart231Read : Command
    {
        [XmlAttribute("RecordIndex")]
        public byte RecordIndex { get; set; }

        public override ReadCommand CreateCommand()
        {
            return new Hart231ReadCommand(ExecuteCommand, RecordIndex);
        }

    }
}
