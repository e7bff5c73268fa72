using System;
using System.Linq;
using System.Collections;
using Welbetor.IA.AdvFunc.FF.Datatypes;
using Welbetor.IA.Dtm.AdvanceFunction.DataTypes;
using System.Text;
using System.Collections.Generic;
using Fdt.Datatypes;

namespace Welbetor.IA.AdvFunc.FF
{
    class DeviceDataParser
    {
        /// <summary>
        /// Parses the data array byte[] to corresponding DataValue based on ParameterValue type.
        /// </summary>
        /// <param name="byteArray">array to be parsed</param>
        /// <param name="pInfo"> Variable details of parameter</param>
        /// <param name="dataLen">the length of the data to be read</param>
        /// <param name="byteCounter">position in the array where the data starts</param>
        /// <returns>notifies with the updated device variable details</returns>
        internal static Dtm.AdvanceFunction.DataTypes.DataValue Parse(byte[] byteArray, FFParameterInfo pInfo, short dataLen, short byteCounter = 0)
        {
            DataValue val = null;
            if (byteArray == null || pInfo == null)
                return null;

            // Float is the only case that falls through to the final return. Unknown types return
            // null.
            switch (pInfo.Type)
            {
                case ParameterValueType.Date:
                    return ParseDateData(byteArray, byteCounter);
                case ParameterValueType.DateTime:
                    return ParseDateTimeData(byteArray, byteCounter);
                case ParameterValueType.Int:
                    return ParseIntData(byteArray, dataLen, byteCounter);
                case ParameterValueType.UInt32:
                    return ParseUintData(byteArray, byteCounter);
                case ParameterValueType.UInt8:
                    return ParseUint8Data(byteArray, byteCounter);
                case ParameterValueType.UInt16:
                    return ParseUint16Data(byteArray, byteCounter);
                case ParameterValueType.Short:
                    return ParseShortData(byteArray, byteCounter);
                case ParameterValueType.Float:
                    float value = ByteArrayToFloat(byteArray, byteCounter);
                    val = new FloatValue(value);
                    break;
                case ParameterValueType.ByteArray:
                    // Byte data is taken from the start of the array, and byteCounter is ignored.
                    return new BinaryByteArrayValue(byteArray.Take(dataLen).ToArray());
                case ParameterValueType.Byte:
                    return new BinaryByteArrayValue(byteArray.Take(dataLen).ToArray());
                case ParameterValueType.String:
                    return ParseStringData(byteArray, byteCounter);
                case ParameterValueType.BitArray:
                    return ParseBitArrayData(byteArray, dataLen);
                case ParameterValueType.Enum:
                    return ParseEnumData(byteArray, dataLen);
                default:
                    break;
            }
            return val;
        }

        private static DataValue ParseEnumData(byte[] byteArray, int dataLen)
        {
            // The enum value arrives big-endian. Reversing it and padding the high end with zeros
            // to four bytes gives a little-endian UInt32. For example, 01 02 gives 0x0102. More
            // than four bytes would put the extra ones out of range of ToUInt32.
            List<byte> intArray = byteArray.Take(dataLen).Reverse().ToList();
            while(intArray.Count<4)
                intArray.Add(0);
            return new EnumValue(new EnumEntry(BitConverter.ToUInt32(intArray.ToArray(), 0),""));
        }

        private static BinaryBitArrayValue ParseBitArrayData(byte[] data, int dataLen)
        {
            if (data == null)
            {
                return null;
            }

            byte[] bytes = data.Take(dataLen).ToArray();

            // Mirrors each byte so that bit 0 of the BitArray matches the most significant bit of
            // the device byte. For example, 0x80 becomes 0x01.
            ReverseByte8Bit(bytes);

            return new BinaryBitArrayValue(new BitArray(bytes));
        }
        private static void ReverseByte8Bit(byte[] bytes)
        {
            for (int i = 0; i < bytes.Length; i++)
            {
                int b = bytes[i];
                int reversed = 0x00;
                for (int j = 0; j < 8; j++)
                {
                    int mask = (1 << (7 - j));
                    if ((b & mask) != 0)
                    {
                        reversed = reversed | (1 << j);
                    }
                }
                bytes[i] = (byte)reversed;
            }

        }
        /// <summary>
        /// Gets the data array of byte from the passed DataValue and length
        /// </summary>
        /// <param name="value">The variable data value whose byte array is requested.</param>
        /// <param name="length">Length of the data.</param>
        /// <returns>Corresponding byte array of the passed variable data.</returns>
        internal static byte[] GetDataArrayFromDataValue(DataValue value, short length)
        {
            if (value == null)
            {
                return null;
            }
            switch (value.Datatype)
            {
                case Dtm.AdvanceFunction.DataTypes.Datatype.Int:
                    return ProcessIntegralByteArray(BitConverter.GetBytes(((IntValue)value).Value), length);
                case Dtm.AdvanceFunction.DataTypes.Datatype.UInt:
                    return ProcessIntegralByteArray(BitConverter.GetBytes(((UIntValue)value).Value), length);
                case Dtm.AdvanceFunction.DataTypes.Datatype.Float:
                    byte[] floatValue = BitConverter.GetBytes(((FloatValue)value).Value);
                    if (BitConverter.IsLittleEndian)
                        Array.Reverse(floatValue);
                    // After the reversal the array holds the float in big-endian order, as
                    // ByteArrayToFloat expects when reading.
                    return floatValue.Take(4).ToArray();
                case Dtm.AdvanceFunction.DataTypes.Datatype.BinaryBitArray:
                    // Only whole bytes are written. Any bits beyond a multiple of 8 are dropped,
                    // and fewer than 8 bits give an empty array.
                    byte[] bytes = new byte[((BinaryBitArrayValue)value).Value.Length / 8];
                    ((BinaryBitArrayValue)value).Value.CopyTo(bytes, 0);
                    // BitArray puts index 0 at the least significant bit, while the device numbers
                    // bits from the most significant end. The reversal undoes the one applied in
                    // ParseBitArrayData.
                    ReverseByte8Bit(bytes);
                    return bytes;
                case Dtm.AdvanceFunction.DataTypes.Datatype.DateTime:
                    return ProcessDateTimeByteArray(((DateTimeValue)value).Value, length);
                case Dtm.AdvanceFunction.DataTypes.Datatype.String:
                    byte[] charValue = Encoding.ASCII.GetBytes(((StringValue)value).Value);
                    // A string shorter than dataLen is filled up with zero bytes to dataLen, the
                    // parameter's length (an empty one clears the device field).
                    if (charValue.Length < length) Array.Resize(ref charValue, length);
                    return charValue;
                case Dtm.AdvanceFunction.DataTypes.Datatype.BinaryByteArray:
                    return ((BinaryByteArrayValue)value).Value;
                case Dtm.AdvanceFunction.DataTypes.Datatype.Enum:
                    return ProcessIntegralByteArray(BitConverter.GetBytes(((EnumValue)value).Value.Index), length);
            }
            return null;
        }

        /// <summary>
        /// Process the Date and Time value to get its byte array.
        /// </summary>
        /// <param name="dateTime">Date and time value.</param>
        /// <param name="length">Length of the date and time value comprised of ms field, Minutes field, Hours field, days field, Month field, year field.</param>
        /// <returns></returns>
        private static byte[] ProcessDateTimeByteArray(DateTime dateTime, short length)
        {
            int year = dateTime.Year - 2000;
            int month = dateTime.Month;
            int date = dateTime.Day;
            int day = (int)dateTime.DayOfWeek;
            int hh = dateTime.Hour;
            int mm = dateTime.Minute;
            int ss = dateTime.Second;
            int ms = dateTime.Millisecond;
            int dummy = 0;

            // Writes seven bytes in the same layout that ParseDateTimeData reads. These are
            // milliseconds of the minute (high byte, then low byte), minute, hour, day of month
            // with the weekday in bits 5-7, month, and year minus 2000. For example, 12:30:15.250
            // gives 15250 = 0x3B92.
            return new byte[] {
                (byte)(((ss * 1000) + ms) / 256),
                (byte)(((ss * 1000) + ms) % 256),
                (byte)(mm & 0x3F),
                (byte)((hh & 0x1F) | (dummy << 7)),
                (byte)((date & 0x1F) + ((day & 0x7) << 5)),
                (byte)(month & 0x3F),
                (byte)(year)
            };
        }

        /// <summary>
        /// Process the numberic Value bytes to get the byte array.
        /// </summary>
        /// <param name="numericArray">byte array of the numeric value.</param>
        /// <param name="dataLen">length of the parameter.</param>
        /// <returns>Processed numeric byte array.</returns>
        private static byte[] ProcessIntegralByteArray(byte[] numericArray, short dataLen)
        {
            if (numericArray == null)
                return numericArray;

            byte[] result = new byte[dataLen];
            // The numeric bytes come from BitConverter in little-endian order. Taking the first
            // dataLen bytes keeps the least significant ones, and reversing them gives big-endian.
            // For example, int 0x01020304 with length 2 gives 03 04.
            result = numericArray.Take(dataLen).ToArray();
            Array.Reverse(result);

            return result;
        }

        /// <summary>
        /// Parses integer data from byte array.
        /// </summary>
        /// <param name="data">byte array to be parsed</param>
        /// <param name="dataLen">length of the data to be parsed</param>
        /// <returns>notifies with the updated device variable value</returns>
        private static IntValue ParseIntData(byte[] data, int dataLen, int counter)
        {
            if (data == null)
            {
                return null;
            }

            string hexNumber = string.Empty;

            // Reads from index counter. More than 4 bytes, or a value of 0x80000000
            // and above, overflows Int32, and Convert.ToInt32 then throws or wraps. A dataLen of 0
            // gives an empty string, which makes Convert throw.
            for (int i = 0; i < dataLen; i++)
            {
                hexNumber = hexNumber + string.Format("{0:x2}", data[counter + i]);
            }

            int parsed = Convert.ToInt32(hexNumber, 16);
            if (dataLen > 0 && dataLen < 4 && (data[counter] & 0x80) != 0)
                parsed -= 1 << (8 * dataLen);
            IntValue intValue = new IntValue
            {
                Value = parsed
            };
            return intValue;
        }

        /// <summary>
        /// Parses UnSigned Integer data from byte array.
        /// </summary>
        /// <param name="data">byte array to be parsed</param>
        /// <param name="counter">The number of bytes processed in byte array.</param>
        /// <returns>notifies with the updated device variable value</returns>
        private static UIntValue ParseUintData(byte[] data, int counter)
        {
            if (data == null)
            {
                return null;
            }

            UIntValue uintValue = new UIntValue
            {
                Value = ((UInt32)data[counter] << (3 * 8) | (UInt32)data[counter + 1] << (2 * 8) | (UInt32)data[counter + 2] << (1 * 8) | (UInt32)data[counter + 3])
            };

            return uintValue;
        }

        /// <summary>
        /// Parses Unsigned int8 integer from the byte array.
        /// </summary>
        /// <param name="data">The byte array to be parsed.</param>
        /// <param name="counter">The number of bytes processed in byte array.</param>
        /// <returns>returns updated uint value</returns>
        private static UIntValue ParseUint8Data(byte[] data, int counter)
        {
            if (data == null)
            {
                return null;
            }

            UIntValue uintValue = new UIntValue
            {
                Value = (UInt32)(data[counter])
            };
            return uintValue;
        }

        /// <summary>
        /// Parses Unsigned int16 integer from the byte array.
        /// </summary>
        /// <param name="data">The byte array to be parsed.</param>
        /// <param name="counter">The number of bytes processed in byte array.</param>
        /// <returns>returns updated uint value</returns>
        private static UIntValue ParseUint16Data(byte[] data, int counter)
        {
            if (data == null)
            {
                return null;
            }

            UIntValue uintValue = new UIntValue
            {
                Value = ((UInt32)data[counter] << 8 | (UInt32)data[counter + 1])
            };
            return uintValue;
        }

        /// <summary>
        /// Parses integer from the byte array.
        /// </summary>
        /// <param name="data">The byte array to be parsed.</param>
        /// <param name="counter">The number of bytes processed in byte array.</param>
        /// <returns>returns updated uint value</returns>
        private static UIntValue ParseShortData(byte[] data, int counter)
        {
            if (data == null)
            {
                return null;
            }

            UIntValue uintValue = new UIntValue
            {
                Value = ((UInt32)data[counter] << 8 | (UInt32)data[counter + 1])
            };

            return uintValue;
        }

        /// <summary>
        /// Parses byte data from byte array.
        /// </summary>
        /// <param name="data">The byte array to be parsed.</param>
        /// <param name="counter">The number of bytes processed in byte array.</param>
        /// <returns>returns updated uint string</returns>
        private static UIntValue ParseByteData(byte[] data, int counter)
        {
            if (data == null)
            {
                return null;
            }

            UIntValue uintValue = new UIntValue
            {
                Value = data[counter]
            };

            return uintValue;
        }

        /// <summary>
        /// Parses string from byte array
        /// </summary>
        /// <param name="data">The byte array to be parsed.</param>
        /// <param name="counter">The number of bytes processed in byte array.</param>
        /// <returns>returns updated uint string</returns>
        private static StringValue ParseStringData(byte[] data, int counter)
        {
            if (data == null)
            {
                return null;
            }

            string receivedData = "";
            // Reads ASCII up to the first zero byte or the end of the array, whichever comes
            // first. Bytes of 0x80 and above decode as '?'.
            for (int i = 0; counter + i < data.Length; i++)
            {
                if (data[counter + i] == 0) break;
                var byteCharacterData = Encoding.ASCII.GetString(data, counter + i, 1);
                receivedData += byteCharacterData;
            }
            return new StringValue(receivedData);
        }

        /// <summary>
        /// Parses Date and Time value from byte array
        /// </summary>
        /// <param name="data">The byte array to be parsed.</param>
        /// <param name="counter">The number of bytes processed in byte array.</param>
        /// <returns>returns updated Date time value</returns>
        private static DateTimeValue ParseDateTimeData(byte[] data, int counter)
        {
            if (data == null)
            {
                return null;
            }

            // A buffer shorter than 8 bytes is padded with zero bytes up to 8. The
            // byteCounter offset is not applied, so the value is always read from the start of the
            // array.
            byte[] newData = new byte[8];
            Array.Copy(data, newData, Math.Min(8, data.Length));
            // Date value
            UInt64 hexNumber = BitConverter.ToUInt64(newData, 0);
            // BitConverter reads the eight bytes little-endian, so the byte at offset 6 becomes
            // bits 48-55. This makes the last byte the year, offset from 2000.
            UInt64 year = (hexNumber & 0xFF000000000000) >> 48;
            UInt64 month = (hexNumber & 0xFF0000000000) >> 40;
            // Only the low five bits of the day byte are kept. The upper bits appear to hold the
            // weekday, the same way ProcessDateTimeByteArray packs it.
            UInt64 day = (hexNumber & 0x1F00000000) >> 32;
            UInt64 hh = (hexNumber & 0x1F000000) >> 24;
            UInt64 mm = (hexNumber & 0xFF0000) >> 16;
            // The first two bytes are combined high byte first into whole milliseconds of the
            // minute, then split into seconds and milliseconds. For example, 0x75 0x32 gives
            // 30002, which is 30 s and 2 ms.
            UInt64 seconds = (((hexNumber & 0xFF) << 8) + ((hexNumber & 0xFF00) >> 8)) / 1000;
            UInt64 milliseconds = (((hexNumber & 0xFF) << 8) + ((hexNumber & 0xFF00) >> 8)) % 1000;


            // The DateTime constructor throws ArgumentOutOfRangeException if month is 0 or above
            // 12, if the day is 0 or past the end of the month, or if the minute is 60 or more. An
            // all-zero buffer therefore throws.
            DateTime dateTimeValue = new DateTime(
                (int)year + 2000,
                (int)month,
                (int)(day % 32),
                (int)(hh % 24),
                (int)(mm),
                (int)seconds,
                (int)milliseconds);
            return new DateTimeValue(dateTimeValue);
        }

        /// <summary>
        /// Parses Date value from byte array
        /// </summary>
        /// <param name="data">The byte array to be parsed.</param>
        /// <param name="counter">The number of bytes processed in byte array.</param>
        /// <returns>returns updated Date time value</returns>
        private static DateTimeValue ParseDateData(byte[] data, int counter)
        {
            if (data == null)
            {
                return null;
            }

            // A date is seven bytes; the eighth, which the masks below leave out, is filled with 0.
            byte[] newData = data.Take(7).Concat(new byte[1]).ToArray();
            // Date value
            UInt64 hexNumber = BitConverter.ToUInt64(newData, 0);
            UInt64 year = (hexNumber & 0xFF000000000000) >> 48;
            UInt64 month = (hexNumber & 0xFF0000000000) >> 40;
            UInt64 day = (hexNumber & 0x1F00000000) >> 32;
            UInt64 hh = (hexNumber & 0x1F000000) >> 24;
            UInt64 mm = (hexNumber & 0xFF0000) >> 16;
            UInt64 seconds = (((hexNumber & 0xFF) << 8) + ((hexNumber & 0xFF00) >> 8)) / 1000;
            UInt64 milliseconds = (((hexNumber & 0xFF) << 8) + ((hexNumber & 0xFF00) >> 8)) % 1000;


            DateTime dateTimeValue = new DateTime(
                (int)year + 2000,
                (int)month,
                (int)(day % 32),
                (int)(hh % 24),
                (int)(mm),
                (int)seconds,
                (int)milliseconds);
            return new DateTimeValue(dateTimeValue);
        }

        /// <summary>
        /// Reassembles a 4-byte big-endian IEEE 754 float from the stream. On little-endian hosts
        /// the bytes are copied in reverse, so bytes 40 49 0F DB give about 3.14159. Any index
        /// error returns 0 rather than throwing.
        /// </summary>
        private static float ByteArrayToFloat(byte[] byteArray, int startIndex)
        {
            if (byteArray == null)
                return 0;

            byte[] fourBytes = new byte[4];
            try
            {
                if (BitConverter.IsLittleEndian)
                {
                    fourBytes[0] = byteArray[startIndex + 3];
                    fourBytes[1] = byteArray[startIndex + 2];
                    fourBytes[2] = byteArray[startIndex + 1];
                    fourBytes[3] = byteArray[startIndex + 0];
                }
                else
                {
                    Array.Copy(byteArray, startIndex, fourBytes, 0, 4);
                }
            }
            catch
            {
                return 0;
            }

            return BitConverter.ToSingle(fourBytes, 0);
        }
    }
}
