using System.Collections.Generic;

namespace Welbetor.Dtm.QualeNor
{
    /// <summary>
    /// Compares byte arrays by content, so command byte strings can be set and dictionary keys
    /// (DeviceStatusViewModel keeps each distinct command once).
    /// </summary>
    public class ByteEqualityComparer : IEqualityComparer<byte[]>
    {
        public bool Equals(byte[] x, byte[] y)
        {
            if (x.Length != y.Length) return false;
            for (int i = 0; i < x.Length; i++)
                if (x[i] != y[i]) return false;
            return true;
        }

        /// <summary>
        /// Hash over the length and every byte; null gives 0.
        /// </summary>
        public int GetHashCode(byte[] obj)
        {
            if (obj == null) return 0;
            int offset = obj.Length, result = offset + 1;
            while (--offset >= 0)
            {
                result = unchecked(result * 257);
                result ^= obj[offset];
            }
            return result;
        }
    }
}
