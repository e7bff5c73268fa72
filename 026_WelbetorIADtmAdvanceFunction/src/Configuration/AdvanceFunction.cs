/*
 * Maps one AdvanceFunction XML element. Its attributes give the function's id, label, description
 * and visibility flags. Two child elements name the assembly and class to load for the function
 * and for its known-types provider.
 */
using System.Xml.Serialization;

namespace Welbetor.IA.Dtm.AdvanceFunction.Configuration
{
    public class AdvanceFunction
    {
        [XmlAttribute(AttributeName = "name")]
        public string Name { get; set; }

        [XmlAttribute(AttributeName = "label")]
        public string Label { get; set; }

        /// <summary>
        /// This value is the dictionary key in DefaultAdvanceFunctionProvider, so two entries with
        /// the same functionId make Init throw.
        /// </summary>
        [XmlAttribute(AttributeName = "functionId")]
        public int FunctionId { get; set; }

        [XmlAttribute(AttributeName = "description")]
        public string Description { get; set; }

        [XmlAttribute(AttributeName = "isHidden")]
        public bool IsHidden { get; set; }

        [XmlAttribute(AttributeName = "isOnline")]
        public bool IsOnline { get; set; }

        [XmlAttribute(AttributeName = "isEnabled")]
        public bool IsEnabled { get; set; }

        [XmlElement(ElementName = "FunctionAssemblyInfo")]
        public AssemblyInfo AssemblyInfo { get; set; }

        [XmlElement(ElementName = "KnownTypesProviderAssemblyInfo")]
        public AssemblyInfo KnownTypeAssemblyInfo { get; set; }
    }
}
