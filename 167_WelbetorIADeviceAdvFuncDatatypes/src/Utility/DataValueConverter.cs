using Fdt.Datatypes;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using Welbetor.IA.Dtm.AdvanceFunction.DataTypes;
using Datatype = Welbetor.IA.Dtm.AdvanceFunction.DataTypes.Datatype;

namespace Welbetor.IA.Device.AdvFunc.Datatypes.Utility
{
    /// <summary>
    ///   Contains several static utility methods that convert the data values.
    /// </summary>
    public static class DataValueConverter
    {
        #region OperationMethods

        /// <summary>
        ///   Generate converted data value.
        /// </summary>
        /// <param name="originValue">
        ///   The origin value to be converted.
        /// </param>
        /// <param name="dataType">data type</param>
        /// <param name="dataSize">data size; left out, the whole value</param>
        /// <returns>converted data value</returns>
        public static DataValue ConvertToDataValue(DataValue originValue, Datatype dataType, int dataSize = Int32.MaxValue, bool isPacedASCII = false)
        {
            // Datatype values with no case fall through and return the same instance that was
            // passed in, not a new object.
            DataValue convertedData = originValue;
            switch (dataType)
            {
                case Datatype.Float:
                    convertedData = ConvertToFloat(originValue);
                    break;
                case Datatype.SignedByte:
                    convertedData = ConvertToSByte(originValue);
                    break;
                case Datatype.Byte:
                    convertedData = ConvertToByte(originValue);
                    break;
                case Datatype.UInt:
                    convertedData = ConvertToUInt(originValue, dataSize);
                    break;
                case Datatype.Int:
                    convertedData = ConvertToInt(originValue, dataSize);
                    break;
                case Datatype.ULong:
                    convertedData = ConvertToULong(originValue);
                    break;
                case Datatype.Long:
                    convertedData = ConvertToLong(originValue);
                    break;
                case Datatype.Enumerator:
                    convertedData = ConvertToEnumerator(originValue, dataSize);
                    break;
                case Datatype.ByteArray:
                    convertedData = ConvertToByteArray(originValue);
                    break;
                case Datatype.BitArray:
                    convertedData = ConvertToBitArray(originValue);
                    break;
                case Datatype.ASCIIString:
                    if (isPacedASCII)
                    {
                        convertedData = ConvertToPacedASCII(originValue);
                    }
                    else
                    {
                        convertedData = ConvertToASCIIString(originValue);
                    }
                    break;
                // Unlisted types are returned unchanged, which the default value of convertedData
                // provides.
                default: break;
            }
            return convertedData;
        }

        /// <summary>
        /// Generate converted data value.
        /// </summary>
        /// <param name="originValue"> The origin value to be converted.</param>
        /// <param name="dataType">data type</param>
        /// <param name="dataSize">data size</param>
        /// <param name="isPacedASCII"></param>
        /// <param name="isReverse"></param>
        /// <returns></returns>
        public static DataValue ConvertToDataValue(DataValue originValue, Datatype dataType, int dataSize, bool isPacedASCII, bool isReverse)
        {
            // As in the other overload, unlisted types return the original instance. isReverse
            // only affects plain ASCII strings.
            DataValue convertedData = originValue;
            switch (dataType)
            {
                case Datatype.Float:
                    convertedData = ConvertToFloat(originValue);
                    break;
                case Datatype.SignedByte:
                    convertedData = ConvertToSByte(originValue);
                    break;
                case Datatype.Byte:
                    convertedData = ConvertToByte(originValue);
                    break;
                case Datatype.UInt:
                    convertedData = ConvertToUInt(originValue, dataSize);
                    break;
                case Datatype.Int:
                    convertedData = ConvertToInt(originValue, dataSize);
                    break;
                case Datatype.ULong:
                    convertedData = ConvertToULong(originValue);
                    break;
                case Datatype.Long:
                    convertedData = ConvertToLong(originValue);
                    break;
                case Datatype.Enumerator:
                    convertedData = ConvertToEnumerator(originValue, dataSize);
                    break;
                case Datatype.ByteArray:
                    convertedData = ConvertToByteArray(originValue);
                    break;
                case Datatype.BitArray:
                    convertedData = ConvertToBitArray(originValue);
                    break;
                case Datatype.ASCIIString:
                    if (isPacedASCII)
                    {
                        convertedData = ConvertToPacedASCII(originValue);
                    }
                    else
                    {
                        // Only this path honors isReverse. Packed text ignores it.
                        convertedData = ConvertToASCIIString(originValue, isReverse);
                    }

                    break;
                default: break;
            }
            return convertedData;
        }
        #region ValueConvert
        /// <summary>
        /// Convert specified origin value to converted value.
        /// </summary>
        /// <param name="originValue">The value to be converted.</param>
        /// <returns>A converted value.</returns>
        private static DataValue ConvertToUInt(DataValue originValue, int dataSize)
        {
            // A value that is already typed is copied regardless of dataSize. Only raw bytes
            // depend on the size.
            if (originValue is UIntValue)
            {
                return new UIntValue((originValue as UIntValue).Value);
            }

            DataValue decodedData = null;
            // Only sizes 1, 2 and 4 are handled. Any other size returns null.
            switch (dataSize)
            {
                case 1:
                    decodedData = DecodeUInt8(originValue);
                    break;
                case 2:
                    decodedData = DecodeUInt16(originValue);
                    break;
                case 4:
                    decodedData = DecodeUInt32(originValue);
                    break;
            }

            return decodedData;
        }

        /// <summary>
        /// Convert specified origin value to converted value.
        /// </summary>
        /// <param name="originValue">The value to be converted.</param>
        /// <returns>A converted value.</returns>
        private static DataValue ConvertToInt(DataValue originValue, int dataSize)
        {
            if (originValue is IntValue)
            {
                return new IntValue((originValue as IntValue).Value);
            }

            DataValue decodedData = null;
            // Only sizes 1, 2 and 4 are handled. Any other size returns null.
            switch (dataSize)
            {
                case 1:
                    decodedData = DecodeInt8(originValue);
                    break;
                case 2:
                    decodedData = DecodeInt16(originValue);
                    break;
                case 4:
                    decodedData = DecodeInt32(originValue);
                    break;
            }

            return decodedData;
        }

        /// <summary>
        /// Convert specified origin value to BIT ENUMERATION or ENUMERATION value.
        /// </summary>
        /// <param name="originValue">
        /// The value to be converted.
        /// </param>
        /// <param name="dataSize"></param>
        /// <returns>
        /// A converted value.
        /// </returns>
        private static DataValue ConvertToEnumerator(DataValue originValue, int dataSize)
        {
            // An enum that is already typed is copied. Raw bytes and uints are decoded, and any
            // other type throws InvalidCastException.
            if (originValue is EnumValue)
            {
                return new EnumValue((originValue as EnumValue).Value);
            }

            if (originValue is BinaryByteArrayValue)
            {
                // With two arguments, overload resolution picks the two-parameter
                // DecodeEnumeratorValue, because C# prefers a candidate that omits no optional
                // parameter.
                var enumData = new EnumEntry(
                    DecodeEnumeratorValue((originValue as BinaryByteArrayValue).Value, dataSize), "");
                return new EnumValue(enumData);
            }

            if (originValue is UIntValue)
            {
                // BitConverter.GetBytes gives the four bytes of the uint in host order. Only the
                // first dataSize of them take part in the decode.
                EnumEntry enumData =
                    new EnumEntry(
                        DecodeEnumeratorValue(
                            BitConverter.GetBytes((originValue as UIntValue).Value),
                            dataSize,
                            false), "");
                return new EnumValue(enumData);
            }

            throw new InvalidCastException();
        }

        /// <summary>
        /// Decode Enumrator or Bit Enumeration Value.
        /// </summary>
        /// <param name="byteValue">
        /// A byte array that contains the Enumerated constant or Bit Enumeration Value.
        /// </param>
        /// <param name="dataSize"></param>
        /// <returns>
        /// The converted Enumrator or Bit Enumeration Value.
        /// </returns>
        public static uint DecodeEnumeratorValue(byte[] byteValue, int dataSize)
        {
            // Rounds dataSize up to a multiple of 4, because BitConverter.ToUInt32 needs four
            // bytes. For example, 1 or 3 gives 4 and 5 gives 8. Only the first four bytes of the
            // padded buffer are read.
            int size = (((dataSize - 1) / 4) + 1) * 4;
            byte[] temp = new byte[dataSize];

            // Copies at most dataSize bytes. Extra input bytes are ignored, and a shorter input
            // leaves the rest of temp as zero.
            for (int i = 0; i < byteValue.Length && i < dataSize; i++)
            {
                temp[i] = byteValue[i];
            }

            if (dataSize < 2)
            {
                if (BitConverter.IsLittleEndian)
                    Array.Reverse(temp);
            }

            // Array.Resize pads with zero bytes at the end. The decode reads in host byte order,
            // so on a little-endian host the given bytes are the low-order bytes: {0x34, 0x12}
            // with dataSize 2 gives 0x1234.
            Array.Resize(ref temp, size);

            return BitConverter.ToUInt32(temp, 0);
        }

        /// <summary>
        /// Decode Enumrator or Bit Enumeration Value.
        /// </summary>
        /// <param name="byteValue">
        /// A byte array that contains the Enumerated constant or Bit Enumeration Value.
        /// </param>
        /// <param name="dataSize"></param>
        /// <param name="isAsscii"></param>
        /// <returns>
        /// The converted Enumrator or Bit Enumeration Value.
        /// </returns>
        public static uint DecodeEnumeratorValue(byte[] byteValue, int dataSize, bool isAsscii = false)
        {
            // This starting value is returned only if neither branch assigns it. Both branches
            // assign it, so it never comes back as is.
            uint valueEnum = 0xFFFFFFFF;

            if (isAsscii)
            {
                //convert hex to int
                int dec = int.Parse(byteValue[0].ToString("X"), System.Globalization.NumberStyles.AllowHexSpecifier);
                byte[] bytes = new byte[1] { (byte)dec };
                // Convert.ToUInt32 of a one-character string throws FormatException unless that
                // character is a digit.
                valueEnum = System.Convert.ToUInt32(System.Convert.ToString(System.Text.Encoding.ASCII.GetString(bytes)));
            }
            else
            {
                // Same rounding as above: the buffer is widened to a multiple of four bytes so
                // that ToUInt32 can read it.
                int size = (((dataSize - 1) / 4) + 1) * 4;
                byte[] temp = new byte[dataSize];

                for (int i = byteValue.Length > dataSize ? dataSize : byteValue.Length, j = 0; j < i; j++)
                {
                    temp[j] = byteValue[j];
                }

                if (dataSize < 2)
                {
                    if (BitConverter.IsLittleEndian)
                        Array.Reverse(temp);
                }

                // Zero padding goes at the end. On a little-endian host the copied bytes therefore
                // form the low part of the result.
                Array.Resize(ref temp, size);
                valueEnum = BitConverter.ToUInt32(temp, 0);
            }

            return valueEnum;
        }
        /// <summary>
        /// Convert specified byte boolean value to BYTE value.
        /// </summary>
        /// <param name="originValue">
        /// The value to be converted.
        /// </param>
        /// <returns>
        /// A converted value.
        /// </returns>
        private static DataValue ConvertToByte(DataValue originValue)
        {
            if (originValue is BinaryByteArrayValue)
            {
                // Keeps only the first byte. An empty array throws IndexOutOfRangeException.
                return new BinaryByteArrayValue(new byte[] { (originValue as BinaryByteArrayValue).Value[0] });
            }

            if (originValue is UIntValue)
            {
                // Keeps byte 0 of the host-order encoding, which is the low byte on a
                // little-endian host: 0x1234 gives 0x34.
                return new BinaryByteArrayValue(new byte[] { BitConverter.GetBytes((originValue as UIntValue).Value)[0] });
            }

            throw new InvalidCastException();
        }

        /// <summary>
        /// Convert specified byte array value to byte array value.
        /// </summary>
        /// <param name="originValue">
        /// The value to be converted.
        /// </param>
        /// <returns>
        /// A converted value.
        /// </returns>
        private static DataValue ConvertToByteArray(DataValue originValue)
        {
            if (originValue is BinaryByteArrayValue)
            {
                // The value is wrapped in a new BinaryByteArrayValue.
                return new BinaryByteArrayValue((originValue as BinaryByteArrayValue).Value);
            }

            throw new InvalidCastException();
        }

        /// <summary>
        /// Convert specified bit array value to bit array value.
        /// </summary>
        /// <param name="originValue">
        /// The value to be converted.
        /// </param>
        /// <returns>
        /// A converted value.
        /// </returns>
        private static DataValue ConvertToBitArray(DataValue originValue)
        {
            if (originValue is BinaryBitArrayValue)
            {
                // The value is wrapped in a new BinaryBitArrayValue.
                return new BinaryBitArrayValue((originValue as BinaryBitArrayValue).Value);
            }
            else if (originValue is BinaryByteArrayValue)
            {
                // The BitArray(byte[]) constructor puts bit 0 of byte 0 first, the least
                // significant bit. Bit 8 is bit 0 of byte 1.
                return new BinaryBitArrayValue(new BitArray((originValue as BinaryByteArrayValue).Value));
            }

            throw new InvalidCastException();
        }

        /// <summary>
        /// Convert specified origin value to ASCII String value.
        /// </summary>
        /// <param name="originValue">The value to be converted.</param>
        /// <returns>A converted value.</returns>
        private static DataValue ConvertToASCIIString(DataValue originValue)
        {
            if (originValue is StringValue)
            {
                return new StringValue(((StringValue)originValue).Value);
            }
            else if (originValue is BinaryByteArrayValue)
            {
                var valueString = DecodeASCIIString((originValue as BinaryByteArrayValue).Value, false);
                return new StringValue(valueString);
            }
            else if (originValue is EnumValue)
            {
                // The enum index is written as uppercase hexadecimal with no prefix: 10 gives "A".
                return new StringValue(((EnumValue)originValue).Value.Index.ToString("X"));
            }
            else if (originValue is UIntValue)
            {
                // Written in decimal, unlike the enum branch.
                return new StringValue(((UIntValue)originValue).Value.ToString());
            }

            throw new InvalidCastException();
        }

        /// <summary>
        /// Convert specified origin value to ASCII String value.
        /// </summary>
        /// <param name="originValue">The value to be converted.</param>
        /// <returns>A converted value.</returns>
        private static DataValue ConvertToASCIIString(DataValue originValue, bool isReverse)
        {
            if (originValue is StringValue)
            {
                return new StringValue(((StringValue)originValue).Value);
            }
            else if (originValue is BinaryByteArrayValue)
            {
                return new StringValue(DecodeASCIIString((originValue as BinaryByteArrayValue).Value, isReverse));
            }
            else if (originValue is EnumValue)
            {
                // The enum index is written as uppercase hexadecimal, the same as in the
                // single-argument overload.
                return new StringValue(((EnumValue)originValue).Value.Index.ToString("X"));
            }
            else if (originValue is UIntValue)
            {
                return new StringValue(((UIntValue)originValue).Value.ToString());
            }

            throw new InvalidCastException();
        }

        /// <summary>
        /// Packed text is decoded from raw bytes, and a string is copied as is. Any other input
        /// type throws InvalidCastException.
        /// </summary>
        public static DataValue ConvertToPacedASCII(DataValue originValue)
        {
            if (originValue is StringValue)
            {
                return new StringValue(((StringValue)originValue).Value);
            }
            else if (originValue is BinaryByteArrayValue)
            {
                // The whole buffer length is passed as the byte count, and unpacking starts at
                // offset 0.
                string value = PackedASCIIConverter.UnpackAsciiString((originValue as BinaryByteArrayValue).Value.Count(), (originValue as DataValue<byte[]>).Value, 0);
                return new StringValue(value);
            }

            throw new InvalidCastException();
        }

        /// <summary>
        /// Convert specified origin value to Float value.
        /// </summary>
        /// <param name="originValue">
        /// The value to be converted.
        /// </param>
        /// <returns>
        /// A converted value.
        /// </returns>
        private static DataValue ConvertToFloat(DataValue originValue)
        {
            if (originValue is FloatValue)
            {
                return new FloatValue((originValue as FloatValue).Value);
            }

            if (originValue is BinaryByteArrayValue)
            {
                // Goes through DecodeFloat, so short buffers are zero-padded rather than rejected.
                float decodedValue = DecodeFloat((originValue as DataValue<byte[]>).Value);
                return new FloatValue(decodedValue);
            }

            throw new InvalidCastException();
        }

        /// <summary>
        /// Convert specified origin value to signed byte value.
        /// </summary>
        /// <param name="originValue">The value to be converted.</param>
        /// <returns>A converted value.</returns>
        private static DataValue ConvertToSByte(DataValue originValue)
        {
            if (originValue is SignedByteValue)
            {
                return new SignedByteValue((originValue as SignedByteValue).Value);
            }

            if (originValue is BinaryByteArrayValue)
            {
                // Reinterprets the byte as signed: 0xFF gives -1 and 0x80 gives -128.
                return new SignedByteValue((sbyte)(originValue as BinaryByteArrayValue).Value[0]);
            }

            // An unsupported input type returns null here, instead of throwing as the other
            // converters do.
            return null;
        }

        /// <summary>
        /// Decode uint8 value from the supplied DataValue object.
        /// </summary>
        /// <param name="originValue">
        /// The origin data type,this value cantains byte[] data.
        /// </param>
        /// <returns>
        /// Return uint8 value.
        /// </returns>
        private static DataValue DecodeUInt8(DataValue originValue)
        {
            if (originValue is UIntValue)
            {
                return new UIntValue((originValue as UIntValue).Value);
            }

            if (originValue is BinaryByteArrayValue)
            {
                // Only the first byte is read. An empty array throws IndexOutOfRangeException.
                return new UIntValue((UInt32)(originValue as BinaryByteArrayValue).Value[0]);
            }

            throw new InvalidCastException();
        }

        /// <summary>
        /// Decode Unit 16 value from the supplied DataValue object.
        /// </summary>
        /// <param name="originValue">
        /// The origin data type,this value cantains byte[] data.
        /// </param>
        /// <returns>
        /// Return uint16 ，transmit from UIntValue.
        /// </returns>
        private static DataValue DecodeUInt16(DataValue originValue)
        {
            if (originValue is UIntValue)
            {
                return new UIntValue((originValue as UIntValue).Value);
            }

            if (originValue is BinaryByteArrayValue)
            {
                // Reads the first two bytes in host order and ignores the rest. Fewer than two
                // bytes throws ArgumentException.
                return new UIntValue(BitConverter.ToUInt16((originValue as BinaryByteArrayValue).Value, 0));
            }

            throw new InvalidCastException();
        }

        /// <summary>
        /// Decode Int 8 value from the supplied DataValue object.
        /// </summary>
        /// <param name="originValue">
        /// The origin data type,this value cantains byte[] data.
        /// </param>
        /// <returns>
        /// Return int value.
        /// </returns>
        private static DataValue DecodeInt8(DataValue originValue)
        {
            if (originValue is IntValue)
            {
                return new IntValue((originValue as IntValue).Value);
            }

            if (originValue is BinaryByteArrayValue)
            {
                // The byte is sign-extended, so the result lies between -128 and 127: 0xFF
                // gives -1.
                return new IntValue((int)(sbyte)(originValue as BinaryByteArrayValue).Value[0]);
            }

            throw new InvalidCastException();
        }

        /// <summary>
        /// Decode Int 16 value from the supplied DataValue object.
        /// </summary>
        /// <param name="originValue">
        /// The origin data type,this value cantains byte[] data.
        /// </param>
        /// <returns>
        /// Return int value.
        /// </returns>
        private static DataValue DecodeInt16(DataValue originValue)
        {
            if (originValue is IntValue)
            {
                return new IntValue((originValue as IntValue).Value);
            }

            if (originValue is BinaryByteArrayValue)
            {
                // The short result is sign-extended: {0xFF, 0xFF} gives -1.
                return new IntValue((int)BitConverter.ToInt16((originValue as BinaryByteArrayValue).Value, 0));
            }

            throw new InvalidCastException();
        }

        /// <summary>
        /// Decode uint32 value from the supplied DataValue object.
        /// </summary>
        /// <param name="originValue">
        /// The origin data type,this value cantains byte[] data.
        /// </param>
        /// <returns>
        /// Return uint32 value.
        /// </returns>
        private static DataValue DecodeUInt32(DataValue originValue)
        {
            if (originValue is UIntValue)
            {
                return new UIntValue((originValue as UIntValue).Value);
            }

            if (originValue is BinaryByteArrayValue)
            {
                // Reads the first four bytes in host order. A shorter array throws
                // ArgumentException.
                return new UIntValue(BitConverter.ToUInt32((originValue as BinaryByteArrayValue).Value, 0));
            }

            throw new InvalidCastException();
        }

        /// <summary>
        /// Decode Int 32 value from the supplied DataValue object.
        /// </summary>
        /// <param name="originValue">
        /// The origin data type,this value cantains byte[] data.
        /// </param>
        /// <returns>
        /// Return int value.
        /// </returns>
        private static DataValue DecodeInt32(DataValue originValue)
        {
            if (originValue is IntValue)
            {
                return new IntValue((originValue as IntValue).Value);
            }

            if (originValue is BinaryByteArrayValue)
            {
                // Reads the first four bytes in host order. A shorter array throws
                // ArgumentException.
                return new IntValue(BitConverter.ToInt32((originValue as BinaryByteArrayValue).Value, 0));
            }

            throw new InvalidCastException();
        }

        /// <summary>
        /// Convert specified origin value to ULong value.
        /// </summary>
        /// <param name="originValue">
        /// The value to be converted.
        /// </param>
        /// <returns>
        /// A converted value.
        /// </returns>
        private static DataValue ConvertToULong(DataValue originValue)
        {
            if (originValue is ULongValue)
            {
                return new ULongValue((originValue as ULongValue).Value);
            }

            if (originValue is BinaryByteArrayValue)
            {
                // Needs at least eight bytes, otherwise BitConverter throws ArgumentException.
                return new ULongValue(BitConverter.ToUInt64((originValue as BinaryByteArrayValue).Value, 0));
            }

            throw new InvalidCastException();
        }

        /// <summary>
        /// Convert specified origin value to Long value.
        /// </summary>
        /// <param name="originValue">
        /// The value to be converted.
        /// </param>
        /// <returns>
        /// A converted value.
        /// </returns>
        private static DataValue ConvertToLong(DataValue originValue)
        {
            if (originValue is LongValue)
            {
                return new LongValue((originValue as LongValue).Value);
            }

            if (originValue is BinaryByteArrayValue)
            {
                // Needs at least eight bytes, otherwise BitConverter throws ArgumentException.
                return new LongValue(BitConverter.ToInt64((originValue as BinaryByteArrayValue).Value, 0));
            }

            throw new InvalidCastException();
        }
        #endregion //valueconvert

        #region DecodeDataValue

        /// <summary>
        /// Decode date from 3-byte array.
        /// </summary>
        /// <param name="byteArray">A byte array.</param>
        /// <returns>A data time value.</returns>
        public static DateTime DecodeDateTime(byte[] byteArray)
        {
            // Three bytes in little-endian order: byte 0 is the day, byte 1 the month, and byte 2
            // the year offset from 1900. For example, {15, 6, 95} gives 15 June 1995.
            uint value = (((uint)byteArray[2]) << 16) + (((uint)byteArray[1]) << 8) + byteArray[0];

            // An all-zero buffer stands for "no date" and maps to DateTime.MinValue instead of
            // throwing.
            if (value.Equals(0x000000))
            {
                return DateTime.MinValue;
            }

            uint year = (value & 0xff0000) >> 16;
            uint month = (value & 0x00ff00) >> 8;
            uint day = (value & 0x0000ff);
            // A month or day of zero is raised to 1 so that the DateTime constructor accepts it. A
            // month above 12, or a day past the end of the month, still throws
            // ArgumentOutOfRangeException.
            if (month < 1)
            {
                month = 1;
            }

            if (day < 1)
            {
                day = 1;
            }

            // The year byte covers 0 to 255, so decoded years fall in 1900 to 2155.
            return new DateTime((int)year + 1900, (int)month, (int)day);
        }

        /// <summary>
        /// Decode a string from the specified data bytes.
        /// </summary>
        /// <param name="byteValue">A byte array.</param>
        /// <returns>A string.</returns>
        public static string DecodeASCIIString(byte[] byteValue)
        {
            // A null or empty array gives an empty string, never null.
            if (byteValue != null && byteValue.Count() > 0)
            {
                return ConvertBytesToStr(ref byteValue, byteValue.Length);
            }
            else
            {
                return string.Empty;
            }
        }


        /// <summary>
        /// Convert byte array to string.
        /// </summary>
        /// <param name="bytes">
        /// use the origin byte array.
        /// </param>
        /// <param name="byteSize">
        /// The length of byte array.
        /// </param>
        /// <returns>
        /// Convert the byte array to string .
        /// </returns>
        private static string ConvertBytesToStr(ref byte[] bytes, int byteSize)
        {
            // One char is produced per byte. Convert.ToChar maps each byte straight to the char
            // with the same code, so bytes above 0x7F become chars 0x80 to 0xFF rather than being
            // rejected.
            char[] chars = new char[bytes.Length];
            bool findZero = false;

            for (int i = 0; i < bytes.Length; i++)
            {
                // The first zero byte acts as a terminator. It and every byte after it become
                // '\0', so any data after the terminator is dropped.
                if (bytes[i] == 0)
                    findZero = true;
                if (findZero)
                    chars[i] = Convert.ToChar(0);
                else
                    chars[i] = Convert.ToChar(bytes[i]);

            }
            // TrimEnd removes trailing white space and Trim('\0') removes the zero padding. Spaces
            // that sit before a zero terminator stay in the result: {0x41, 0x20, 0x00} gives "A ".
            return new string(chars).TrimEnd().Trim('\0');
        }

        /// <summary>
        /// Decode a string from the specified data bytes.
        /// </summary>
        /// <param name="byteValue">A byte array.</param> 
        /// <returns>A string.</returns>
        public static string DecodeASCIIString(byte[] byteValue, bool isReverse)
        {
            // A null or empty array gives an empty string, whether or not reversal was asked for.
            if (byteValue != null && byteValue.Count() > 0)
            {
                return ConvertBytesToStr(ref byteValue, byteValue.Length, isReverse);
            }
            else
            {
                return string.Empty;
            }
        }


        /// <summary>
        /// Convert byte array to string.
        /// </summary>
        /// <param name="bytesRev">
        /// use the origin byte array.
        /// </param>
        /// <param name="byteSize">
        /// The length of byte array.
        /// </param>
        /// <returns>
        /// Convert the byte array to string .
        /// </returns>
        private static string ConvertBytesToStr(ref byte[] bytesRev, int byteSize, bool isReverse)
        {
            var bytes = new byte[255];
            if (isReverse)
            {
                // When reversing, the bytes are flipped before the terminator scan. A zero at the
                // original start therefore cuts off the tail of the reversed text.
                bytes = bytesRev.Reverse().ToArray();
            }
            else
            {
                bytes = bytesRev;
            }

            char[] chars = new char[bytes.Length];
            bool findZero = false;

            for (int i = 0; i < bytes.Length; i++)
            {
                // After reversal, the same terminator rule applies: the first zero and everything
                // after it become '\0'.
                if (bytes[i] == 0)
                    findZero = true;
                if (findZero)
                    chars[i] = Convert.ToChar(0);
                else
                    chars[i] = Convert.ToChar(bytes[i]);

            }
            // Same trimming as the non-reversing overload: white space is trimmed from the end
            // first, then '\0' from both ends.
            return new string(chars).TrimEnd().Trim('\0');
        }

        /// <summary>
        /// Decode a single-precision floating point number from the specified data bytes.
        /// </summary>
        /// <param name="byteValue">A byte array.</param>
        /// <returns>A single-precision floating point number.</returns>
        public static float DecodeFloat(byte[] byteValue)
        {
            // A null input gives 0.0f instead of throwing.
            if (byteValue == null)
            {
                return 0.0f;
            }

            List<byte> newBytes = new List<byte>();
            newBytes.AddRange(byteValue);

            // Inputs shorter than four bytes are padded with zeros at the end, so ToSingle can
            // read them. Longer inputs use only their first four bytes. An empty array gives 0.0f.
            while (newBytes.Count() < 4)
            {
                newBytes.Add(0);
            }

            return BitConverter.ToSingle(newBytes.ToArray(), 0);
        }
        #endregion //decodeDataValue

        #region GetBytes

        /// <summary>
        /// Get byte array from specified data value.
        /// </summary>
        /// <param name="originValue">
        /// The origin data value.
        /// </param>
        /// <param name="dataType">
        /// Specified data type.
        /// </param>
        /// <param name="dataSize">data size</param>
        /// <returns>
        /// The byte array data.
        /// </returns>
        public static BinaryByteArrayValue GetBytes(DataValue originValue, Datatype dataType, int dataSize, bool isPacedASCII = false)
        {
            // Unlisted Datatype values leave this null, so callers get null rather than an
            // exception.
            BinaryByteArrayValue bytesValue = null;
            switch (dataType)
            {
                case Datatype.Float:
                    bytesValue = GetBytesFromFloat(originValue);
                    break;
                case Datatype.SignedByte:
                    bytesValue = GetBytesFromSByte(originValue);
                    break;
                case Datatype.Byte:
                    bytesValue = GetBytesFromByte(originValue);
                    break;
                case Datatype.UInt:
                    bytesValue = GetBytesFromUInt(originValue, dataSize);
                    break;
                case Datatype.Int:
                    bytesValue = GetBytesFromInt(originValue, dataSize);
                    break;
                case Datatype.ULong:
                    bytesValue = GetBytesFromULong(originValue);
                    break;
                case Datatype.Long:
                    bytesValue = GetBytesFromLong(originValue);
                    break;
                case Datatype.Enumerator:
                    bytesValue = GetBytesFromEnumerator(originValue, dataSize);
                    break;
                case Datatype.ByteArray:
                    bytesValue = GetBytesFromByteArray(originValue);
                    break;
                case Datatype.BitArray:
                    bytesValue = GetBytesFromBitArray(originValue);
                    break;
                case Datatype.ASCIIString:
                    if (isPacedASCII)
                    {
                        bytesValue = GetBytesFromPacedASCII(originValue);
                    }
                    else
                    {
                        bytesValue = GetBytesFromASCIIString(originValue);
                    }
                    break;
                default: break;
            }
            return bytesValue;
        }

        /// <summary>
        /// Get uint byte array from specified data value.
        /// </summary>
        /// <param name="originValue">
        /// The origin data value.
        /// </param>
        /// <returns>
        /// The byte array data.
        /// </returns>
        private static BinaryByteArrayValue GetBytesFromUInt(DataValue originValue, int dataSize)
        {
            BinaryByteArrayValue bytesUIntRet = null;
            // Only sizes 1, 2 and 4 produce bytes. Any other size returns null.
            switch (dataSize)
            {
                case 1:
                    bytesUIntRet = GetBytesFromUInt8(originValue);
                    break;
                case 2:
                    bytesUIntRet = GetBytesFromUInt16(originValue);
                    break;
                case 4:
                    bytesUIntRet = GetBytesFromUInt32(originValue);
                    break;
            }

            return bytesUIntRet;
        }

        /// <summary>
        /// Get int byte array from specified data value.
        /// </summary>
        /// <param name="originValue">
        /// The origin data value.
        /// </param>
        /// <returns>
        /// The byte array data.
        /// </returns>
        private static BinaryByteArrayValue GetBytesFromInt(DataValue originValue, int dataSize)
        {
            BinaryByteArrayValue bytesIntRet = null;
            // Only sizes 1, 2 and 4 produce bytes. Any other size returns null.
            switch (dataSize)
            {
                case 1:
                    bytesIntRet = GetBytesFromInt8(originValue);
                    break;
                case 2:
                    bytesIntRet = GetBytesFromInt16(originValue);
                    break;
                case 4:
                    bytesIntRet = GetBytesFromInt32(originValue);
                    break;
            }

            return bytesIntRet;
        }

        /// <summary>
        /// Get Enumrator or Bit Enumeration byte array from specified data value.
        /// </summary>
        /// <param name="originValue">
        /// The origin data value.
        /// </param>
        /// <returns>
        /// The byte array data.
        /// </returns>
        private static BinaryByteArrayValue GetBytesFromEnumerator(DataValue originValue, int dataSize)
        {
            if (originValue is EnumValue)
            {
                // The enum index is written as an unsigned value of dataSize bytes. A size other
                // than 1, 2 or 4 gives null.
                return GetBytesFromUInt(new UIntValue((originValue as EnumValue).Value.Index), dataSize);
            }

            if (originValue is BinaryByteArrayValue)
            {
                // Raw bytes pass through unchanged. Their length is not checked against dataSize.
                return new BinaryByteArrayValue((originValue as BinaryByteArrayValue).Value);
            }

            throw new InvalidCastException();
        }

        /// <summary>
        /// Get Byte array from specified data value.
        /// </summary>
        /// <param name="originValue">
        /// The origin data value.
        /// </param>
        /// <returns>
        /// The byte array data.
        /// </returns>
        private static BinaryByteArrayValue GetBytesFromByte(DataValue originValue)
        {
            if (originValue is BinaryByteArrayValue)
            {
                // Raw bytes pass through whole. A BYTE is not trimmed to one byte here, unlike in
                // ConvertToByte.
                return new BinaryByteArrayValue((originValue as BinaryByteArrayValue).Value);
            }

            throw new InvalidCastException();
        }

        /// <summary>
        /// Get ByteArray from specified data value.
        /// </summary>
        /// <param name="originValue">
        /// The origin data value.
        /// </param>
        /// <returns>
        /// The byte array data.
        /// </returns>
        private static BinaryByteArrayValue GetBytesFromByteArray(DataValue originValue)
        {
            if (originValue is BinaryByteArrayValue)
            {
                return new BinaryByteArrayValue((originValue as BinaryByteArrayValue).Value);
            }

            throw new InvalidCastException();
        }

        /// <summary>
        /// Get BitArray from specified data value.
        /// </summary>
        /// <param name="originValue">
        /// The origin data value.
        /// </param>
        /// <returns>
        /// The byte array data.
        /// </returns>
        private static BinaryByteArrayValue GetBytesFromBitArray(DataValue originValue)
        {
            if (originValue is BinaryBitArrayValue)
            {
                // The result is always four bytes in host order, whatever the bit count. A 10-bit
                // array still yields four bytes.
                byte[] bytes = BitConverter.GetBytes(ConvertBitarrayToUInt((originValue as BinaryBitArrayValue).Value));
                return new BinaryByteArrayValue(bytes);
            }
            else if (originValue is BinaryByteArrayValue)
            {
                // Raw bytes pass through without the 32-bit limit that applies to bit arrays.
                return new BinaryByteArrayValue((originValue as BinaryByteArrayValue).Value);
            }

            throw new InvalidCastException();
        }

        /// <summary>
        /// Convert bits array to uint.
        /// </summary>
        /// <param name="bitArray">bits array</param>
        /// <returns>converted uint</returns>
        private static uint ConvertBitarrayToUInt(BitArray bitArray)
        {
            uint number = 0;
            // More than 32 bits cannot fit in a uint, so FormatException is thrown.
            if (bitArray.Length > 32)
            {
                throw new System.FormatException();
            }

            for (int bit = 0; bit != bitArray.Length; ++bit)
            {
                if (bitArray[bit])
                {
                    // Bit i sets the value 2^i. For example, bits {true, false, true} give 5.
                    number = number | ((uint)1 << bit);
                }
            }
            return number;
        }

        /// <summary>
        /// Get ASCIIString from specified data value.
        /// </summary>
        /// <param name="originValue">
        /// The origin data value.
        /// </param>
        /// <returns>
        /// The byte array data.
        /// </returns>
        private static BinaryByteArrayValue GetBytesFromASCIIString(DataValue originValue)
        {
            if (originValue is StringValue)
            {
                return new BinaryByteArrayValue(EncodeASCIIString((originValue as StringValue).Value));
            }
            else if (originValue is BinaryByteArrayValue)
            {
                // Raw bytes are assumed to be encoded already and are copied without validation.
                return new BinaryByteArrayValue((originValue as BinaryByteArrayValue).Value);
            }

            throw new InvalidCastException();
        }

        /// <summary>
        /// Get ASCIIString from specified data value.
        /// </summary>
        /// <param name="originValue">
        /// The origin data value.
        /// </param>
        /// <returns>
        /// The byte array data.
        /// </returns>
        public static BinaryByteArrayValue GetBytesFromPacedASCII(DataValue originValue)
        {
            if (originValue is StringValue)
            {
                // A string is packed, and raw bytes are taken as already packed.
                return new BinaryByteArrayValue(PackedASCIIConverter.PackAsciiString((originValue as StringValue).Value));
            }
            else if (originValue is BinaryByteArrayValue)
            {
                return new BinaryByteArrayValue((originValue as BinaryByteArrayValue).Value);
            }

            throw new InvalidCastException();
        }

        /// <summary>
        /// Get float byte array from specified data value.
        /// </summary>
        /// <param name="originValue">
        /// The origin data value.
        /// </param>
        /// <returns>
        /// The byte array data.
        /// </returns>
        private static BinaryByteArrayValue GetBytesFromFloat(DataValue originValue)
        {
            if (originValue is FloatValue)
            {
                // Four bytes in host order.
                return new BinaryByteArrayValue(BitConverter.GetBytes((originValue as FloatValue).Value));
            }

            if (originValue is BinaryByteArrayValue)
            {
                return new BinaryByteArrayValue((originValue as BinaryByteArrayValue).Value);
            }

            throw new InvalidCastException();
        }

        /// <summary>
        /// Get sbyte byte array from specified data value.
        /// </summary>
        /// <param name="originValue">
        /// The origin data value.
        /// </param>
        /// <returns>
        /// The byte array data.
        /// </returns>
        private static BinaryByteArrayValue GetBytesFromSByte(DataValue originValue)
        {
            if (originValue is SignedByteValue)
            {
                // Reinterprets the sign bit: -1 is written as 0xFF.
                return new BinaryByteArrayValue(new byte[] { (byte)((originValue as SignedByteValue).Value) });
            }
            if (originValue is BinaryByteArrayValue)
            {
                return new BinaryByteArrayValue((originValue as BinaryByteArrayValue).Value);
            }

            throw new InvalidCastException();
        }

        /// <summary>
        /// Get uint8 byte array from specified data value.
        /// </summary>
        /// <param name="originValue">
        /// The origin data value.
        /// </param>
        /// <returns>
        /// The byte array data.
        /// </returns>
        private static BinaryByteArrayValue GetBytesFromUInt8(DataValue originValue)
        {
            if (originValue is UIntValue)
            {
                // Keeps only the low 8 bits: 0x1FF becomes 0xFF.
                return new BinaryByteArrayValue(new byte[] { (byte)((originValue as UIntValue).Value) });
            }

            if (originValue is BinaryByteArrayValue)
            {
                return new BinaryByteArrayValue((originValue as BinaryByteArrayValue).Value);
            }

            throw new InvalidCastException();
        }

        /// <summary>
        /// Get uint16 byte array from specified data value.
        /// </summary>
        /// <param name="originValue">
        /// The origin data value.
        /// </param>
        /// <returns>
        /// The byte array data.
        /// </returns>
        private static BinaryByteArrayValue GetBytesFromUInt16(DataValue originValue)
        {
            if (originValue is UIntValue)
            {
                // Keeps only the low 16 bits before encoding two bytes in host order.
                return new BinaryByteArrayValue(BitConverter.GetBytes((ushort)((originValue as UIntValue).Value)));
            }

            if (originValue is BinaryByteArrayValue)
            {
                return new BinaryByteArrayValue((originValue as BinaryByteArrayValue).Value);
            }

            throw new InvalidCastException();
        }

        /// <summary>
        /// Get int8 byte array from specified data value.
        /// </summary>
        /// <param name="originValue">
        /// The origin data value.
        /// </param>
        /// <returns>
        /// The byte array data.
        /// </returns>
        private static BinaryByteArrayValue GetBytesFromInt8(DataValue originValue)
        {
            if (originValue is IntValue)
            {
                // Casting to sbyte and then to byte keeps the low 8 bits in two's complement. For
                // example, -1 gives 0xFF and 300 gives 0x2C.
                return new BinaryByteArrayValue(new byte[] { (byte)(sbyte)((originValue as IntValue).Value) });
            }

            if (originValue is BinaryByteArrayValue)
            {
                return new BinaryByteArrayValue((originValue as BinaryByteArrayValue).Value);
            }

            throw new InvalidCastException();
        }

        /// <summary>
        /// Get int16 byte array from specified data value.
        /// </summary>
        /// <param name="originValue">
        /// The origin data value.
        /// </param>
        /// <returns>
        /// The byte array data.
        /// </returns>
        private static BinaryByteArrayValue GetBytesFromInt16(DataValue originValue)
        {
            if (originValue is IntValue)
            {
                // The short cast keeps the low 16 bits: 40000 becomes -25536, encoded as two
                // bytes.
                return new BinaryByteArrayValue(BitConverter.GetBytes((short)((originValue as IntValue).Value)));
            }

            if (originValue is BinaryByteArrayValue)
            {
                return new BinaryByteArrayValue((originValue as BinaryByteArrayValue).Value);
            }

            throw new InvalidCastException();
        }

        /// <summary>
        /// Get uint32 byte array from specified data value.
        /// </summary>
        /// <param name="originValue">
        /// The origin data value.
        /// </param>
        /// <returns>
        /// The byte array data.
        /// </returns>
        private static BinaryByteArrayValue GetBytesFromUInt32(DataValue originValue)
        {
            if (originValue is UIntValue)
            {
                // Four bytes in host order, which are the bytes DecodeUInt32 reads back.
                return new BinaryByteArrayValue(BitConverter.GetBytes((originValue as UIntValue).Value));
            }

            if (originValue is BinaryByteArrayValue)
            {
                return new BinaryByteArrayValue((originValue as BinaryByteArrayValue).Value);
            }

            throw new InvalidCastException();
        }

        /// <summary>
        /// Get int32 byte array from specified data value.
        /// </summary>
        /// <param name="originValue">
        /// The origin data value.
        /// </param>
        /// <returns>
        /// The byte array data.
        /// </returns>
        private static BinaryByteArrayValue GetBytesFromInt32(DataValue originValue)
        {
            if (originValue is IntValue)
            {
                // Four bytes in host order, which are the bytes DecodeInt32 reads back.
                return new BinaryByteArrayValue(BitConverter.GetBytes((originValue as IntValue).Value));
            }

            if (originValue is BinaryByteArrayValue)
            {
                return new BinaryByteArrayValue((originValue as BinaryByteArrayValue).Value);
            }

            throw new InvalidCastException();
        }

        /// <summary>
        /// Get ULong byte array from specified data value.
        /// </summary>
        /// <param name="originValue">
        /// The origin data value.
        /// </param>
        /// <returns>
        /// The byte array data.
        /// </returns>
        private static BinaryByteArrayValue GetBytesFromULong(DataValue originValue)
        {
            if (originValue is ULongValue)
            {
                // Eight bytes in host order.
                return new BinaryByteArrayValue(BitConverter.GetBytes((originValue as ULongValue).Value));
            }

            if (originValue is BinaryByteArrayValue)
            {
                return new BinaryByteArrayValue((originValue as BinaryByteArrayValue).Value);
            }

            throw new InvalidCastException();
        }

        /// <summary>
        /// Get Long byte array from specified data value.
        /// </summary>
        /// <param name="originValue">
        /// The origin data value.
        /// </param>
        /// <returns>
        /// The byte array data.
        /// </returns>
        private static BinaryByteArrayValue GetBytesFromLong(DataValue originValue)
        {
            if (originValue is LongValue)
            {
                // Eight bytes in host order.
                return new BinaryByteArrayValue(BitConverter.GetBytes((originValue as LongValue).Value));
            }

            if (originValue is BinaryByteArrayValue)
            {
                return new BinaryByteArrayValue((originValue as BinaryByteArrayValue).Value);
            }

            throw new InvalidCastException();
        }
        #endregion //GetBytes

        #region Encode

        #region DateTime
        /// <summary>
        /// Encode DateTime variable into byte[].
        /// </summary>
        /// <param name="dt">
        /// DateTime variable.
        /// </param>
        /// <returns>
        /// Byte[].
        /// </returns>
        public static byte[] EncodeDateTime(DateTime dt)
        {
            byte[] dtBytes = new byte[3];

            // Writes the layout that DecodeDateTime reads: day, month, then the year minus 1900.
            dtBytes[0] = (byte)dt.Day;
            dtBytes[1] = (byte)dt.Month;
            // The byte cast keeps only the low 8 bits. Years outside 1900 to 2155 wrap: 2156 is
            // stored as 0 and decodes as 1900.
            dtBytes[2] = (byte)(dt.Year - 1900);

            return dtBytes;
        }
        #endregion //DateTime

        #region ASCIIString
        /// <summary>
        /// Encode ASCII String variable into byte[].
        /// </summary>
        /// <param name="str">
        /// ASCII String variable.
        /// </param>
        /// <returns>
        /// Byte[].
        /// </returns>
        public static byte[] EncodeASCIIString(string str)
        {
            if (!string.IsNullOrEmpty(str))
            {
                // The exception fallbacks make a character outside ASCII throw
                // EncoderFallbackException, rather than being silently replaced.
                Encoding encode = Encoding.GetEncoding("us-ascii", new EncoderExceptionFallback(), new DecoderExceptionFallback());
                return encode.GetBytes(str);
            }
            else
            {
                // A null or empty string encodes to null, not to an empty array.
                return null;
            }
        }
        #endregion //ASCIIString
        #endregion //Encode
        #endregion //OperationMethods
    }
}
