using System;
using System.Collections.Generic;

namespace Fdt.Dtm.Infrastructure
{
    public class ConvertHelper
    {
        /// <summary>
        /// HART TIME_VALUE counts 1/32 ms, so one second is 32000 counts.
        /// </summary>
        const uint TS_SEC_SCALE_FACTOR = 32000;
        const uint TS_SEC_PER_MIN = 60;
        const uint TS_MIN_PER_HR = 60;
        const uint TS_HRS_PER_DAY = 24;

        /// <summary>
        /// Text of a TIME_VALUE held in bytes (machine order, as BitConverter reads it). With
        /// scale 1 the counts are shown as a time of day "hh:mm:ss" (days are dropped, e.g.
        /// 32000 * 3661 counts gives "01:01:01"); with another scale the counts times the scale
        /// are printed with the printf display format ("f" when empty).
        /// </summary>
        public static string ConvertBytesToTimeValueStr(uint size, double scale, string display, ref byte[] bytes)
        {
            string strVal = "";
            if (bytes == null || bytes.Length < 1)
            {
                return strVal;
            }
            byte[] byteVal = new byte[4];
            Array.Copy(bytes, 0, byteVal, 0, Math.Min(Math.Min((int)size, bytes.Length), 4));
            uint x = BitConverter.ToUInt32(byteVal, 0);
            if (scale != 1.0)
            {
                if (string.IsNullOrEmpty(display))
                {
                    display = "f";
                }
                System.Text.StringBuilder retVal = new System.Text.StringBuilder();
                MsvcrtHandler.swprintf(retVal, '%' + display, (double)System.Convert.ToSingle(x * scale));
                strVal = retVal.ToString();
            }
            else
            {
                uint seconds = x / TS_SEC_SCALE_FACTOR;
                uint minutes = seconds / TS_SEC_PER_MIN;
                uint hours = minutes / TS_MIN_PER_HR;
                seconds = seconds % TS_SEC_PER_MIN;
                minutes = minutes % TS_MIN_PER_HR;
                hours = hours % TS_HRS_PER_DAY;
                strVal = new TimeSpan((int)hours, (int)minutes, (int)seconds).ToString();
            }
            return strVal.Trim('\0');
        }

        /// <summary>
        /// Bytes of a TIME_VALUE text, the reverse of ConvertBytesToTimeValueStr with scale 1:
        /// "hh:mm:ss" becomes its seconds times 32000; plain number text is taken as the count
        /// itself. The low byteSize bytes are returned in machine order. Text that is neither
        /// throws FormatException.
        /// </summary>
        public static byte[] ConvertTimeValueStrToByte(string str, int byteSize)
        {
            uint counts;
            TimeSpan ts;
            double number;
            if (str.Contains(":") && TimeSpan.TryParse(str, System.Globalization.CultureInfo.InvariantCulture, out ts))
            {
                counts = (uint)(ts.TotalSeconds * TS_SEC_SCALE_FACTOR);
            }
            else if (double.TryParse(str, System.Globalization.NumberStyles.Float, System.Globalization.CultureInfo.InvariantCulture, out number))
            {
                counts = (uint)number;
            }
            else
            {
                throw new FormatException(str);
            }
            byte[] bytes = BitConverter.GetBytes(counts);
            byte[] res = new byte[byteSize];
            Array.Copy(bytes, res, Math.Min(byteSize, bytes.Length));
            return res;
        }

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
