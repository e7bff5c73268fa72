using System.Xml.Serialization;

namespace Welbetor.IA.Dtm.AdvanceFunction.Configuration
{
    public class AssemblyInfo
    {
        [XmlAttribute(AttributeName = "assembly")]
        public string AssemblyName { get; set; }

        [XmlAttribute(AttributeName = "className")]
        public string ClassName { get; set; }
    }
}
