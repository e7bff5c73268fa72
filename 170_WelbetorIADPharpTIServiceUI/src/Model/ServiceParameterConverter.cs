/*
 * Turns raw parameter bytes into display text, alarm lists and time spans. Convert dispatches on a
 * parameter's Format string to the Decode methods. These pull the byte array through
 * GetBinaryBytes, which can cut it to the width of the type and reverse it before BitConverter
 * reads it. The ConvertErrorRecord overloads turn one or two error-record values into alarm
 * messages, either by testing one 64-bit mask against a flat list or by matching each byte against
 * a per-byte AlarmMessageTable. The interval decoders read a 16-bit word whose top two bits are
 * flags and whose low 14 bits are a count.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Text;
using Welbetor.IA.DPharpTI.Service.UI.Model.xml;
using Welbetor.IA.Dtm.AdvanceFunction.DataTypes;

namespace Welbetor.IA.DPharpTI.Service.UI.Model
{
    public static partial class ServiceParameterConverter
    {
        public static string Convert(ServiceParameter Parameter)
        {
            string strValue = null;
            // A null or unlisted Format falls to the default case and yields the "(DECODER NOT
            // FOUND)" text instead of throwing.
            switch (Parameter.Format)
            {
                case "Hex":
                    strValue = DecodeHex(Parameter.ParameterValue);
                    break;
                case "Float":
                    strValue = DecodeFloat(Parameter.ParameterValue, Parameter.StringFormat);
                    break;
                case "Unsigned8":
                    strValue = DecodeUnsigned8(Parameter.ParameterValue);
                    break;
                case "Unsigned16":
                    strValue = DecodeUnsigned16(Parameter.ParameterValue);
                    break;
                case "Unsigned32":
                    strValue = DecodeUnsigned32(Parameter.ParameterValue);
                    break;
                case "TotalSec":
                    strValue = DecodeTotalSec(Parameter.ParameterValue);
                    break;
                case "String":
                    strValue = DecodeToString(Parameter.ParameterValue);
                    break;
                case "Date":
                    strValue = DecodeToDate(Parameter.ParameterValue, Parameter.StringFormat);
                    break;
                default:
                    strValue = "(DECODER NOT FOUND)";
                    break;
            }
            return strValue;
        }

        /// <summary>
        /// Only BinaryByteArrayValue data is accepted; anything else throws NotSupportedException.
        /// A positive byteSize keeps that many leading bytes. The default reversal puts the first
        /// raw byte last, so BitConverter on a little-endian host treats that byte as the most
        /// significant. Example: raw 01 02 with byteSize 2 becomes 02 01, which ToUInt16 reads as
        /// 0x0102 = 258.
        /// </summary>
        private static byte[] GetBinaryBytes(this ParameterData value, int byteSize = -1, bool reverse = true)
        {
            if (value.Value is BinaryByteArrayValue)
            {
                byte[] tempByteValue = ((BinaryByteArrayValue)value.Value).Value;

                if (byteSize > 0)
                {
                    tempByteValue = tempByteValue.Take(byteSize).ToArray<byte>();
                }

                if (reverse)
                {
                    tempByteValue = tempByteValue.Reverse().ToArray<byte>();
                }

                return tempByteValue;
            }
            else
            {
                throw new NotSupportedException(value.ToString());
            }
        }
        private static string DecodeHex(ParameterData value)
        {
            if (value.Value is BinaryByteArrayValue)
            {
                // GetBinaryBytes reverses the bytes and DecodeHex reverses them again, so the hex
                // text follows the raw byte order: raw 12 AB gives "12AB".
                return DecodeHex(GetBinaryBytes(value));
            }
            else
            {
                throw new NotSupportedException(value.ToString());
            }
        }
        public static string DecodeHex(IEnumerable<byte> byteValue)
        {
            // Each byte becomes two upper-case hex digits, so the capacity is exactly twice the
            // byte count.
            StringBuilder sb = new StringBuilder(byteValue.Count() * 2);

            // ASC Reverse byte value. ex: [1][2][3][4] -> [4][3][2][1]  
            foreach (var b in byteValue.Reverse())
            {
                sb.Append(b.ToString("X2"));
            }

            return sb.ToString();
        }
        private static string DecodeUnsigned8(ParameterData value)
        {
            if (value.Value is BinaryByteArrayValue) // handle if mfr add version additinoal info
            {
                // Only the first raw byte is used; any trailing bytes are ignored.
                return DecodeUnsigned8(GetBinaryBytes(value, 1));
            }
            else
            {
                throw new NotSupportedException(value.ToString());
            }
        }
        private static string DecodeUnsigned8(IEnumerable<byte> byteValue)
        {
            return byteValue.First().ToString();
        }
        public static string DecodeUnsigned16(ParameterData value)
        {
            if (value.Value is BinaryByteArrayValue) // handle if mfr add version additinoal info
            {
                // On little-endian hosts, the first two raw bytes are read as an unsigned value
                // with the first byte high.
                return DecodeUnsigned16(GetBinaryBytes(value, 2)); ;
            }
            else
            {
                throw new NotSupportedException(value.ToString());
            }
        }
        public static string DecodeUnsigned16(IEnumerable<byte> byteValue)
        {
            return BitConverter.ToUInt16(byteValue.ToArray(), 0).ToString();
        }

        public static string DecodeFloat(IEnumerable<byte> byteValue, string format)
        {
            // Reads the first four bytes, in host byte order, as an IEEE single-precision value.
            // The caller must supply at least four bytes.
            float fValue = BitConverter.ToSingle((byteValue.ToArray()), 0);

            // An empty format falls back to Float2String, which scales the number of decimal
            // places to the magnitude of the value.
            if (string.IsNullOrEmpty(format))
            {
                return DataConverter.Float2String(fValue);
            }

            if (format.StartsWith("PG"))
            {
                // A "PG" prefix carries a precision; for example, "PG3" gives 3. If the rest of
                // the string is not numeric, int.Parse throws.
                int precision = int.Parse(format.Substring(2));
                return FormatDoubleUtility.FormatDoubleWithPrecision(fValue, precision);
            }

            // Any other text is used as a standard or custom .NET numeric format, for example
            // "F2".
            return fValue.ToString(format);
        }

        public static string DecodeUnsigned32(ParameterData value)
        {
            if (value.Value is BinaryByteArrayValue)
            {
                // Reads the first four raw bytes, most significant first on little-endian hosts.
                return DecodeUnsigned32(GetBinaryBytes(value, 4));
            }
            else
            {
                throw new NotSupportedException(value.ToString());
            }
        }

        public static string DecodeUnsigned32(IEnumerable<byte> byteValue)
        {
            return BitConverter.ToUInt32((byteValue.ToArray()), 0).ToString();
        }
        public static string DecodeTotalSec(ParameterData value)
        {
            if (value.Value is BinaryByteArrayValue)
            {
                return DecodeTotalSec(GetBinaryBytes(value, 4));
            }
            else
            {
                throw new NotSupportedException(value.ToString());
            }
        }

        public static string DecodeTotalSec(IEnumerable<byte> byteValue)
        {
            // The seconds are split into days, hours, minutes and seconds, and leading zero units
            // are dropped. Example: 90061 gives "1day 1hour 1min 1sec", and 3600 gives "1hour 0min
            // 0sec".
            var tsValue = TimeSpan.FromSeconds(BitConverter.ToUInt32((byteValue.ToArray()), 0));
            string formatString = tsValue.Days > 0 ? "{0}day {1}hour {2}min {3}sec" : tsValue.Hours > 0 ? "{1}hour {2}min {3}sec" : tsValue.Minutes > 0 ? "{2}min {3}sec" : "{3}sec";

            return string.Format(formatString, tsValue.Days, tsValue.Hours, tsValue.Minutes, tsValue.Seconds);
        }

        public static string DecodeToString(IEnumerable<byte> byteValue)
        {
            // Decoding is strict ASCII: any byte above 0x7F throws a DecoderFallbackException
            // instead of being replaced.
            string stringValue = new string(Encoding.GetEncoding("us-ascii", new EncoderExceptionFallback(), new DecoderExceptionFallback()).GetChars(byteValue.ToArray()));
            // Trailing whitespace is trimmed first, then trailing NUL padding.
            return stringValue.TrimEnd((char[])null).TrimEnd('\0');// remove unused paddings.
        }

        /// <summary>
        /// Returns every message whose code shares at least one set bit with value, in list order;
        /// a code of 0 never matches. Example: value 0x05 tested against codes 0x01, 0x02 and 0x04
        /// returns the first and third.
        /// </summary>
        public static List<DisplayAlarmMessage> GetAlarmMessage(ulong value, List<AlarmMessage> messages)
        {
            var result = new List<DisplayAlarmMessage>();
            foreach (var item in messages)
            {
                if ((value & item.RecordCodeUlong) != 0)
                {
                    result.Add(new DisplayAlarmMessage() { Message = item });
                }
            }
            return result;
        }

        public static List<DisplayAlarmMessage> ConvertErrorRecord(ParameterData value, List<AlarmMessage> recordMessages)
        {
            // The first eight raw bytes become hex text in raw order and are parsed as one 64-bit
            // mask with the first byte most significant. Eight bytes give at most 16 hex digits,
            // which fits a ulong.
            return GetAlarmMessage(ulong.Parse(DecodeHex(value.GetBinaryBytes(8)), NumberStyles.HexNumber), recordMessages);
        }

        public static List<DisplayAlarmMessage> ConvertErrorRecord(ParameterData valueA, ParameterData valueB, List<AlarmMessage> recordMessages)
        {
            // valueA forms the high 32 bits of the mask and valueB the low 32 bits.
            return GetAlarmMessage(ulong.Parse(DecodeErrorRecordValue(valueA, valueB), NumberStyles.HexNumber), recordMessages);
        }

        public static List<DisplayAlarmMessage> ConvertErrorRecord(ParameterData value, AlarmMessageTable messageTable)
        {
            // All bytes are kept in raw order, so byte index 0 is the first byte of the value.
            return ConvertErrorRecord(value.GetBinaryBytes(-1, false), messageTable);
        }

        public static List<DisplayAlarmMessage> ConvertErrorRecord(ParameterData valueA, ParameterData valueB, AlarmMessageTable messageTable)
        {
            var list = new List<byte>();
            // Each value is reversed before joining, and B comes first. Example: A = a0 a1 and B =
            // b0 b1 give b1 b0 a1 a0, so table index 0 refers to B's last raw byte.
            list.AddRange(valueB.GetBinaryBytes());
            list.AddRange(valueA.GetBinaryBytes());
            return ConvertErrorRecord(list.ToArray(), messageTable);
        }

        public static List<DisplayAlarmMessage> ConvertErrorRecord(byte[] value, AlarmMessageTable messageTable)
        {
            var result = new List<DisplayAlarmMessage>();
            if (value != null)
            {
                for (int i = 0; i < value.Count(); i++)
                {
                    // Zero bytes carry no alarms and are skipped without a table lookup.
                    if (value[i] != 0)
                    {
                        // Only the first table entry with this ByteIndex is used. A byte with no
                        // matching entry yields nothing.
                        var message = messageTable.Messages.FirstOrDefault(p => p.ByteIndex == i);

                        if (message != null)
                        {
                            foreach (var item in message.RecordMessage)
                            {
                                // Bits are tested within this single byte, so only the low eight
                                // bits of a record code can match. Example: byte 0x10 matches code
                                // 0x10 but not code 0x100.
                                if ((value[i] & item.RecordCodeUlong) != 0)
                                {
                                    result.Add(new DisplayAlarmMessage() { Message = item });
                                }
                            }
                        }
                    }
                }
            }
            return result;
        }
        /// <summary>
        /// Each value must supply at least four bytes. GetBinaryBytes reverses both and DecodeHex
        /// reverses them back, so the result is A's first four raw bytes followed by B's, as 16 hex
        /// digits. Example: A = 00 00 00 01 and B = 80 00 00 00 give "0000000180000000".
        /// </summary>
        private static string DecodeErrorRecordValue(ParameterData valueA, ParameterData valueB)
        {
            var list = new List<byte>();
            list.AddRange(valueA.GetBinaryBytes(4));
            list.AddRange(valueB.GetBinaryBytes(4));
            var array = list.ToArray();
            var arraycopy1 = new byte[4];
            var arraycopy2 = new byte[4];
            Array.Copy(array, 0, arraycopy1, 0, 4);
            Array.Copy(array, 4, arraycopy2, 0, 4);
            return DecodeHex(arraycopy1) + DecodeHex(arraycopy2);
        }

        public static string DecodeIntervalTime(ParameterData value)
        {
            if (value.Value is BinaryByteArrayValue)
            {
                return DecodeIntervalTime(GetBinaryBytes(value, 2));
            }
            else
            {
                throw new NotSupportedException(value.ToString());
            }
        }

        public static UInt16 DecodeIntervalTimeSpan(ParameterData value)
        {
            if (value.Value is BinaryByteArrayValue)
            {
                // Returns the raw 16-bit word with its flag bits still set. Use the interval
                // decoders to interpret it.
                return DecodeIntervalTimeTimeSpan(GetBinaryBytes(value, 2));
            }
            else
            {
                throw new NotSupportedException(value.ToString());
            }
        }

        public static UInt16 DecodeIntervalTimeTimeSpan(IEnumerable<byte> byteValue)
        {
            return BitConverter.ToUInt16((byteValue.ToArray()), 0);
        }

        public static string DecodeIntervalTime(UInt16 interval)
        {
            var builder = new StringBuilder();
            // Bit 15 clear marks a turn-off interval. Bit 14 set means the low 14 bits count
            // 8-hour units instead of seconds. Masking with 0x3FFF keeps only that count.
            bool IsTurnOff = ((UInt16)(interval & 0x8000) == 0); // 0:Turn-off, 1:Normal
            bool IsViewModify = ((UInt16)(interval & 0x4000) > 0);// 0:Normal, 1:Modify for view
            interval = (UInt16)(interval & 0x3FFF);
            if (IsViewModify)
            {
                //Exception Display "8 hours / "3Day 8 Hours" 
                var ts = TimeSpan.FromHours(interval * 8);
                // Example: 0xC003 is three 8-hour units, or 24 hours, and prints "1day 0hour
                // (sample 8 hours)".
                string spanFormat = (ts.Days > 0) ? "{0}day {1}hour" : "{1}hour";
                spanFormat += " (sample 8 hours)";
                builder.AppendFormat(spanFormat, ts.Days, ts.Hours);
            }
            else
            {
                var ts = TimeSpan.FromSeconds(interval);
                // Example: 0x8005 gives "5sec", and 0x0005 gives "5sec (with Turn-off)".
                string spanFormat = (ts.Days > 0) ? "{0}day {1}hour {2}min {3}sec" : (ts.Hours > 0) ? "{1}hour {2}min {3}sec" : (ts.Minutes > 0) ? "{2}min {3}sec" : "{3}sec";
                builder.AppendFormat(spanFormat, ts.Days, ts.Hours, ts.Minutes, ts.Seconds);
            }
            if (IsTurnOff)
            {
                builder.Append(" (with Turn-off)");
            }
            return builder.ToString();
        }

        /// <summary>
        /// Decode InterValTime
        /// To display In ChartView
        /// </summary>
        /// <param name="interval">Decode Target</param>
        /// <param name="IsTurnOff">It means you are able to display turn off region.</param>
        /// <param name="TiemRealitySpan">(Out)Real Second Value</param>
        /// <returns></returns>
        public static string DecodeChartViewIntervalTime(int interval, out bool IsTurnOff, out long TiemRealitySpan)
        {
            IsTurnOff = false;
            var builder = new StringBuilder();
            // Uses the same bit layout as DecodeIntervalTime, but returns the turn-off flag
            // through IsTurnOff instead of appending it to the text.
            IsTurnOff = ((interval & 0x8000) == 0); // 0:Turn-off, 1:Normal
            bool IsViewModify = ((interval & 0x4000) > 0);// 0:Normal, 1:Modify for view
            interval = interval & 0x3FFF;
            if (IsViewModify)
            {
                //Exception Display "8 hours / "3Day 8 Hours" 
                var ts = TimeSpan.FromHours(interval * 8);
                string spanFormat = (ts.Days > 0) ? "{0}day {1}hour" : "{1}hour";
                builder.AppendFormat(spanFormat, ts.Days, ts.Hours);
                // Unlike DecodeIntervalTime, this method puts the sample note on its own line.
                builder.AppendLine();
                builder.Append(" (sample 8 hours)");
                // The real span is in seconds: a count of 3 in 8-hour mode gives 86400.
                TiemRealitySpan = (interval * 8 * 60 * 60);
            }
            else
            {
                TiemRealitySpan = interval;
                var ts = TimeSpan.FromSeconds(interval);
                string spanFormat = (ts.Days > 0) ? "{0}day {1}hour {2}min {3}sec" : (ts.Hours > 0) ? "{1}hour {2}min {3}sec" : (ts.Minutes > 0) ? "{2}min {3}sec" : "{3}sec";
                builder.AppendFormat(spanFormat, ts.Days, ts.Hours, ts.Minutes, ts.Seconds);
            }
            if (IsTurnOff)
            {
                IsTurnOff = true;
            }
            return builder.ToString();
        }

        /// <summary>
        /// Decode Interval 1
        /// To display In ChartView
        /// </summary>
        /// <param name="interval">Decode Target</param>
        /// <param name="TiemRealitySpan">(Out)Real Second Value</param>
        /// <returns></returns>
        public static string DecodeChartViewInterval1Time(int interval, out long TiemRealitySpan)
        {
            var builder = new StringBuilder();
            // No flag bits are decoded here. The whole value is taken as seconds and returned
            // unchanged as the real span.
            TiemRealitySpan = interval;
            var ts = TimeSpan.FromSeconds(interval);
            string spanFormat = (ts.Days > 0) ? "{0}day {1}hour {2}min {3}sec" : (ts.Hours > 0) ? "{1}hour {2}min {3}sec" : (ts.Minutes > 0) ? "{2}min {3}sec" : "{3}sec";
            builder.AppendFormat(spanFormat, ts.Days, ts.Hours, ts.Minutes, ts.Seconds);
            return builder.ToString();
        }

        public static string DecodeIntervalTime(IEnumerable<byte> byteValue)
        {
            return DecodeIntervalTime(BitConverter.ToUInt16((byteValue.ToArray()), 0));
        }


        public static TimeSpan DecodeIntervalTimeToTimeSpan(ParameterData value)
        {
            if (value.Value is BinaryByteArrayValue)
            {
                return DecodeIntervalTimeToTimeSpan(GetBinaryBytes(value, 2));
            }
            else
            {
                throw new NotSupportedException(value.ToString());
            }
        }

        public static TimeSpan DecodeIntervalTimeToTimeSpan(IEnumerable<byte> byteValue)
        {
            return DecodeIntervalTimeToTimeSpan(BitConverter.ToUInt16((byteValue.ToArray()), 0));
        }

        public static TimeSpan DecodeIntervalTimeToTimeSpan(UInt16 interval)
        {
            // Only the 8-hour flag affects the span; the turn-off bit 15 is masked off and
            // ignored. Example: 0x4002 gives 16 hours and 0x8002 gives 2 seconds.
            bool IsViewModify = ((UInt16)(interval & 0x4000) > 0);// 0:Normal, 1:Modify for view
            interval = (UInt16)(interval & 0x3FFF);
            TimeSpan ts;
            if (IsViewModify)
            {
                //Exception Display "8 hours / "3Day 8 Hours" 
                ts = TimeSpan.FromHours(interval * 8);
            }
            else
            {
                ts = TimeSpan.FromSeconds(interval);
            }
            return ts;
        }
    }
}
