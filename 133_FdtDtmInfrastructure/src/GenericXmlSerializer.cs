/*
 * Static helpers for one type T: Serialize writes an object to an XML string through
 * XmlSerializer, the two Deserialize overloads read one back from a file path or a byte array, and
 * DeepClone copies an object by round-tripping it in memory through BinaryFormatter. No state is
 * kept between calls, and each call builds its own serializer.
 */
using System;
using System.IO;
using System.Runtime.Serialization;
using System.Runtime.Serialization.Formatters.Binary;
using System.Text;
using System.Xml.Serialization;

namespace Fdt.Dtm.Infrastructure
{
    public class GenericXmlSerializer<T>
    {
        /// <summary>
        /// serialize xml to string
        /// </summary>
        /// <param name="obj">target obj</param>
        /// <returns>plain text string</returns>
        public static string Serialize(T obj)
        {
            if (obj == null)
            {
                throw new ArgumentNullException("obj");
            }

            byte[] byteXml;

            var pstm = new MemoryStream();
            using (var sw = new StreamWriter(pstm, Encoding.UTF8))
            {
                var serializer = new XmlSerializer(typeof(T));
                var ns = new XmlSerializerNamespaces();
                // Registering the empty prefix with an empty namespace keeps the default xsi and
                // xsd namespace declarations off the root element.
                ns.Add("", "");
                serializer.Serialize(sw, obj, ns);
                // The bytes are taken after Serialize has written the XML through the writer; they
                // start with the UTF-8 preamble that this StreamWriter emits, which GetString
                // keeps as a leading U+FEFF character.
                byteXml = pstm.ToArray();
            }

            return Encoding.UTF8.GetString(byteXml);
        }

        /// <summary>
        /// deserialize plain text to object
        /// </summary>
        /// <param name="xmlFilename">File name that contain plain text</param>
        /// <returns>Object</returns>
        public static T Deserialize(string xmlFilename)
        {
            if (string.IsNullOrEmpty(xmlFilename))
            {
                throw new ArgumentNullException("xmlFilename");
            }

            // Null or empty names throw ArgumentNullException; StreamReader picks the encoding
            // from any byte order mark, and the using block closes the file.
            using (TextReader sr = new StreamReader(xmlFilename))
            {
                var serializer = new XmlSerializer(typeof(T));
                return (T)serializer.Deserialize(sr);
            }
        }

        public static T Deserialize(byte[] byteArr)
        {
            if (byteArr == null)
            {
                throw new ArgumentNullException("byteArr");
            }

            using (var stream = new MemoryStream(byteArr))
            {
                stream.Seek(0, SeekOrigin.Begin);
                var serializer = new XmlSerializer(typeof(T));
                var ns = new XmlSerializerNamespaces();
                ns.Add("", "");
                object obj = serializer.Deserialize(stream);

                return (T)obj;

            }
        }

        /// <summary>
        /// deep copy
        /// </summary>
        /// <param name="obj">target obj</param>
        /// <returns>cloned object</returns>
        public static T DeepClone(T obj)
        {
            if (obj == null)
            {
                throw new ArgumentNullException("obj");
            }

            // BinaryFormatter needs T and every object it reaches to be marked serializable;
            // otherwise Serialize throws SerializationException.
            IFormatter formatter = new BinaryFormatter();
            using (Stream stream = new MemoryStream())
            {
                formatter.Serialize(stream, obj);
                // Rewinding is needed because Serialize leaves the position at the end of the
                // written data.
                stream.Seek(0, SeekOrigin.Begin);
                return (T)formatter.Deserialize(stream);
            }
        }
    }
}
