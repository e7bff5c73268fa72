namespace Welbetor.IA.Dyf.Fcw.UI.Common.Utility
{
    using System.IO;
    using System.Runtime.Serialization;

    /// <summary>
    /// The copy helper class.
    /// </summary>
    public static class CopyUtil
    {
        /// <summary>
        /// Deeps the clone.
        /// </summary>
        /// <typeparam name="T">custom type.</typeparam>
        /// <param name="objectToSerialize">object to Serialize.</param>
        /// <returns>copied object.</returns>
        public static T DeepClone<T>(
            T objectToSerialize)
        {
            using (MemoryStream memStream = new MemoryStream())
            {
                // T must be serializable by DataContractSerializer; a runtime subtype not known
                // through KnownType makes WriteObject throw.
                DataContractSerializer ser = new DataContractSerializer(typeof(T));
                ser.WriteObject(memStream, objectToSerialize);
                // The stream is rewound after writing, otherwise ReadObject would start reading at
                // the end of the stream.
                memStream.Seek(0, SeekOrigin.Begin);
                return (T)ser.ReadObject(memStream);
            }
        }
    }
}
