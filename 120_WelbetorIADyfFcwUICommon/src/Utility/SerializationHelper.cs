namespace Welbetor.IA.Dyf.Fcw.UI.Common.Utility
{
    using System;
    using System.IO;
    using System.Runtime.Serialization;
    using System.Text;
    using Welbetor.IA.Dyf.Fcw.Common.Utility;

    /// <summary>
    /// The helper to deserialize data contract objects from xml.
    /// </summary>
    public class SerializationHelper
    {
        /// <summary>
        /// Deserialize xml string to object.
        /// </summary>
        /// <typeparam name="T">The object type.</typeparam>
        /// <param name="resource">The resource.</param>
        /// <param name="resourceKey">The resource key.</param>
        /// <param name="isInvariantCulture">If isInvariantCulture is false use CultureInfo.CurrentCulture, else use CultureInfo.InvariantCulture.</param>
        /// <returns>The type object.</returns>
        public static T DeserializeDataContractFromResourceFile<T>(
            Type resource,
            string resourceKey,
            bool isInvariantCulture = false)
        {
            // A null resource makes GetType throw; a value that is not a string returns
            // default(T).
            object value = ResourceUtil.GetResource(resource, resourceKey, isInvariantCulture);
            if (value.GetType() == typeof(string))
            {
                return SerializationHelper.DeserializeDataContract<T>((string)value);
            }

            return default(T);
        }

        /// <summary>
        /// Deserializes an xml file into an object.
        /// </summary>
        /// <typeparam name="T">The object type.</typeparam>
        /// <param name="xmlFile">The xml file name.</param>
        /// <returns>The specifed type object.</returns>
        public static T DeserializeDataContractFromFile<T>(
            string xmlFile)
        {
            // A missing file gives default(T) rather than an exception, so callers must check for
            // null.
            if (File.Exists(xmlFile))
            {
                string xml = File.ReadAllText(xmlFile);
                return SerializationHelper.DeserializeDataContract<T>(xml);
            }

            return default(T);
        }

        /// <summary>
        /// Deserializes an xml string into an object.
        /// </summary>
        /// <typeparam name="T">The object type.</typeparam>
        /// <param name="xml">The xml string.</param>
        /// <returns>The specifed type object.</returns>
        public static T DeserializeDataContract<T>(string xml)
        {
            // An empty string is reported as an ArgumentNullException, the same as null.
            if (string.IsNullOrEmpty(xml))
            {
                throw new ArgumentNullException("xml");
            }

            T t = default(T);

            // The string is encoded as UTF-8 bytes; an XML declaration that names a different
            // encoding may then make the read fail.
            using (MemoryStream stream = new MemoryStream(Encoding.UTF8.GetBytes(xml)))
            {
                DataContractSerializer serializer = new DataContractSerializer(typeof(T));
                try
                {
                    // A SerializationException is swallowed, so malformed input yields default(T),
                    // while other exceptions, such as XmlException, still reach the caller.
                    t = (T)serializer.ReadObject(stream);
                }
                catch (SerializationException)
                {
                }
            }

            return t;
        }
    }
}
