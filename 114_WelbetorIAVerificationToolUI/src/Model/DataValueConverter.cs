using System;
using System.Collections.Generic;
using Welbetor.IA.Dtm.AdvanceFunction.DataTypes;
using System.Linq;
using System.Text;
using Fdt.Datatypes;
using Datatype = Welbetor.IA.Dtm.AdvanceFunction.DataTypes.Datatype;

namespace Welbetor.IA.VerificationTool.UI.Model
{
    /// <summary>
    /// Output value converter.
    /// </summary>
    public static class DataValueConverter
    {
        #region IsPacedASCII
        /// <summary>
        /// Gets or sets a value indicating whether flag to determine whether the ASCII style is paced or not.
        /// </summary>
        private static bool isPacedASCII = false;

        /// <summary>
        /// Gets or sets a value indicating whether flag to determine whether the ASCII style is paced or not.
        /// </summary>
        public static bool IsPacedASCII
        {
            get
            {
                return isPacedASCII;
            }
            set
            {
                isPacedASCII = value;
            }
        }
        #endregion

        /// <summary>
        /// Convert DataValue.
        /// </summary>
        /// <param name="originValue">Origin value.</param>
        /// <param name="dataType">Data type.</param>
        /// <returns>DataValue.</returns>
        public static DataValue Convert(DataValue originValue, Datatype dataType)
        {
            // Types not listed in the switch below are returned as the same instance, with no
            // conversion.
            DataValue convertedValue = originValue;

            switch (dataType)
            {
                case Datatype.FloatingPoint:
                    convertedValue = DataValueConverter.DecodeFloat(originValue);
                    break;
                case Datatype.SignedByte:
                    convertedValue = DataValueConverter.DecodeSByte(originValue);
                    break;
                case Datatype.Byte:
                    convertedValue = DataValueConverter.DecodeByte(originValue);
                    break;
                case Datatype.Unsigned16:
                    convertedValue = DataValueConverter.DecodeUnsigned16(originValue);
                    break;
                case Datatype.Unsigned32:
                    convertedValue = DataValueConverter.DecodeUnsigned32(originValue);
                    break;
                case Datatype.Enumerator:
                    convertedValue = DataValueConverter.DecodeEnumerator(originValue);
                    break;
                case Datatype.ByteArray:
                    convertedValue = DataValueConverter.DecodeByteArray(originValue);
                    break;
                case Datatype.ASCIIString:
                    // The static flag applies to every ASCIIString conversion in the process, so
                    // setting it changes how all later text parameters are decoded.
                    if (DataValueConverter.IsPacedASCII)
                    {
                        convertedValue = DataValueConverter.DecodePacedASCII(originValue);
                    }
                    else
                    {
                        convertedValue = DataValueConverter.DecodeString(originValue);
                    }

                    break;
                case Datatype.Boolean:
                    break;
                case Datatype.DateTime:
                    break;
                case Datatype.Integer:
                    break;
                case Datatype.BitString:
                    break;
                case Datatype.Double:
                    break;
            }

            return convertedValue;
        }

        /// <summary>
        /// Decode enumerator value.
        /// </summary>
        /// <param name="originValue">Origin value.</param>
        /// <returns>Converted value.</returns>
        private static DataValue DecodeEnumerator(DataValue originValue)
        {
            // An EnumValue input is rewrapped rather than returned, so the caller always gets a
            // new instance.
            if (originValue is EnumValue)
            {
                return new EnumValue((originValue as EnumValue).Value);
            }

            if (originValue is BinaryByteArrayValue)
            {

                // Raw bytes become an entry with an empty label, because only the numeric value is
                // known here.
                return new EnumValue(new EnumEntry(DataValueConverter.DecodeEnumeratorValue((originValue as BinaryByteArrayValue).Value), string.Empty));

            }

            // Any other input type is rejected rather than passed through.
            throw new InvalidCastException();
        }

        /// <summary>
        /// Decode enumerator value.
        /// </summary>
        /// <param name="byteValue">BinaryByteArrayValue.</param>
        /// <returns>Decoded value.</returns>
        public static uint DecodeEnumeratorValue(byte[] byteValue)
        {
            // Input shorter than 4 bytes is zero-padded at the end. Array.Copy throws if the input
            // is longer than 4 bytes or is null.
            byte[] byteArray = new byte[4];
            Array.Copy(byteValue, 0, byteArray, 0, byteValue.Length);
            if (byteValue.Length < 2 && BitConverter.IsLittleEndian)
            {
                Array.Reverse(byteArray, 0, byteValue.Length);
            }

            // Bytes are read in machine byte order.
            return BitConverter.ToUInt32(byteArray, 0);
        }

        /// <summary>
        /// Decode Byte Value.
        /// </summary>
        /// <param name="originValue">Origin value.</param>
        /// <returns>Converted Data Value.</returns>
        private static DataValue DecodeByte(DataValue originValue)
        {
            if (originValue is BinaryByteArrayValue)
            {
                // Only the first byte is kept. An empty array throws InvalidOperationException
                // from First().
                return new BinaryByteArrayValue(new byte[] { DataValueConverter.DecodeByte((originValue as BinaryByteArrayValue).Value) });
            }

            throw new InvalidCastException();
        }

        /// <summary>
        /// Decode ByteArray Value.
        /// </summary>
        /// <param name="originValue">Origin value.</param>
        /// <returns>Converted Data Value.</returns>
        private static DataValue DecodeByteArray(DataValue originValue)
        {
            if (originValue is BinaryByteArrayValue)
            {
                return new BinaryByteArrayValue((originValue as BinaryByteArrayValue).Value);
            }

            throw new InvalidCastException();
        }

        /// <summary>
        /// Decode String Value.
        /// </summary>
        /// <param name="originValue">Origin value.</param>
        /// <returns>Converted Data Value.</returns>
        private static DataValue DecodeString(DataValue originValue)
        {
            if (originValue is StringValue)
            {
                return new StringValue((originValue as StringValue).Value);
            }

            if (originValue is BinaryByteArrayValue)
            {
                return new StringValue(DataValueConverter.DecodeASCIIString((originValue as BinaryByteArrayValue).Value));
            }

            throw new InvalidCastException();
        }

        /// <summary>
        /// Decode ASCII String.
        /// </summary>
        /// <param name="byteValue">Byte array.</param>
        /// <returns>ASCII string.</returns>
        public static string DecodeASCIIString(byte[] byteValue)
        {
            // A null or empty input gives an empty string, not an exception.
            if (byteValue != null && byteValue.Count() > 0)
            {
                // With exception fallbacks, any byte above 0x7F throws DecoderFallbackException
                // instead of being replaced.
                Encoding ascii = Encoding.GetEncoding("us-ascii",
                    new EncoderExceptionFallback(),
                    new DecoderExceptionFallback());
                string str = new string(ascii.GetChars(byteValue.ToArray()));
                // A null TrimEnd argument strips all trailing whitespace, such as padding at the
                // end of a fixed-length field.
                return str.TrimEnd(null);
            }

            return string.Empty;
        }

        /// <summary>
        /// Decode String.
        /// </summary>
        /// <param name="byteValue">BinaryByteArrayValue.</param>
        /// <returns>Decoded value.</returns>
        public static string DecodeString(byte[] byteValue)
        {
            // This gives hex pairs joined by dashes, such as {0x01, 0xAB} becoming "01-AB", not
            // decoded text.
            return BitConverter.ToString(byteValue);
        }

        /// <summary>
        /// Decode Float Value.
        /// </summary>
        /// <param name="originValue">Origin value.</param>
        /// <returns>Converted Data Value.</returns>
        private static DataValue DecodeFloat(DataValue originValue)
        {
            if (originValue is FloatValue)
            {
                return new FloatValue((originValue as FloatValue).Value);
            }

            if (originValue is BinaryByteArrayValue)
            {
                return new FloatValue(DataValueConverter.DecodeFloat((originValue as BinaryByteArrayValue).Value));
            }

            throw new InvalidCastException();
        }

        /// <summary>
        /// Decode Float Value.
        /// </summary>
        /// <param name="byteValue">BinaryByteArrayValue.</param>
        /// <returns>Decoded value.</returns>
        public static float DecodeFloat(byte[] byteValue)
        {
            // A null input gives 0 rather than an exception.
            if (byteValue == null)
            {
                return 0;
            }

            var byteList = new List<byte>();
            byteList.AddRange(byteValue);

            // Short input is padded with zeros at the end. In machine byte order these become the
            // most significant bytes. For example, on a little-endian machine {0x00, 0x00, 0x80,
            // 0x3F} gives 1.0f.
            while (byteList.Count() < 4)
            {
                byteList.Add(0x00);
            }

            return BitConverter.ToSingle(byteList.ToArray(), 0);
        }

        /// <summary>
        /// Decode signed byte value.
        /// </summary>
        /// <param name="byteValue">BinaryByteArrayValue.</param>
        /// <returns>Decoded value.</returns>
        public static sbyte DecodeSByte(byte[] byteValue)
        {
            // The byte is reinterpreted, so 0xFF gives -1. An empty array throws.
            return (sbyte)byteValue.First();
        }

        /// <summary>
        /// Decode byte value.
        /// </summary>
        /// <param name="byteValue">BinaryByteArrayValue.</param>
        /// <returns>Decoded value.</returns>
        public static byte DecodeByte(byte[] byteValue)
        {
            return byteValue.First();
        }

        /// <summary>
        /// Decode signed byte value.
        /// </summary>
        /// <param name="originValue">Origin value.</param>
        /// <returns>Converted Data Value.</returns>
        private static DataValue DecodeSByte(DataValue originValue)
        {
            if (originValue is SignedByteValue)
            {
                return new SignedByteValue((originValue as SignedByteValue).Value);
            }

            // Unlike the other decoders, an unknown input type here gives null rather than an
            // exception.
            if (originValue is BinaryByteArrayValue)
            {
                return new SignedByteValue(DataValueConverter.DecodeSByte((originValue as BinaryByteArrayValue).Value));
            }

            return null;
        }

        /// <summary>
        /// Decode unsigned 16 value.
        /// </summary>
        /// <param name="byteValue">BinaryByteArrayValue.</param>
        /// <returns>Decoded value.</returns>
        public static ushort DecodeUnsigned16(byte[] byteValue)
        {
            // Needs at least 2 bytes, read in machine byte order, and any extra bytes are ignored.
            // For example, {0x34, 0x12} gives 0x1234 on a little-endian machine.
            byte[] byteArray = byteValue.ToArray();
            return BitConverter.ToUInt16(byteArray, 0);
        }

        /// <summary>
        /// Decode Unsigned16 value.
        /// </summary>
        /// <param name="originValue">Origin value.</param>
        /// <returns>Converted Data Value.</returns>
        private static DataValue DecodeUnsigned16(DataValue originValue)
        {
            if (originValue is UIntValue)
            {
                return new UIntValue((originValue as UIntValue).Value);
            }

            if (originValue is BinaryByteArrayValue)
            {
                return new UIntValue(DataValueConverter.DecodeUnsigned16((originValue as BinaryByteArrayValue).Value));
            }

            throw new InvalidCastException();
        }

        /// <summary>
        /// Decode unsigned 32 value.
        /// </summary>
        /// <param name="byteValue">BinaryByteArrayValue.</param>
        /// <returns>Decoded value.</returns>
        public static uint DecodeUnsigned32(byte[] byteValue)
        {
            // Needs at least 4 bytes, read in machine byte order. Fewer bytes throw
            // ArgumentException.
            byte[] byteArray = byteValue.ToArray();
            return BitConverter.ToUInt32(byteArray, 0);
        }

        /// <summary>
        /// Decode Unsigned32 value.
        /// </summary>
        /// <param name="originValue">Origin value.</param>
        /// <returns>Converted Data Value.</returns>
        private static DataValue DecodeUnsigned32(DataValue originValue)
        {
            if (originValue is UIntValue)
            {
                return new UIntValue((originValue as UIntValue).Value);
            }

            if (originValue is BinaryByteArrayValue)
            {
                return new UIntValue(DataValueConverter.DecodeUnsigned32((originValue as BinaryByteArrayValue).Value));
            }

            throw new InvalidCastException();
        }

        /// <summary>
        /// Decode Date Time.
        /// </summary>
        /// <param name="byteArray">Byte array.</param>
        /// <returns>Date Time.</returns>
        public static DateTime DecodeDateTime(byte[] byteArray)
        {
            // The layout is byte 0 = day, byte 1 = month, byte 2 = years since 1900, and at least
            // 3 bytes are needed. For example, {15, 5, 123} gives 15 May 2023.
            uint tmpvalue = ((uint)byteArray[2] << 16) + ((uint)byteArray[1] << 8) + (uint)byteArray[0];
            // All three bytes zero means "no date" and maps to DateTime.MinValue.
            if (tmpvalue == 0)
            {
                return DateTime.MinValue;
            }

            uint year = (tmpvalue & 0xFF0000) >> 16;
            uint month = (tmpvalue & 0xFF00) >> 8;
            uint day = tmpvalue & 0xFF;
            // Day and month of 0 are raised to 1 so the constructor accepts them. Values above the
            // valid range still throw ArgumentOutOfRangeException.
            if (month < 1)
            {
                month = 1;
            }

            if (day < 1)
            {
                day = 1;
            }

            return new DateTime((int)year + 1900, (int)month, (int)day);
        }

        /// <summary>
        /// Decode Paced ASCII.
        /// </summary>
        /// <param name="originValue">Origin value.</param>
        /// <returns>Converted Data Value.</returns>
        private static DataValue DecodePacedASCII(DataValue originValue)
        {
            if (originValue is StringValue)
            {
                return new StringValue((originValue as StringValue).Value);
            }

            if (originValue is BinaryByteArrayValue)
            {
                // The whole byte array is unpacked, starting at offset 0.
                return new StringValue(UnpackAsciiString((originValue as BinaryByteArrayValue).Value.Count(), (originValue as BinaryByteArrayValue).Value, 0));
            }

            throw new InvalidCastException();
        }

        /// <summary>
        /// Unpack Ascii String.
        /// </summary>
        /// <param name="dwLength">Length.</param>
        /// <param name="pbyData">ASCII data.</param>
        /// <param name="offsetIndex">Offset Index.</param>
        /// <returns>String value.</returns>
        public static string UnpackAsciiString(int dwLength, byte[] pbyData, int offsetIndex)
        {
            // Zero length and null data both throw ArgumentNullException. A length running past
            // the array end throws IndexOutOfRangeException.
            if (dwLength == 0 || pbyData == null)
            {
                throw new ArgumentNullException();
            }

            int c = 0;
            int select = 0;
            int index = 0;
            index = offsetIndex;

            string str = string.Empty;

            // Each group of 3 bytes (24 bits) holds four 6-bit characters. Case 0 emits one, case
            // 1 emits one, and case 2 emits two. The carry bits in c are kept between iterations.
            while (index < dwLength + offsetIndex)
            {
                char[] str2 = new char[3];

                // If the length is not a multiple of 3, the bits still held in c after the last
                // byte are dropped, so 4 bytes give 3 characters.
                switch (select)
                {
                    case 0:
                        c = pbyData[index];    /* 1 data is copied. */
                        str2[0] = (char)((c & 0xFC) >> 2);  /* write upper 6 bits on str[0]. */
                        c = (pbyData[index] & 0x03) << 4;    /* retain lower 2 bits of str[0] */
                        // A 6-bit code with bit 0x20 clear is moved into the 0x40 range. For
                        // example, 0x01 becomes 0x41 'A', while 0x20 stays as ' ' and 0x31 stays
                        // as '1'.
                        if ((str2[0] & 0x20) == 0x00)   /* In case that there is not "space" */
                        {
                            str2[0] = (char)(str2[0] | 0x40);  /* make it "Space" */
                        }

                        str2[1] = (char)0x00;    /* stop bit */
                        index++;                /* read next byte */
                        select++;               /* move to high 4 bit selection */
                        break;
                    case 1:
                        /* 2nd data is retrieved. */
                        c = c | ((pbyData[index] & 0xF0) >> 4);  /* write lower 4 bits on str[0] and retain upper 4 bits */
                        str2[0] = (char)(c & 0x3f);
                        c = (pbyData[index] & 0x0F) << 2;    /* retain lower 4 bits of str[0] */
                        if ((str2[0] & 0x20) == 0x00)   /* In case that there is not "space" */
                        {
                            str2[0] = (char)(str2[0] | 0x40);  /* make it "Space" */
                        }

                        str2[1] = (char)0x00;    /* stop bit */
                        index++;                /* read next byte */
                        select++;               /* move to low 6 bit select mode */
                        break;
                    case 2:
                        /* 3rd data is retrieved. */
                        c = c | ((pbyData[index] & 0xC0) >> 6);  /* write lower 2 bits on str[0] and retain upper 2 bits */
                        str2[0] = (char)(c & 0x3f);
                        str2[1] = (char)(pbyData[index] & 0x3F);
                        str2[2] = (char)0x00;    /* stop bit */
                        if ((str2[0] & 0x20) == 0x00)   /* In case that there is not "space" */
                        {
                            str2[0] = (char)(str2[0] | 0x40);  /* make it "Space" */
                        }

                        if ((str2[1] & 0x20) == 0x00)   /* In case that there is not "space" */
                        {
                            str2[1] = (char)(str2[1] | 0x40);  /* make it "Space" */
                        }

                        index++;
                        select = 0;             /* back to high 6 bit selection */
                        break;
                    default:
                        throw new ArgumentException();
                }

                // The first NUL in str2 marks how many characters this step produced: 1 after case
                // 0 or 1, and 2 after case 2.
                int stop = 0;
                for (int i = 0; i < 3; i++)
                {
                    if (str2[i] == ' ')
                    {
                        str2[i] = ' ';
                    }

                    if (str2[i] == 0x00)
                    {
                        stop = i;
                        break;
                    }
                }

                str += new string(str2, 0, stop);
            }

            return str;
        }
    }
}
