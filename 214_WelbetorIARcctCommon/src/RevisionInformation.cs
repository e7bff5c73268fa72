using System.Xml.Serialization;

namespace Welbetor.IA.Rcct.Common
{
    /// <summary>
    /// Defines revision information.
    /// </summary>
    public class RevisionInformation
    {
        /// <summary>
        /// Gets or sets the name of the function which is considered for Api factory configuration.
        /// </summary>
        /// <value>
        /// The name of the function.
        /// </value>
        [XmlAttribute]
        public string FunctionName { get; set; }

        /// <summary>
        /// Gets or sets the revision name.
        /// </summary>
        /// <value>
        /// The revision name of service.
        /// </value>
        [XmlAttribute]
        public string Name { get; set; }

        /// <summary>
        /// Gets or sets a value indicating whether this instance is default revision.
        /// </summary>
        /// <value>
        /// <c>true</c> if this instance is default revision; otherwise, <c>false</c>.
        /// </value>
        [XmlAttribute]
        public bool isDefault { get; set; }

        /// <summary>
        /// Gets or sets the name of the folder where BL assemblies are placed.
        /// </summary>
        /// <value>
        /// The name of the service folder.
        /// </value>
        [XmlAttribute]
        public string FolderName { get; set; }

        /// <summary>
        /// Gets or sets the BL assembly file name.
        /// </summary>
        /// <value>
        /// The name of the assembly containing BL logic.
        /// </value>
        [XmlAttribute]
        public string AssemblyName { get; set; }

        /// <summary>
        /// Gets or sets the complete class name which needs to be considered for BL assmbly.
        /// </summary>
        /// <value>
        /// The complete name of the service class.
        /// </value>
        [XmlAttribute]
        public string ClassName { get; set; }

        /// <summary>
        /// Gets or sets the Min data.
        /// </summary>
        /// <value>
        /// The Min data.
        /// </value>
        [XmlAttribute]
        public int MinData { get; set; }
    }
}
