/*
 * Loads embedded resources and deserializes XML streams into typed objects.
 */
using System.IO;
using System.Reflection;
using System.Xml;
using System.Xml.Serialization;

namespace Welbetor.IA.Device.AdvFunc.Datatypes.Utility
{
    public static class SerializeUtility
    {
        public static Stream LoadAssemblyResource(System.Type type, string fullNameSpace, string filePath)
        {
            var assembly = Assembly.GetAssembly(type);

            // Manifest resource names join namespace and file path with a dot: "A.B" and "c.xml"
            // give "A.B.c.xml"; a name that is not found yields a null stream.
            var source = string.Format("{0}.{1}", fullNameSpace, filePath);

            return assembly.GetManifestResourceStream(source);
        }

        public static T DeserializeXmlStream<T>(Stream stream)
          where T : class
        {
            var xmlSerializer = new XmlSerializer(typeof(T));

            // DTDs are prohibited and no resolver is set, so a document containing a DTD makes the
            // reader throw; disposing the reader leaves the stream open.
            var settings = new XmlReaderSettings { DtdProcessing = DtdProcessing.Prohibit, XmlResolver = null };
            using (var reader = XmlReader.Create(stream, settings))
            {
                return (T)(xmlSerializer.Deserialize(reader));
            }
        }
    }
}
