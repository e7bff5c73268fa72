/*
 * Deep-copies an object by serializing it with BinaryFormatter into a memory stream and
 * deserializing it back, which yields a new object graph. T's graph must be serializable by
 * BinaryFormatter.
 */
using System.IO;
using System.Runtime.Serialization.Formatters.Binary;

namespace DeviceDtm.Dtm
{
    public static class DeepCopyHelper
    {
        public static T DeepCopy<T>(T target)
        {
            T result;
            BinaryFormatter b = new BinaryFormatter();

            MemoryStream mem = new MemoryStream();

            try
            {
                b.Serialize(mem, target);
                // Rewinds the stream so Deserialize starts from the first byte that Serialize
                // wrote.
                mem.Position = 0;
                result = (T)b.Deserialize(mem);
            }
            finally
            {
                mem.Close();   
            }

            return result;
        }
    }
}
