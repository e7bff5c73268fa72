/*
 * Maps an XML element that gives a provider's name attribute and an AssemblyInfo child naming the
 * assembly and class to load.
 */
using System.Xml.Serialization;

namespace Welbetor.IA.Dtm.AdvanceFunction.Configuration
{
    public class FunctionProvider
    {
        [XmlAttribute(AttributeName = "name")]
        public string Name { get; set; }

        [XmlElement(ElementName = "AssemblyInfo")]
        public AssemblyInfo AssemblyInfo { get; set; }
    }
}
