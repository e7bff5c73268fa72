using System;
using System.Linq;
using System.Text;
using System.IO;
using System.Runtime.Serialization;
using System.Runtime.Serialization.Json;
using System.Windows;
using Welbetor.IA.Fcw.Common.Utility;

namespace Welbetor.IA.Fcw.UI.Common.Utility
{
    /// <summary>
    /// Extension methods for Serialization/Deserialization
    /// </summary>
    public static class SerializationHelper
    {
        /// <summary>
        /// Deserializes the data contract and return the desired type.
        /// </summary>
        /// <typeparam name="T">T is the type of class</typeparam>
        /// <param name="resource">Resource assembly of resource file</param>
        /// <param name="resourceKey">key of resource file</param>
        /// <param name="isInvariantCulture">parameter to switch current culture info language</param>
        /// <returns>return the desired T typed object</returns>
        public static T DeserializeDataContractFromResourceFile<T>(Type resource, string resourceKey, bool isInvariantCulture = false)
        {
            // Returns default(T) both for missing arguments and for resources that are not
            // strings.
            if (resource == null || string.IsNullOrEmpty(resourceKey))
            {
                return default(T);
            }

            // Get xml string data from resource file
            object data = ResourceUtil.GetResource(resource, resourceKey, isInvariantCulture);
            // Throws NullReferenceException if ResourceUtil returns null for a missing key.
            var dataType = data.GetType();
            if (dataType == typeof(string))
            {
                return DeserializeDataContract<T>((string)data);
            }

            return default(T);
        }

        /// <summary>
        /// Deserializes the data contract and return the desired type.
        /// </summary>
        /// <typeparam name="T">T is the type of class</typeparam>
        /// <param name="xmlFile">target xml file path</param>
        /// <returns>return the type desired instance</returns>
        public static T DeserializeDataContractFromFile<T>(string xmlFile)
        {
            if (File.Exists(xmlFile))
            {
                string xml = File.ReadAllText(xmlFile);
                return DeserializeDataContract<T>(xml);
            }

            return default(T);
        }

        /// <summary>
        /// Deserializes the data contract and return the desired type.
        /// </summary>
        /// <typeparam name="T">T is the type of the desired</typeparam>
        /// <param name="xml">Serialized (XML) representation of target</param>
        /// <returns>Result of deserialization.</returns>
        /// <exception cref="ArgumentNullException">if xml is null</exception> 
        public static T DeserializeDataContract<T>(string xml)
        {
            // An empty string also throws ArgumentNullException, not just null.
            if (string.IsNullOrEmpty(xml))
            {
                throw new ArgumentNullException("xml");
            }
            
            T result = default(T);
            // The XML is encoded as UTF-8 bytes before reading.
            using (MemoryStream memoryStream = new MemoryStream(Encoding.UTF8.GetBytes(xml)))
            {
                DataContractSerializer serializer = new DataContractSerializer(typeof(T));
                try
                {
                    // Only SerializationException is caught; it shows a message box, which needs a
                    // UI thread, and default(T) is returned. Other exceptions propagate.
                    result = (T)serializer.ReadObject(memoryStream);
                }
                catch (SerializationException se)
                {
                    MessageBox.Show(se.Message);
                }
            }

            return result;
        }
    }
}
