using System.Xml.Serialization;

namespace Welbetor.IA.Dtm.AdvanceFunction.Configuration
{
    public class FunctionAssemblyInfo : AssemblyInfo
    {
        [XmlAttribute(AttributeName = "knownTypesProviderClassName")]
        public string KnownTypesProvider { get; set; }
    }
}
