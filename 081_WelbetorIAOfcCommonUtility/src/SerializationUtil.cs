using System;
using System.IO;
using System.Runtime.Serialization;
using System.Text;

namespace Welbetor.IA.Ofc.Common.Utility
{
    /// <summary>
    /// Utility for serialization.
    /// </summary>
    public static class SerializationUtil
    {
        /// <summary>
        /// Deserialize the DataContract-serialized file.
        /// </summary>
        /// <typeparam name="T">type of object that deserialized (DataContract-serialized).</typeparam>
        /// <param name="stream">The stream to be deserialized as the specified type.</param>
        /// <returns>The deserialized object.</returns>
        public static T DeserializeDataContractFromFile<T>(Stream stream)
        {
            // Null is rejected before a reader is created; an empty stream passes this check and
            // then fails in DeserializeDataContract.
            if (stream == null)
            {
                throw new ArgumentNullException("stream");
            }

            StreamReader reader = null;
            try
            {
                // StreamReader detects a byte order mark and otherwise reads UTF-8, which matches
                // the re-encoding done in DeserializeDataContract.
                reader = new StreamReader(stream);
                string toXmlObject = reader.ReadToEnd();
                return DeserializeDataContract<T>(toXmlObject);
            }
            finally
            {
#pragma warning disable 16003
                if (reader != null)
                {
                    // Closing the reader also closes the caller's stream, so the stream cannot be
                    // reused after this call.
                    reader.Close();
                }
#pragma warning restore 16003
            }
        }

        /// <summary>
        /// Deserialize the DataContract-serialized string
        /// </summary>
        /// <typeparam name="T">type of object that deserialized (DataContract-serialized).</typeparam>
        /// <param name="xml">The string to be deserialized as the specified type.</param>
        /// <returns>The deserialized object.</returns>
        public static T DeserializeDataContract<T>(string xml)
        {
            // An empty string also throws ArgumentNullException, not ArgumentException.
            if (string.IsNullOrEmpty(xml))
            {
                throw new ArgumentNullException("xml");
            }

            MemoryStream stream = null;
            try
            {
                // Convert string to stream
                stream = new MemoryStream(Encoding.UTF8.GetBytes(xml));

                // The type must be a data contract or serializable type, and the root element name
                // and namespace in the XML must match it, or ReadObject throws
                // SerializationException.
                DataContractSerializer ser = new DataContractSerializer(typeof(T));
                return (T)ser.ReadObject(stream);
            }
            finally
            {
#pragma warning disable 16003
                if (stream != null)
                {
                    stream.Close();
                }
#pragma warning restore 16003
            }
        }
    }
}
