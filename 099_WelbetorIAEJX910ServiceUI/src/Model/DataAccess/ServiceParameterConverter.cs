using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using Welbetor.IA.Dtm.AdvanceFunction.DataTypes;
using QualeNor.Service.EJX910.Model;

namespace Welbetor.IA.EJX910.Service.Datatypes.Parameter.DataAccess
{
    /// <summary>
    /// Turns the raw bytes read for a service parameter into the text of the service screen and
    /// report. Device values come most significant byte first.
    /// </summary>
    public static class ServiceParameterConverter
    {
        /// <summary>
        /// Dispatches on the display format; a format without a decoder gives "(DECODER NOT FOUND)".
        /// </summary>
        public static string Convert(DisplayFormats format, ServiceParameter parameter)
        {
            switch (format)
            {
                case DisplayFormats.Hex:
                    return DecodeHex(GetBinaryBytes(parameter.ParameterValue, -1, true));
                case DisplayFormats.Float:
                    return DecodeFloat(GetBinaryBytes(parameter.ParameterValue, 4, true), parameter.StringFormat);
                case DisplayFormats.Unsigned8:
                    return GetBinaryBytes(parameter.ParameterValue, 1, true).First().ToString();
                case DisplayFormats.Unsigned16:
                    return BitConverter.ToUInt16(GetBinaryBytes(parameter.ParameterValue, 2, true), 0).ToString();
                case DisplayFormats.Unsigned32:
                    return BitConverter.ToUInt32(GetBinaryBytes(parameter.ParameterValue, 4, true), 0).ToString();
                case DisplayFormats.IntervalTime:
                    return DecodeIntervalTime(BitConverter.ToUInt16(GetBinaryBytes(parameter.ParameterValue, 2, true), 0));
                case DisplayFormats.TotalSec:
                    return DecodeTotalSec(GetBinaryBytes(parameter.ParameterValue, 4, true));
                case DisplayFormats.String:
                    return DecodeToString(GetBinaryBytes(parameter.ParameterValue, -1, false));
                case DisplayFormats.Date:
                    return DecodeToDate(GetBinaryBytes(parameter.ParameterValue, 3, false));
                case DisplayFormats.ErrorRecord:
                    return ConvertErrorRecord(parameter);
                default:
                    return "(DECODER NOT FOUND)";
            }
        }

        /// <summary>
        /// One 8-byte error word: the first 4 bytes are word A (upper 32 bits), the next 4 word B.
        /// </summary>
        public static string ConvertErrorRecord(ServiceParameter parameter)
        {
            byte[] bytes = GetBinaryBytes(parameter.ParameterValue, 8, false);
            return DecodeErrorRecord(ToUInt32(bytes, 0), ToUInt32(bytes, 4));
        }

        /// <summary>
        /// An error record kept as two 4-byte words, A (upper 32 bits) and B (lower 32 bits).
        /// </summary>
        public static string ConvertErrorRecord(ServiceParameter recordA, ServiceParameter recordB)
        {
            return DecodeErrorRecord(ToUInt32(GetBinaryBytes(recordA.ParameterValue, 4, false), 0), ToUInt32(GetBinaryBytes(recordB.ParameterValue, 4, false), 0));
        }

        /// <summary>
        /// One line per set alarm bit, or "  No Error" when both words are zero.
        /// </summary>
        private static string DecodeErrorRecord(ulong wordA, ulong wordB)
        {
            string buf = string.Empty;
            new ErrorRecordDecoder().decodeRec(-1, new ErrRec { CurrentErrorA = wordA, CurrentErrorB = wordB }, ref buf);
            return buf.TrimEnd('\r', '\n');
        }

        /// <summary>
        /// Big-endian 32-bit word from 4 bytes at offset (missing bytes count as zero).
        /// </summary>
        private static ulong ToUInt32(byte[] bytes, int offset)
        {
            ulong value = 0;
            for (int i = offset; i < offset + 4; i++)
            {
                value = (value << 8) | (i < bytes.Length ? bytes[i] : (byte)0);
            }
            return value;
        }

        /// <summary>
        /// The raw bytes, cut to byteSize when positive, reversed when reverse is set (so the
        /// result is little-endian for BitConverter). A non-binary value throws NotSupportedException.
        /// </summary>
        private static byte[] GetBinaryBytes(ParameterData value, int byteSize, bool reverse)
        {
            BinaryByteArrayValue binary = value.Value as BinaryByteArrayValue;
            if (binary == null)
            {
                throw new NotSupportedException(value.ToString());
            }
            IEnumerable<byte> bytes = binary.Value;
            if (byteSize > 0)
            {
                bytes = bytes.Take(byteSize);
            }
            if (reverse)
            {
                bytes = bytes.Reverse();
            }
            return bytes.ToArray();
        }

        /// <summary>
        /// Bytes in reverse order as upper-case hex, so little-endian bytes read as their number.
        /// </summary>
        public static string DecodeHex(IEnumerable<byte> byteValue)
        {
            StringBuilder output = new StringBuilder();
            foreach (byte single in byteValue.Reverse())
            {
                output.Append(single.ToString("X2"));
            }
            return output.ToString();
        }

        /// <summary>
        /// A format such as ":0.00" or ":e7" is placed after "{0"; an empty one uses the default text.
        /// </summary>
        public static string DecodeFloat(IEnumerable<byte> byteValue, string format)
        {
            float value = BitConverter.ToSingle(byteValue.ToArray(), 0);
            return string.IsNullOrEmpty(format) ? value.ToString() : string.Format("{0" + format + "}", value);
        }

        /// <summary>
        /// Seconds (little-endian uint) with leading zero units dropped; 90061 gives "1day 1hour 1min 1sec".
        /// </summary>
        public static string DecodeTotalSec(IEnumerable<byte> byteValue)
        {
            TimeSpan t = TimeSpan.FromSeconds(BitConverter.ToUInt32(byteValue.ToArray(), 0));
            string format = t.Days > 0 ? "{0}day {1}hour {2}min {3}sec" : (t.Hours > 0 ? "{1}hour {2}min {3}sec" : (t.Minutes > 0 ? "{2}min {3}sec" : "{3}sec"));
            return string.Format(format, t.Days, t.Hours, t.Minutes, t.Seconds);
        }

        /// <summary>
        /// Stored interval word: the low 14 bits count seconds, or 8-hour samples when bit 14 is
        /// set; bit 15 clear means the device was turned off in between.
        /// </summary>
        public static string DecodeIntervalTime(ushort interval)
        {
            ulong seconds = (ulong)(interval & 0x3fff);
            bool hourSampling = (interval & 0x4000) != 0;
            if (hourSampling)
            {
                seconds = seconds * 8 * 3600;
            }
            string text = DecodeTotalSec(BitConverter.GetBytes((uint)seconds));
            if (hourSampling)
            {
                text += " (sample: 8 hours)";
            }
            if ((interval & 0x8000) == 0)
            {
                text += " (with Turn-off)";
            }
            return text;
        }

        /// <summary>
        /// 7-bit ASCII text; trailing blanks and NUL padding are removed.
        /// </summary>
        public static string DecodeToString(IEnumerable<byte> byteValue)
        {
            Encoding encoding = Encoding.GetEncoding("us-ascii", new EncoderExceptionFallback(), new DecoderExceptionFallback());
            return new string(encoding.GetChars(byteValue.ToArray())).TrimEnd().TrimEnd('\0');
        }

        /// <summary>
        /// HART date: day, month, year - 1900; shown as MM/dd/yyyy, an all-zero date as "----".
        /// </summary>
        private static string DecodeToDate(byte[] bytes)
        {
            if (bytes[0] == 0 && bytes[1] == 0 && bytes[2] == 0)
            {
                return "----";
            }
            return string.Format("{0:D2}/{1:D2}/{2}", bytes[1], bytes[0], 1900 + bytes[2]);
        }
    }
}
