/*
 * Reads the advance-function configuration by deserializing an XML file into an array of
 * AdvanceFunction entries, held under an AdvanceFunctions element with one AdvanceFunction child
 * per entry.
 */
using System.IO;
using System.Xml.Serialization;

namespace Welbetor.IA.Dtm.AdvanceFunction.Configuration
{
    public class AdvanceFunctionConfiguration
    {
        [XmlArray("AdvanceFunctions")]
        [XmlArrayItem("AdvanceFunction")]
        public AdvanceFunction[] AdvanceFunctions { get; set; }

        public static AdvanceFunctionConfiguration GetAdvanceConfiguration(string path)
        {
            // A missing file yields null instead of an exception, and Init treats null as an empty
            // configuration.
            if (!File.Exists(path))
            {
                return null;
            }
            AdvanceFunctionConfiguration functionConfig = null;
            XmlSerializer xmlSerializer = new XmlSerializer(typeof(AdvanceFunctionConfiguration));
            using (TextReader reader = new StreamReader(path))
            {
                // Malformed XML makes Deserialize throw InvalidOperationException, which is not
                // caught here.
                functionConfig = (AdvanceFunctionConfiguration) xmlSerializer.Deserialize(reader);
            }
            return functionConfig;
        }
    }
}
