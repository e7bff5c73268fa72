/*
 * Converts between raw device byte buffers and typed DataValue objects. Parse picks a decoder from
 * the parameter's ParameterValueType and reads from byteCounter onward, and
 * GetDataArrayFromDataValue goes the other way using the value's Datatype. Integers, unsigned
 * values and floats are big-endian in the buffer, while the Date and DateTime decoders build their
 * tick counts little-endian. The class holds no state and every member is static.
 */
using System;
using System.Linq;
using System.Text;
using Welbetor.IA.Dtm.AdvanceFunction.DataTypes;
using Welbetor.IA.FlowNavigator.FF.Datatypes;

namespace Welbetor.IA.FlowNavigator.FF
{
    internal class DeviceDataParser
    {
        /// <param name="dataLen">If the parameter type is Int, this value is used to get n number of bytes from byteArray, starting at byteCounter. Otherwise not used.</param>
        internal static DataValue Parse(byte[] byteArray, FFParameterInfo pInfo, Int16 dataLen, Int16 byteCounter = 0)
        {
            DataValue dValue = null;

            // A null buffer or parameter info gives null rather than an exception, so callers must
            // check the result.
            if (byteArray == null || pInfo == null)
            {
                return null;
            }
            switch ((ParameterValueType)pInfo.Type)
            {
                case ParameterValueType.Date:
                    return ParseDateData(byteArray, byteCounter);
                    

                case ParameterValueType.DateTime:
                    return ParseDateTimeData(byteArray, byteCounter);
                    

                case ParameterValueType.Int:
                    var intValue = ParseIntData(byteArray, dataLen, byteCounter);
                    // Sign-extends integers of one to three bytes whose top bit is set by
                    // subtracting 2^(8*dataLen). For example, with dataLen 2, {0xFF, 0xFE} parses
                    // as 65534, and 65534 - 65536 gives -2. Four-byte values are already signed by
                    // Convert.ToInt32.
                    if (dataLen > 0 && dataLen < 4 && (byteArray[byteCounter] & 0x80) != 0)
                        intValue.Value -= 1 << (8 * dataLen);
                    return intValue;
                case ParameterValueType.Enum:
                    // Enum indexes use the same big-endian read as Int but are never
                    // sign-extended.
                    return ParseIntData(byteArray, dataLen, byteCounter);
                    

                case ParameterValueType.UInt32:
                    return ParseUintData(byteArray, byteCounter);
                    

                case ParameterValueType.Float:
                    var floatValue = ByteArrayToFloat(byteArray, byteCounter);
                    dValue = new FloatValue(floatValue);
                    break;
                case ParameterValueType.String:
                    return ParseStringData(byteArray, byteCounter);
                    
                case ParameterValueType.Byte:
                    // Wraps the whole buffer, so byteCounter and dataLen play no part in this
                    // case.
                    return new BinaryByteArrayValue(byteArray); 
            }

            // Only the Float case reaches here with a value; any type the switch does not match
            // returns null.
            return dValue;
        }

        internal static byte[] GetDataArrayFromDataValue(DataValue value, short length)
        {
            if (value == null)
            {
                return null;
            }
            switch (value.Datatype)
            {
                case Datatype.Float:
                    var datafloat = BitConverter.GetBytes((value as FloatValue).Value);
                    // BitConverter gives host byte order, so on little-endian hosts the bytes are
                    // reversed to the big-endian layout that ByteArrayToFloat reads back.
                    if (BitConverter.IsLittleEndian)
                    {
                        Array.Reverse(datafloat);
                    }
                    return datafloat.Take(4).ToArray();

                case Datatype.String:
                    {
                        // Encodes as ASCII with no zero terminator, unlike ParseStringData, which
                        // stops at the first zero byte.
                        return Encoding.ASCII.GetBytes((value as StringValue).Value);
                    }

                case Datatype.Enumerator:
                    return ProcessIntegralByteArray(BitConverter.GetBytes((value as EnumValue).Value.Index), length);

                case Datatype.BinaryByteArray:
                    return (value as BinaryByteArrayValue).Value;

                case Datatype.Int:
                    // For example, Value 258 with length 2 gives {02, 01, 00, 00} from GetBytes,
                    // then {02, 01}, then {01, 02} after ProcessIntegralByteArray, which matches
                    // what ParseIntData reads.
                    return ProcessIntegralByteArray(BitConverter.GetBytes((value as IntValue).Value), length);

                case Datatype.UInt:
                    return ProcessIntegralByteArray(BitConverter.GetBytes((value as UIntValue).Value), length);

                default:
                    break;
            }
            return null;
        }
        private static byte[] ProcessIntegralByteArray(byte[] numericArray, Int16 dataLen)
        {
           if (numericArray == null)
           {
              return numericArray;
           }
           byte[] dataArray = new byte[dataLen];
           // Keeps the first dataLen bytes of the host-order array, which on little-endian hosts
           // are the low-order bytes. Reversing them puts the most significant byte first.
           dataArray = numericArray.Take(dataLen).ToArray();
           Array.Reverse(dataArray);
           return dataArray; 
        }

        private static IntValue ParseIntData(byte[] data, Int32 dataLen, int counter)
        {
            if (data == null)
            {
                return null;
            }

            string dataBytes = string.Empty;
            // Reads from index counter of data, and throws IndexOutOfRangeException if
            // counter + dataLen exceeds data.Length.
            for (Int32 i = 0; i < dataLen; i++)
            {
                dataBytes += string.Format("{0:x2}", data[counter + i]);
            }            
            IntValue intVal = new IntValue();
            {                
                // The hex string holds the dataLen bytes from counter in order, so data is read
                // big-endian: {0x01, 0x02} gives "0102", which is 258. Convert.ToInt32 accepts at
                // most eight hex digits, so dataLen must be between 1 and 4.
                intVal.Value = Convert.ToInt32(dataBytes, 16);
            }

            return intVal;
        }
        private static UIntValue ParseUintData(byte[] data, int counter)
        {
            if (data == null)
            {
                return null;
            }

            UIntValue uintData = new UIntValue();           
            // Reads four bytes big-endian, so {0x00, 0x00, 0x01, 0x00} gives 256. It throws
            // IndexOutOfRangeException when fewer than four bytes follow counter.
            uintData.Value = (UInt32)((data[counter] << 24) + (data[counter + 1] << 16) + (data[counter + 2] << 8) + data[counter + 3]);

            return uintData;
        }
        private static StringValue ParseStringData(byte[] data, int counter)
        {
            if (data == null)
            {
                return null;
            }
            string dataString = string.Empty;
            string character = string.Empty;

            // Stops at the buffer end when no zero byte is found, so a string without a terminator
            // takes every byte from counter onward.
            for (int i = 0; counter + i < data.Length; i++)
            {
                //breaks when 0 encounters as the contents will always be ASCII characters
                if (0 == (data[counter + i]))
                {
                    break;
                }
                character = Encoding.ASCII.GetString(data, counter + i, 1);
                dataString += character;
            }
            
            return new StringValue(dataString);
        }
        private static DateTimeValue ParseDateTimeData(byte[] data, int counter)
        {
            if (data == null)
            {
                return null;
            }
            // Builds a 56-bit tick count from seven bytes, with the lowest-order byte at counter,
            // and uses it directly as DateTime ticks.
            UInt64 ticks = ((UInt64)data[counter + 6] << 48) + ((UInt64)data[counter + 5] << 40) + ((UInt64)data[counter + 4] << 32) + ((UInt64)data[counter + 3] << 24) + ((UInt64)data[counter + 2] << 16) + ((UInt64)data[counter + 1] << 8) + data[counter];
            
            return new DateTimeValue(new DateTime((long)ticks));
        }
        private static DateTimeValue ParseDateData(byte[] data, int counter)
        {
            if (data == null)
            {
                return null;
            }
            // Builds the tick count from three bytes, least significant first, so the value is at
            // most 0xFFFFFF ticks.
            UInt32 ticks = (UInt32)((data[counter + 2] << 16) + (data[counter + 1] << 8) + data[counter]);

            return new DateTimeValue(new DateTime((long)ticks));
        }
        private static float ByteArrayToFloat(byte[] byteArray, int startIndex)
        {
            if (byteArray == null)
            {
                return 0.0f;
            }

            byte[] byteFloat = new byte[4];
            try
            {
                if (BitConverter.IsLittleEndian)
                {
                    byteFloat[0] = byteArray[startIndex + 3];
                    byteFloat[1] = byteArray[startIndex + 2];
                    byteFloat[2] = byteArray[startIndex + 1];
                    byteFloat[3] = byteArray[startIndex];
                }
                else
                {
                    Array.Copy(byteArray, startIndex, byteFloat, 0, 4);
                }
            }
            catch
            {
                return 0.0f;
            }

            // byteFloat now holds the four source bytes in host order, so the source is read as a
            // big-endian IEEE single.
            return BitConverter.ToSingle(byteFloat, 0);
        }
  
    }
}
