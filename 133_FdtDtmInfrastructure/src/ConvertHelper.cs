using System;
using System.Collections.Generic;

namespace Fdt.Dtm.Infrastructure
{
    public class ConvertHelper
    {
        /// <summary>
        /// Takes the low byteSize bytes of the decimal text parsed as a uint, in machine order. For
        /// example "258" with size 2 gives 0x02, 0x01 on little-endian. Negative or non-numeric
        /// text throws in Convert, and a size above 4 throws in Array.Copy.
        /// </summary>
        public static byte[] ConvertEnumToBytes(String str, int byteSize)
        {
            uint uValue = Convert.ToUInt32(str);
            byte[] bytes = BitConverter.GetBytes(uValue);
            byte[] res = new byte[byteSize];
            Array.Copy(bytes, res, byteSize);

            // Reversing a one-element array leaves it unchanged. Results of two or more bytes keep
            // the machine's byte order.
            if (byteSize < 2) //1byteの場合はリトル/ビッグエンディアンでなくても整理されている？
            {
                if (BitConverter.IsLittleEndian)
                {
                    Array.Reverse(res);
                }
            }
            return res;
        }

        /// <summary>
        /// Same conversion as the int overload, for callers that hold the size as uint.
        /// </summary>
        public static byte[] ConvertEnumToBytes(String str, uint byteSize)
        {
            uint uValue = Convert.ToUInt32(str);
            byte[] bytes = BitConverter.GetBytes(uValue);
            byte[] res = new byte[byteSize];
            Array.Copy(bytes, res, byteSize);

            if (byteSize < 2) //1byteの場合はリトル/ビッグエンディアンでなくても整理されている？
            {
                if (BitConverter.IsLittleEndian)
                {
                    Array.Reverse(res);
                }
            }
            return res;
        }

        /// <summary>
        /// Returns the enumeration code that the response holds for the variable named by key
        /// (the key is first looked up in variableNames, else used as the variable name itself).
        /// Only the first response byte is used as the code. -1 means the response gave no usable
        /// value for this key.
        /// </summary>
        public static int ParseEnumValue(string key, Dictionary<string, string> variableNames, Dictionary<string, byte[]> responseData)
        {
            string variableName;
            if (variableNames == null || !variableNames.TryGetValue(key, out variableName))
            {
                variableName = key;
            }

            byte[] buff;
            if (responseData == null || !responseData.TryGetValue(variableName, out buff) || buff == null || buff.Length == 0)
            {
                return -1;
            }

            return buff[0];
        }
    }
}
