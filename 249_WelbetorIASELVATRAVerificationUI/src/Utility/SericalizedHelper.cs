namespace Welbetor.IA.SELVATRA.Verification.UI.Utility
{
    #region << Using >>

    using System.IO;
    using System.Runtime.Serialization.Formatters.Binary;

    #endregion << Using >>

    /// <summary>
    /// This is a helper class to sericalized and deserialize data.
    /// </summary>
    public static class SericalizedHelper
    {
        /// <summary>
        /// Sericalizeds the specified results.
        /// </summary>
        /// <param name="results">The results.</param>
        /// <returns>Sericalized data</returns>
        public static byte[] Sericalized(object results)
        {
            // results and every object it references must be marked serializable, or Serialize
            // throws SerializationException.
            MemoryStream stream = new MemoryStream();
            BinaryFormatter formatter = new BinaryFormatter();
            formatter.Serialize(stream, results);

            return stream.ToArray();
        }

        /// <summary>
        /// Desericalizeds the specified bytes.
        /// </summary>
        /// <param name="bytes">The bytes.</param>
        /// <returns>object</returns>
        public static object Desericalized(byte[] bytes)
        {
            // bytes must come from Sericalized, and the types they name must be loadable here. A
            // null array makes the MemoryStream constructor throw.
            MemoryStream stream = new MemoryStream(bytes);
            BinaryFormatter formatter = new BinaryFormatter();

            return formatter.Deserialize(stream);
        }
    }
}
