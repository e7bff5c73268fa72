/*
 * Turns parameter values read from a device into display text. Convert picks a decoder by
 * DisplayFormats; the ParameterDataValue decoders below check for a BinaryByteArrayValue, take its
 * bytes through GetBinaryBytes and hand them to a byte-level overload. The ConvertErrorRecord
 * overloads join two or four parameters into one 64-bit mask per module, which IndentErrorRecord
 * matches bit by bit against two static message tables that are only read here. Byte sequences
 * treat the first byte as least significant: DecodeHex reverses them, and BitConverter reads them
 * that way on little-endian hosts.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Text;
using Welbetor.IA.DRS.Service.Datatypes.Parameter;
using Welbetor.IA.Dtm.AdvanceFunction.DataTypes;

namespace Welbetor.IA.DRS.Service.UI.ViewModel
{
    public static partial class ServiceParameterConverter
    {
        /// <summary>
        /// A format with no case returns the placeholder "(DECODER NOT FOUND)" instead of throwing,
        /// though a chosen decoder may still throw on a value it does not accept.
        /// </summary>
        public static string Convert(DisplayFormats format, ServiceParameterViewModel Parameter)
        {
            string value = string.Empty;
            switch (format)
            {
                case DisplayFormats.Hex:
                    value = DecodeHex(Parameter.ParameterValue);
                    break;

                case DisplayFormats.Float:
                    value = DecodeFloat(Parameter.ParameterValue, Parameter.StringFormat);
                    break;

                case DisplayFormats.Unsigned8:
                    value = DecodeUnsigned8(Parameter.ParameterValue);
                    break;

                case DisplayFormats.Unsigned16:
                    value = DecodeUnsigned16(Parameter.ParameterValue);
                    break;

                case DisplayFormats.Unsigned32:
                    value = DecodeUnsigned32(Parameter.ParameterValue);
                    break;

                case DisplayFormats.IntervalTime:
                    value = DecodeIntervalTime(Parameter.ParameterValue);
                    break;

                case DisplayFormats.TotalSec:
                    value = DecodeTotalSec(Parameter.ParameterValue);
                    break;

                case DisplayFormats.String:
                    value = DecodeToString(Parameter.ParameterValue);
                    break;

                case DisplayFormats.PackedASCII:
                    value = DecodePacedASCII(Parameter.ParameterValue);
                    break;

                case DisplayFormats.Date:
                    value = DecodeToDate(Parameter.ParameterValue);
                    break;

                default:
                    value = "(DECODER NOT FOUND)";
                    break;
            }

            return value;
        }

        /// <summary>
        /// Each parameter is read as 8 bytes, hex-decoded last byte first and parsed back, so its
        /// last byte becomes the top 8 bits of the mask; Parameter1 feeds the module 1 table and
        /// Parameter2 the module 2 table.
        /// </summary>
        public static string ConvertErrorRecord(ServiceParameterViewModel Parameter1, ServiceParameterViewModel Parameter2)
        {
            var value1 = ulong.Parse(DecodeHex(GetBinaryBytes(Parameter1.ParameterValue, 8,true)), NumberStyles.HexNumber);
            var value2 = ulong.Parse(DecodeHex(GetBinaryBytes(Parameter2.ParameterValue, 8, true)), NumberStyles.HexNumber);
            return IndentErrorRecord(value1, value2);
        }

        /// <summary>
        /// "  No Error" with CRLF is returned only when both masks are zero; otherwise module 1
        /// lines come before module 2 lines, and a nonzero mask whose set bits have no table entry
        /// adds nothing, so the result can be empty.
        /// </summary>
        private static string IndentErrorRecord(ulong errorRecod1, ulong errorRecord2)
        {
            if (errorRecod1 == 0 && errorRecord2 == 0)
            {
                return "  No Error" + "\r\n";
            }

            string strMessagePack1 = GetErrorRecordMessage_Module1(errorRecod1);
            string strMessagePack2 = GetErrorRecordMessage_Module2(errorRecord2);

            return strMessagePack1 + strMessagePack2;
        }

        /// <summary>
        /// A and B become the high and low halves of module 1's mask and C and D those of module 2,
        /// so the 16 bytes must be joined in exactly this order for DecodeErrorRecord.
        /// </summary>
        public static string ConvertErrorRecord(ServiceParameterViewModel ParameterA, ServiceParameterViewModel ParameterB, ServiceParameterViewModel ParameterC, ServiceParameterViewModel ParameterD)
        {
            List<byte> bitList = new List<byte>();

            bitList.AddRange(GetBinaryBytes(ParameterA.ParameterValue,4,true));
            bitList.AddRange(GetBinaryBytes(ParameterB.ParameterValue,4,true));
            bitList.AddRange(GetBinaryBytes(ParameterC.ParameterValue,4,true));
            bitList.AddRange(GetBinaryBytes(ParameterD.ParameterValue,4,true));
            
            return DecodeErrorRecord(bitList);
        }

        /// <summary>
        /// Like the other ParameterDataValue decoders, throws NotSupportedException unless the
        /// value wraps a BinaryByteArrayValue; here -1 is passed instead of a fixed byte count.
        /// </summary>
        private static string DecodeHex(ParameterDataValue value)
        {
            if (!(value.Value is BinaryByteArrayValue))
            {
                throw new NotSupportedException(value.ToString());
            }
            return DecodeHex(GetBinaryBytes(value, -1,true));
        }

        /// <summary>
        /// Two uppercase hex digits per byte, last byte first, e.g. {0x34, 0x12} gives "1234"; an
        /// empty sequence gives an empty string.
        /// </summary>
        public static string DecodeHex(IEnumerable<byte> byteValue)
        {
            var output = new StringBuilder(byteValue.Count() * 2);
            foreach (var single in byteValue.Reverse())
            {
                output.Append(single.ToString("X2"));
            }
            return output.ToString();
        }

        private static string DecodeUnsigned8(ParameterDataValue value)
        {
            if (!(value.Value is BinaryByteArrayValue))
            {
                throw new NotSupportedException(value.ToString());
            }
            return DecodeUnsigned8(GetBinaryBytes(value, 1,true));
        }

        /// <summary>
        /// Only the first byte is used; an empty sequence makes First throw
        /// InvalidOperationException.
        /// </summary>
        private static string DecodeUnsigned8(IEnumerable<byte> byteValue)
        {
            return byteValue.First().ToString();
        }

        public static string DecodeUnsigned16(ParameterDataValue value)
        {
            if (!(value.Value is BinaryByteArrayValue))
            {
                throw new NotSupportedException(value.ToString());
            }
            return DecodeUnsigned16(GetBinaryBytes(value, 2,true));
        }

        /// <summary>
        /// BitConverter reads the first two bytes in host byte order, so on a little-endian host
        /// {0x34, 0x12} gives "4660"; fewer than two bytes throw an ArgumentException.
        /// </summary>
        public static string DecodeUnsigned16(IEnumerable<byte> byteValue)
        {
            byte[] dataBytes = byteValue.ToArray();
            return BitConverter.ToUInt16(dataBytes, 0).ToString();
        }

        /// <summary>
        /// Reads the first four bytes as a single-precision float in host byte order. An empty
        /// format goes through HartDataConverter.Float2String; otherwise format is placed right
        /// after the index, so it must carry its own colon: ":F2" builds "{0:F2}" and 1.5f gives
        /// "1.50" in a culture that uses a point.
        /// </summary>
        public static string DecodeFloat(IEnumerable<byte> byteValue, string format)
        {
            byte[] dataBytes = byteValue.ToArray();
            var value = BitConverter.ToSingle(dataBytes, 0);
            if (string.IsNullOrEmpty(format))
            {
                return HartDataConverter.Float2String(value);
            }
            else
            {
                return string.Format("{0" + format + "}", value);
            }
        }

        /// <summary>
        /// Expects the 16 bytes joined by the four-parameter ConvertErrorRecord. Each 4-byte
        /// quarter is hex-decoded on its own, last byte first, and the high quarter's digits come
        /// before the low quarter's. Example: 00 00 00 80 then four zero bytes give "80000000" +
        /// "00000000", i.e. 0x8000000000000000, the module 1 C sensor frequency message.
        /// </summary>
        private static string DecodeErrorRecord(IEnumerable<byte> byteValue)
        {
            byte[] dataBytes = byteValue.ToArray();

            byte[] errorRecored1_H = new byte[4];
            byte[] errorRecored1_L = new byte[4];
            byte[] errorRecored2_H = new byte[4];
            byte[] errorRecored2_L = new byte[4];
            Array.Copy(dataBytes, 0, errorRecored1_H, 0, 4);
            Array.Copy(dataBytes, 4, errorRecored1_L, 0, 4);
            Array.Copy(dataBytes, 8, errorRecored2_H, 0, 4);
            Array.Copy(dataBytes, 12, errorRecored2_L, 0, 4);
            var value1 = ulong.Parse(DecodeHex(errorRecored1_H) + DecodeHex(errorRecored1_L), NumberStyles.HexNumber);
            var value2 = ulong.Parse(DecodeHex(errorRecored2_H) + DecodeHex(errorRecored2_L), NumberStyles.HexNumber);
            return IndentErrorRecord(value1, value2);
        }

        public static string DecodeUnsigned32(ParameterDataValue value)
        {
            if (!(value.Value is BinaryByteArrayValue))
            {
                throw new NotSupportedException(value.ToString());
            }
            return DecodeUnsigned32(GetBinaryBytes(value, 4,true));
        }

        /// <summary>
        /// Same as DecodeUnsigned16 with four bytes, e.g. {0x78, 0x56, 0x34, 0x12} gives
        /// "305419896".
        /// </summary>
        public static string DecodeUnsigned32(IEnumerable<byte> byteValue)
        {
            byte[] dataBytes = byteValue.ToArray();
            return BitConverter.ToUInt32(dataBytes, 0).ToString();
        }

        public static string DecodeIntervalTime(ParameterDataValue value)
        {
            if (!(value.Value is BinaryByteArrayValue))
            {
                throw new NotSupportedException(value.ToString());
            }
            return DecodeIntervalTime(GetBinaryBytes(value, 2,true));
        }

        /// <summary>
        /// Bit 15 clear appends " (with Turn-off)", bit 14 set makes the low 14 bits a count of
        /// 8-hour steps, otherwise they count seconds. Examples: 0x805A is 90 seconds and gives
        /// "1min 30sec"; 0x4003 is 3 × 8 = 24 hours and gives "1day 0hour (sample: 8hours) (with
        /// Turn-off)".
        /// </summary>
        public static string DecodeIntervalTime(IEnumerable<byte> byteValue)
        {
            byte[] dataBytes = byteValue.ToArray();
            var dataValue = BitConverter.ToUInt16(dataBytes, 0);
            var builder = new StringBuilder();
            var isTurnOff = (dataValue & 32768) == 0;
            var isShortLife = (dataValue & 0x4000) != 0;
            // Masking only after both flags are read keeps them out of the count, which is at most
            // 16383.
            dataValue &= 0x3fff;
            if (isShortLife)
            {
                var t = TimeSpan.FromHours(dataValue * 8);
                var format = (t.Days > 0 ? "{0}day {1}hour" : "{1}hour") + " (sample: 8hours)";
                builder.AppendFormat(format, t.Days, t.Hours);
            }
            else
            {
                // 16383 seconds is about four and a half hours, so no day field is needed; leading
                // zero units are dropped but inner ones kept, e.g. 3600 gives "1hour 0min 0sec".
                var t = TimeSpan.FromSeconds(dataValue);
                var format = t.Hours > 0 ? "{0}hour {1}min {2}sec" : (t.Minutes > 0 ? "{1}min {2}sec" : "{2}sec");
                builder.AppendFormat(format, t.Hours, t.Minutes, t.Seconds);
            }
            if (isTurnOff)
            {
                builder.Append(" (with Turn-off)");
            }
            return builder.ToString();
        }
        
        public static string DecodeTotalSec(ParameterDataValue value)
        {
            if (!(value.Value is BinaryByteArrayValue))
            {
                throw new NotSupportedException(value.ToString());
            }
            return DecodeTotalSec(GetBinaryBytes(value, 4,true));
        }

        /// <summary>
        /// Starts the text at the largest nonzero unit, e.g. 90061 gives "1day 1hour 1min 1sec" and
        /// 59 gives "59sec"; days are not capped, so the largest count shows about 49710 days.
        /// </summary>
        public static string DecodeTotalSec(IEnumerable<byte> byteValue)
        {
            byte[] dataBytes = byteValue.ToArray();
            var dataValue = BitConverter.ToUInt32(dataBytes, 0);
            var t = TimeSpan.FromSeconds(dataValue);
            var format = t.Days > 0 ? "{0}day {1}hour {2}min {3}sec" : (t.Hours > 0 ? "{1}hour {2}min {3}sec" : (t.Minutes > 0 ? "{2}min {3}sec" : "{3}sec"));
            return string.Format(format, t.Days, t.Hours, t.Minutes, t.Seconds);
        }

        /// <summary>
        /// The exception fallback makes any byte of 0x80 or above throw a DecoderFallbackException
        /// instead of turning into '?'. Only trailing white space, such as space padding, is
        /// removed.
        /// </summary>
        public static string DecodeToString(IEnumerable<byte> byteValue)
        {
            var encoding = Encoding.GetEncoding("us-ascii", new EncoderExceptionFallback(), new DecoderExceptionFallback());
            var ret = new string(encoding.GetChars(byteValue.ToArray()));
            return ret.TrimEnd();
        }
        
        /// <summary>
        /// Maps single-bit masks of module 1's error word to messages; each entry is tested on its
        /// own, so several set bits give several lines, and bits with no entry are never reported.
        /// </summary>
        private static Dictionary<ulong, string> module1_RecordMessageDictionary = new Dictionary<ulong, string>()
                                                                                      {
                                                                                          {0x8000000000000000, "AL.01 Module1:C sensor frequency(fc) is outside range"},
                                                                                          {0x4000000000000000, "AL.01 Module1:R sensor frequency(fr) is outside range"},
                                                                                          {0x2000000000000000, "AL.01 Module1:CAP.temperature sensor failure"},
                                                                                          {0x1000000000000000, "AL.01 Module1:CAP.EERPROM is not writable or SUM failure occurs"},
                                                                                          {0x0800000000000000, "AL.01 Module1:CAP.EERPROM Version no. is invalid"},
                                                                                          {0x0400000000000000, "AL.02 Module1:AMP.temperature sensor failure"},
                                                                                          {0x0200000000000000, "AL.02 Module1:AMP.EERPROM is not writable or SUM failure occurs"},
                                                                                          {0x0100000000000000, "AL.02 Module1:AMP.EERPROM Version no. is invalid"},
                                                                                          {0x0080000000000000, "AL.02 Module1:F1 circuit failure"},
                                                                                          {0x0040000000000000, "AL.02 Module1:G/A communication failure"},
                                                                                          {0x0020000000000000, "AL.01 Module1:C sensor stops oscillating"},
                                                                                          {0x0010000000000000, "AL.02 Module1:deltaT circuit failure (C sensor)"},
                                                                                          {0x0008000000000000, "AL.02 Module1:deltaT circuit failure (R sensor)"},
                                                                                          {0x0002000000000000, "AL.01 Module1:R sensor stops oscillating"},
                                                                                          {0x0004000000000000, "NO DEVICE ID"},
                                                                                          {0x0001000000000000, "AL.02 Module1:reverse calculation failure"},
                                                                                          {0x0000800000000000, "AL.10 Module1:Input pressure is outside limit"},
                                                                                          {0x0000400000000000, "AL.11 Module1:Static pressure is outside limit"},
                                                                                          {0x0000200000000000, "AL.12 Module1:Capsule temperature is outside range"},
                                                                                          {0x0000100000000000, "AL.13 Module1:Amp temperature is outside range"},
                                                                                          {0x0000008000000000, "AL.30 Module1:Input pressure is outside specified range"},
                                                                                          {0x0000004000000000, "AL.31 Module1:Static pressure is outside specified range"},
                                                                                          {0x0000000080000000, "AL.35 Module1:Input pressure high alarm"},
                                                                                          {0x0000000040000000, "AL.36 Module1:Input pressure low alarm"},
                                                                                          {0x0000000020000000, "AL.37 Module1:Static pressure high alarm"},
                                                                                          {0x0000000010000000, "AL.38 Module1:Static pressure low alarm"},
                                                                                          {0x0000000008000000, "AL.39 Module1:Capsule temperature high alarm"},
                                                                                          {0x0000000004000000, "AL.40 Module1:Capsule temperature low alarm"},
                                                                                          {0x0000000000800000, "AL.50 Module1:P.LRV is outside range"},
                                                                                          {0x0000000000400000, "AL.51 Module1:P.URV is outside range"},
                                                                                          {0x0000000000200000, "AL.52 Module1:P.SPAN is outside range"},
                                                                                          {0x0000000000100000, "AL.53 Module1:P.SPAN trim value is outside range"},
                                                                                          {0x0000000000080000, "AL.53 Module1: P.ZERO trim value is outside range"},
                                                                                          {0x0000000000040000, "AL.54 Module1:SP.LRV is outside range"},
                                                                                          {0x0000000000020000, "AL.54 Module1:SP.URV is outside range"},
                                                                                          {0x0000000000010000, "AL.54 Module1:SP.SPAN is outside range"},
                                                                                          {0x0000000000008000, "AL.55 Module1:SP.SPAN trim value is outside range"},
                                                                                          {0x0000000000004000, "AL.55 Module1:SP.ZERO trim value is outside range"},
                                                                                          {0x0000000000000800, "AL.60 Module1:Signal Characterizer configuration error"},
                                                                                          {0x0000000000000100, "AL.79 Module1:Displayed value is outside range"},
                                                                                          {0x0000000400000000, "AL.87,88 or 89 Advanced Diag Fail."},
                                                                                          {0x0000000002000000, "AL.91 Device variable simulation mode"},
                                                                                          {0x0000000001000000, "AL.92 Status simulation mode"},

                                                                                      };

        /// <summary>
        /// Same layout for module 2's error word; a bit can carry a different message here than in
        /// the module 1 table.
        /// </summary>
        private static Dictionary<ulong, string> module2_RecordMessageDictionary = new Dictionary<ulong, string>()
                                                                                      {
                                                                                          {0x8000000000000000, "AL.03 Module2:C sensor frequency(fc) is outside range"},
                                                                                          {0x4000000000000000, "AL.03 Module2:R sensor frequency(fr) is outside range"},
                                                                                          {0x2000000000000000, "AL.03 Module2:CAP.temperature sensor failure"},
                                                                                          {0x1000000000000000, "AL.03 Module2:CAP.EERPROM is not writable or SUM failure occurs"},
                                                                                          {0x0800000000000000, "AL.03 Module2:CAP.EERPROM Version no. is invalid"},
                                                                                          {0x0400000000000000, "AL.04 Module2:AMP.temperature sensor failure"},
                                                                                          {0x0200000000000000, "AL.04 Module2:AMP.EERPROM is not writable or SUM failure occurs"},
                                                                                          {0x0100000000000000, "AL.04 Module2:AMP.EERPROM Version no. is invalid"},
                                                                                          {0x0080000000000000, "AL.04 Module2:F1 circuit failure"},
                                                                                          {0x0040000000000000, "AL.04 Module2:G/A communication failure"},
                                                                                          {0x0020000000000000, "AL.03 Module2:C sensor stops oscillating"},
                                                                                          {0x0002000000000000, "AL.03 Module2:R sensor stops oscillating"},
                                                                                          {0x0001000000000000, "AL.04 Module2:reverse calculation failure"},
                                                                                          {0x0000000800000000, "AL.04 Module2:revision error"},
                                                                                          {0x0000000100000000, "AL.05 Madule2:No response from module2"},
                                                                                          {0x0000000200000000, "AL.06 Module2:Inter communication error"},
                                                                                          {0x0000400000000000, "AL.14 Module2:Static pressure is outside limit"},
                                                                                          {0x0000200000000000, "AL.15 Module2:Capsule temperature is outside range"},
                                                                                          {0x0000004000000000, "AL.32 Module2:Static pressure is outside specified range"},
                                                                                          {0x0000000020000000, "AL.41 Module2:Static pressure high alarm"},
                                                                                          {0x0000000010000000, "AL.42 Module2:Static pressure low alarm"},
                                                                                          {0x0000000008000000, "AL.43 Module2:Capsule temperature high alarm"},
                                                                                          {0x0000000004000000, "AL.44 Module2:Capsule temperature low alarm"},
                                                                                          {0x0000000000040000, "AL.56 Module2:SP.LRV is outside range"},
                                                                                          {0x0000000000020000, "AL.56 Module2:SP.URV is outside range"},
                                                                                          {0x0000000000010000, "AL.56 Module2:SP.SPAN is outside range"},
                                                                                          {0x0000000000008000, "AL.57 Module2:SP.SPAN trim value is outside range"},
                                                                                          {0x0000000000004000, "AL.57 Module2:SP.ZERO trim value is outside range"},
                                                                                          {0x0000000000000400, "Module2:Fixed mode"},
                                                                                      };


        /// <summary>
        /// Unlike IndentErrorRecord, a zero mask gives an empty string here, not "No Error".
        /// </summary>
        public static string GetErrorRecordMessage_Module1(ulong value)
        {
            return GetErrorRecoedMessage(module1_RecordMessageDictionary, value);
        }
        public static string GetErrorRecordMessage_Module2(ulong value)
        {
            return GetErrorRecoedMessage(module2_RecordMessageDictionary, value);
        }
        /// <summary>
        /// Tests the mask against every key and appends each match indented by two spaces and ended
        /// with Environment.NewLine, in the dictionary's enumeration order; e.g. 0x00C0000000000000
        /// with the module 1 table gives the F1 circuit and G/A communication lines.
        /// </summary>
        private static string GetErrorRecoedMessage(Dictionary<ulong, string> dic, ulong value)
        {
            var builder = new StringBuilder();
            foreach (var kv in dic)
            {
                if ((value & kv.Key) != 0)
                {
                    builder.AppendLine("  " + kv.Value);
                }
            }
            return builder.ToString();
        }

    }
}
