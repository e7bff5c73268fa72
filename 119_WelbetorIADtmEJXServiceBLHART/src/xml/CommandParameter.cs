/*
 * Root of the embedded XML document. Each child of Commands is mapped by its element name,
 * Hart231Read, Hart238Read, JustRead or SymbolRead, to the matching Command subclass.
 */
using System.Collections.Generic;
using System.Xml.Serialization;

namespace Welbetor.IA.Dtm.EJX.Service.BL.HART.xml
{
    [XmlRoot("CommandParameter")]
    public class CommandParameter
    {
        [XmlArray("Commands")]
        [XmlArrayItem("Hart231Read", typeof(Hart231Read))]
        [XmlArrayItem("Hart238Read", typeof(Hart238Read))]
        [XmlArrayItem("JustRead", typeof(JustRead))]
        [XmlArrayItem("SymbolRead", typeof(SymbolRead))]
        public List<Command> Commands { get; set; }
    }
}
