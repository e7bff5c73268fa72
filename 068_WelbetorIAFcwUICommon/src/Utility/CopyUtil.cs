using System.Runtime.Serialization;
using System.Runtime.Serialization.Json;
using System.IO;

namespace Welbetor.IA.Fcw.UI.Common.Utility
{
    /// <summary>
    /// The copy utility.
    /// </summary>
    public static class CopyUtil
    {
        /// <summary>
        /// Deep copies the specified object.
        /// </summary>
        /// <typeparam name="T">The type of object being copied.</typeparam>
        /// <param name="objectToSerialize">The object to copy.</param>
        /// <returns>return a copied object</returns>
        public static T DeepClone<T>(T objectToSerialize)
        {
            // Null input gives default(T) without serializing.
            if (objectToSerialize == null)
            {
                return default(T);
            }

            using (var dataStream = new MemoryStream())
            {
                // Only the members a data contract exposes are copied. The serializer is built for
                // typeof(T), so a derived runtime type needs KnownType or the write throws.
                var dataContractSerializer = new DataContractSerializer(typeof(T));
                dataContractSerializer.WriteObject(dataStream, objectToSerialize);
                // The stream must be rewound, or ReadObject would start at the end of the written
                // data.
                dataStream.Seek(0, SeekOrigin.Begin);
                return (T)dataContractSerializer.ReadObject(dataStream);
            }
        }
    }
}
