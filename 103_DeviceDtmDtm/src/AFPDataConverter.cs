/*
 * Converts HART device variable values between raw byte buffers and typed DataValue objects.
 * ConvertStrEachType decodes a buffer by the variable's HART type, size and scale.
 * ConvertDataToByte encodes a DataValue back into a buffer of the variable's size. The two work as
 * a read/write pair: reading multiplies numbers by the scale and writing divides by it. Both
 * public methods dispatch on the type to helpers, which zero-pad short integers to four bytes
 * before decoding and cut or pad encoded values to the variable's byte size. The class holds no
 * state besides its constants.
 */
using System;
using System.Collections;
using System.Linq;
using System.Text;
using System.Windows.Controls;
using CondensedStatus.Infrastructure;
using Fdt.Dtm.Infrastructure;
using Fdt.Datatypes;
using Welbetor.Dds.Hart;
using Welbetor.IA.Dtm.AdvanceFunction.DataTypes;
using Datatype = Welbetor.IA.Dtm.AdvanceFunction.DataTypes.Datatype;
using Msvcrt = Welbetor.Dtm.QualeNor.Msvcrt;
using Welbetor.Dtm.EddlViewControl;
using System.Windows;
using System.Collections.ObjectModel;

namespace DeviceDtm.Dtm
{
    public class AFPDataConverter
    {
        /// <summary>
        /// Raw time counts per second: the time decoder divides the 32-bit raw value by this to get
        /// whole seconds, then splits those into minutes and hours with the constants below.
        /// </summary>
        private const uint TS_SEC_SCALE_FACTOR = 32000;
        private const uint TS_SEC_PER_MIN = 60;
        private const uint TS_MIN_PER_HR = 60;
        private const uint TS_HRS_PER_DAY = 24;

        #region. public function Zone
        /// <summary>
        /// Decodes dataValue for obj and returns it through dataVal. dataVal stays null when the
        /// buffer is null, when the type is not handled, or when a date decode throws. Enum
        /// descriptions come from obj.enums.
        /// </summary>
        public void ConvertStrEachType(IVariable obj, Byte[] dataValue, out DataValue dataVal)
        {
            string value = "";
            dataVal = null;

            var dataValues = (byte[])dataValue;
            if (null == dataValues) return;

            uint type = obj.type_size.type;
            uint size = obj.type_size.size;
            double scale = obj.misc.scale;
            string display = obj.display;

            // Copies the variable's enum entries (value, description, help) into a local list that
            // both enum cases search.
            ObservableCollection<Welbetor.Dtm.EddlViewControl.ENUM_VALUE> enum_Values = new ObservableCollection<Welbetor.Dtm.EddlViewControl.ENUM_VALUE>();
            foreach (var val in obj.enums)
            {
                Welbetor.Dtm.EddlViewControl.ENUM_VALUE enum_value = new Welbetor.Dtm.EddlViewControl.ENUM_VALUE();
                enum_value.desc = val.desc;
                enum_value.help = val.help;
                enum_value.value = val.value;
                enum_Values.Add(enum_value);
            }

            // Collects enum descriptions: the enum case adds at most one, and the bit-enum case
            // adds one per matching entry.
            StringBuilder text = new StringBuilder();
            {
                switch (type)
                {
                    case (uint)HART_TYPE.HT_FLOAT:           //float型
                        // Reads the first four bytes in platform byte order and multiplies by the
                        // scale, e.g. a raw 10.0 with scale 0.1 gives 1.0.
                        float vf = BitConverter.ToSingle(dataValues, 0);
                        vf *= (float)scale;
                        if (display.Equals(""))
                        {
                            display = "g";
                        }

                        dataVal = new FloatValue(vf);
                        break;

                    case (uint)HART_TYPE.HT_DOUBLE:          //double型
                        double vlf = BitConverter.ToDouble(dataValues, 0);

                        vlf = vlf * scale;
                        if (display.Equals(""))
                        {
                            display = "g";
                        }

                        dataVal = new DoubleValue(vlf);
                        break;

                    case (uint)HART_TYPE.HT_INTEGER:         //int型
                        // Size-aware decode with sign extension and scaling; see
                        // ConvertBytesToInt.
                        dataVal = new IntValue(ConvertBytesToInt(size, scale, display, ref dataValues));
                        break;

                    case (uint)HART_TYPE.HT_UNSIGNED:        //uint型
                        dataVal = new UIntValue(ConvertBytesToUint(size, scale, display, ref dataValues));
                        break;

                    case (uint)HART_TYPE.HT_DATE:            //Date
                        try
                        {
                            // Byte 0 is the day, byte 1 the month and byte 2 the years since 1900.
                            // An impossible day or month, or a buffer shorter than three bytes,
                            // throws, and the catch resets dataVal to null so the empty
                            // DateTimeValue is not returned.
                            dataVal = new DateTimeValue();
                            dataVal.Value = new DateTime(1900 + dataValues[2],
                                                         Convert.ToInt32(dataValues[1]),
                                                         Convert.ToInt32(dataValues[0]));
                        }
                        catch (Exception ex)
                        {
                            dataVal = null;
                            value = "";
                        }
                        break;

                    case (uint)HART_TYPE.HT_BOOLEAN:         //uint型
                    // Booleans and unsigned enums are decoded as plain scaled unsigned integers,
                    // not looked up in the enum list.
                    case (uint)HART_TYPE.HT_UNSIGNED_ENUM:        //
                        dataVal = new UIntValue(ConvertBytesToUint(size, scale, display, ref dataValues));
                        break;

                    case (uint)HART_TYPE.HT_ENUM:           //enum型
                        try
                        {
                            // Decodes the raw number, then takes the description of the first
                            // entry with an equal value. With no match the description is empty,
                            // but an EnumEntry is still built with the number as its index.
                            value = ConvertBytesToEnum(size, display, ref dataValues);
                            int valuelong = Convert.ToInt32(value);
                            foreach (var val in enum_Values)
                            {
                                if (val.value == valuelong)
                                {
                                    text.AppendFormat("{0}", val.desc);
                                    break;
                                }
                            }
                            value = text.ToString().Trim().TrimEnd(new char[] { ',' });

                            var enumEntry = new EnumEntry((uint)valuelong, value);
                            dataVal = new EnumValue(enumEntry);
                        }
                        catch (Exception ex)
                        {
                            value = "";
                        }
                        break;

                    case (uint)HART_TYPE.HT_BIT_ENUM:        //BIT enm型
                        try
                        {
                            // The whole buffer is reversed before decoding, so the last byte
                            // becomes the lowest. Example: size 2 with bytes 00 05 becomes 05 00
                            // and decodes to 5, which matches entries whose value has bit 0 or bit
                            // 2 set.
                            Byte[] tempDataValues = dataValues.Reverse().ToArray();
                            value = ConvertBytesToEnum(size, display, ref tempDataValues);
                            int intValue = Convert.ToInt32(value);
                            foreach (var val in enum_Values)
                            {
                                if ((val.value & intValue) != 0)
                                {
                                    // Every entry sharing at least one bit with the value is
                                    // listed, joined by " + ", and the trailing separator is
                                    // trimmed afterwards.
                                    text.AppendFormat("{0} + ", val.desc);
                                }
                            }
                            value = text.ToString().Trim().TrimEnd(new char[] { '+', ' ' });

                            // A BitArray built from one int holds 32 bits, with bit i of the value
                            // at index i.
                            var bitArray = new BitArray(new int[] { intValue });
                            dataVal = new BinaryBitArrayValue(bitArray);
                        }
                        catch (Exception ex)
                        {
                            value = "";
                        }
                        break;

                    case (uint)HART_TYPE.HT_ASCII:          //ascii型
                    case (uint)HART_TYPE.HT_PACKED_ASCII: // added for PACKED ASCII data type.
                        // Both ASCII kinds are read one byte per character up to the first zero
                        // byte; see ConvertBytesToStr.
                        value = ConvertBytesToStr(ref dataValues, 1);
                        dataVal = new StringValue(value);
                        break;
                    default:
                        break;
                }
            }
        }

        /// <summary>
        /// Encodes dataValue into the variable's byte layout, the reverse of ConvertStrEachType.
        /// Numbers go through their string form and are divided by the scale. Int8, Int64,
        /// RangeEnum, Null and any unlisted type return null. dataValue's class must match its
        /// Datatype, since each case casts with as and reads Value directly.
        /// </summary>
        public byte[] ConvertDataToByte(IVariable variable, DataValue dataValue)
        {
            switch (dataValue.Datatype)
            {
                case Datatype.Float32:
                    var floatValue = dataValue as Welbetor.IA.Dtm.AdvanceFunction.DataTypes.FloatValue;
                    return ConvertFloatToBytes(floatValue.Value.ToString(), variable.misc.scale, (int)variable.type_size.size);
                case Datatype.Float64:
                    var doubleValue = dataValue as Welbetor.IA.Dtm.AdvanceFunction.DataTypes.DoubleValue;
                    return ConvertDoubleToBytes(doubleValue.Value.ToString(), variable.misc.scale, (int)variable.type_size.size);
                case Datatype.Int8:
                    return null;
                case Datatype.Int32:
                    var intValue = dataValue as Welbetor.IA.Dtm.AdvanceFunction.DataTypes.IntValue;
                    return ConvertIntToBytes(intValue.Value.ToString(), variable.misc.scale, (int)variable.type_size.size);
                case Datatype.Int64:
                    return null;
                case Datatype.UInt32:
                    var uintValue = dataValue as Welbetor.IA.Dtm.AdvanceFunction.DataTypes.UIntValue;
                    return ConvertUintToBytes(uintValue.Value.ToString(), variable.misc.scale, (int)variable.type_size.size);
                case Datatype.DateTime:
                case Datatype.ShortDateTime:
                    var dateTimeValue = dataValue as Welbetor.IA.Dtm.AdvanceFunction.DataTypes.DateTimeValue;
                    // The date is formatted with the current culture's short date pattern, and
                    // ConvertDateStrToByte parses it back into three bytes.
                    return ConvertDateStrToByte(dateTimeValue.Value.ToShortDateString(), 3);
                case Datatype.String:
                case Datatype.LongString:
                    var strValue = dataValue as Welbetor.IA.Dtm.AdvanceFunction.DataTypes.StringValue;
                    return ConvertStrToBytes(strValue.Value, (int)variable.type_size.size);
                case Datatype.BinaryBitArray:
                case Datatype.FlexEnum:
                    // Bit arrays and flex enums are packed into a uint, array bit i to value bit
                    // i, and then written as an enum number.
                    var bitValue = dataValue as Welbetor.IA.Dtm.AdvanceFunction.DataTypes.BinaryBitArrayValue;
                    var bit = ConvertBitarrayToUInt(bitValue.Value);
                    return ConvertEnumToBytes(bit.ToString(), (int)variable.type_size.size);
                case Datatype.Enum:
                    var enumValue = dataValue as Welbetor.IA.Dtm.AdvanceFunction.DataTypes.EnumValue;
                    // Only the entry's Index is written, not its description.
                    return ConvertEnumToBytes(enumValue.Value.Index.ToString(), (int)variable.type_size.size);
                case Datatype.RangeEnum:
                    return null;
                case Datatype.SignedByte:
                    var sbyteValue = dataValue as Welbetor.IA.Dtm.AdvanceFunction.DataTypes.SignedByteValue;
                    // unchecked keeps the two's-complement bits, so -1 is written as 0xFF.
                    return new Byte[] { unchecked((byte)sbyteValue.Value) };
                case Datatype.Null:
                default:
                    return null;
            }
        }
        #endregion

        #region. private function Zone
        /// <summary>
        /// Sign-extending decode of a signed integer of size bytes. alignSize rounds size up to a
        /// multiple of four: size 3 gives 4 and size 5 gives 8. Array.Resize pads the copy with
        /// zeros. bytes must hold at least size bytes, or Array.Copy throws. Convert.ToInt32 rounds
        /// the scaled result and throws OverflowException if it does not fit.
        /// </summary>
        protected int ConvertBytesToInt(uint size, double scale, string display, ref Byte[] bytes)
        {
            uint alignSize = ((size - 1) / 4 + 1) * 4;

            Byte[] newBytes = new byte[size];
            Array.Copy(bytes, 0, newBytes, 0, size);
            Array.Resize(ref newBytes, (int)alignSize);

            // The top bytes are filled from the sign bit, so a shorter value is sign-extended.
            if ((newBytes[size - 1] & 0x80) != 0)
            {
                for (uint i = size; i < alignSize; i++)
                {
                    newBytes[i] = 0xFF;
                }
            }
            // Only the first four bytes are read. Example: with size 2 and bytes 34 FF the sign
            // bit is set, so padding gives 34 FF FF FF, which is -204 before scaling.
            double value = BitConverter.ToInt32(newBytes, 0) * scale;

            int convertValue = Convert.ToInt32(value);
            return convertValue;
        }


        /// <summary>
        /// Works like ConvertBytesToInt but without sign extension: the padding stays zero, so
        /// bytes 34 FF give 65332. A negative scaled result makes Convert.ToUInt32 throw
        /// OverflowException.
        /// </summary>
        protected uint ConvertBytesToUint(uint size, double scale, string display, ref Byte[] bytes)
        {
            uint alignSize = ((size - 1) / 4 + 1) * 4;

            Byte[] newBytes = new byte[size];
            Array.Copy(bytes, 0, newBytes, 0, size);
            Array.Resize(ref newBytes, (int)alignSize);

            double value = BitConverter.ToUInt32(newBytes, 0) * scale;

            uint convertValue = Convert.ToUInt32(value);
            return convertValue;
        }

        /// <summary>
        /// Reads a three-byte date (day, month, years since 1900) and returns it as a short date
        /// string in the current culture. A zero in any of the three bytes, or a date DateTime
        /// rejects, gives an empty string.
        /// </summary>
        private string ConvertBytesToDateStr(ref byte[] bytes, int byteSize)
        {
            string value = "";

            if ((bytes[0] == 0) || (bytes[1] == 0) || (bytes[2] == 0))
            {
                return value.Trim(new char[] { '\0' });
            }

            try
            {
                DateTime time = new DateTime(bytes[2] + 1900, bytes[1], bytes[0]);
                value = time.ToShortDateString();
            }
            catch
            {
            }

            return value.Trim(new char[] { '\0' });
        }

        /// <summary>
        /// Formats a time value as text. With a scale other than 1, the raw value is scaled as an
        /// unsigned integer and printed with the display format. Otherwise the four raw bytes are
        /// read as time counts and shown as hours:minutes:seconds. A failure gives an empty string.
        /// </summary>
        protected string ConvertBytesToTimeValueStr(uint size, double scale, string display, ref Byte[] bytes)
        {
            string value = "";

            // Only an empty array takes this early return.
            if ((bytes.Length < 1 && 4 > bytes.Length))
            {
                return value.Trim(new char[] { '\0' });
            }

            if (scale != 1.0f)
            {
                uint uv;
                // Have to deal with scaled time/timevalues
                uv = ConvertBytesToUint(size, scale, display, ref bytes);
                if (display.Equals(""))
                {
                    display = "u";
                }

                StringBuilder s = new StringBuilder();
                // display is a printf conversion written after '%' and is 'u' by default, so 42
                // prints as 42.
                Msvcrt.swprintf(s, '%' + display, uv);
                value = s.ToString();
            }
            else
            {
                try
                {
                    //simple Hart Time
                    UInt32 secsMS;
                    UInt32 secs;
                    UInt32 mins;
                    UInt32 hours;
                    TimeSpan ht;

                    // Example: 119200000 counts / 32000 = 3725 s, which is 62 min 5 s, or 1 h 2
                    // min 5 s, giving 01:02:05. Hours wrap at 24, and fewer than four bytes throw
                    // into the empty catch.
                    secsMS = BitConverter.ToUInt32(bytes, 0);
                    secs = secsMS / TS_SEC_SCALE_FACTOR;
                    mins = secs / TS_SEC_PER_MIN;
                    hours = mins / TS_MIN_PER_HR;
                    secs = secs % TS_SEC_PER_MIN;
                    mins = mins % TS_MIN_PER_HR;
                    hours = hours % TS_HRS_PER_DAY;
                    ht = new TimeSpan((int)hours, (int)mins, (int)secs);
                    value = ht.ToString();
                }
                catch
                {
                }

            }

            return value.Trim(new char[] { '\0' });
        }

        /// <summary>
        /// Decodes an enum number of size bytes and returns it as a decimal string for the caller's
        /// Convert.ToInt32. The zero padding means no sign extension. Example: size 2 with bytes 01
        /// 02 gives 513 on little-endian hardware.
        /// </summary>
        protected string ConvertBytesToEnum(uint size, string display, ref Byte[] bytes)
        {
            uint alignSize = ((size - 1) / 4 + 1) * 4;

            Byte[] newBytes = new byte[size];
            Array.Copy(bytes, 0, newBytes, 0, size);

            if ((size < sizeof(UInt16)) && BitConverter.IsLittleEndian)
            {
                Array.Reverse(newBytes);
            }

            Array.Resize(ref newBytes, (int)alignSize);

            string value = BitConverter.ToInt32(newBytes, 0).ToString();
            return value;
        }

        /// <summary>
        /// Maps each byte to the char with the same code. From the first zero byte on, every char
        /// is zero, so later bytes are dropped and the final trim removes the zeros. Example: 41 42
        /// 00 43 gives "AB".
        /// </summary>
        private string ConvertBytesToStr(ref byte[] bytes, int byteSize)
        {
            if (bytes == null) return "";

            char[] text = new char[bytes.Length];

            bool fill = false;
            for (int i = 0; i < bytes.Length; ++i)
            {
                if (bytes[i] == 0)
                {
                    fill = true;
                }

                if (fill)
                {
                    text[i] = Convert.ToChar(0);
                }
                else
                {
                    text[i] = Convert.ToChar(bytes[i]);
                }
            }

            string value = new string(text);

            return value.Trim(new char[] { '\0' });
        }

        /// <summary>
        /// Keeps the first byte BitConverter gives for each UTF-16 char, which is the low byte on
        /// little-endian hardware. It then pads with zeros or cuts to byteSize: "AB" with byteSize
        /// 4 gives 41 42 00 00, and with byteSize 1 only 41.
        /// </summary>
        protected byte[] ConvertStrToBytes(string str, int byteSize)
        {
            char[] value = str.ToCharArray(0, str.Length);
            Byte[] convertValue = new byte[str.Length];
            byte[][] bytedata = new byte[str.Length][];
            for (int i = 0; i < value.Length; i++)
            {
                bytedata[i] = BitConverter.GetBytes(value[i]);
                convertValue[i] = bytedata[i][0];
            }
            Array.Resize(ref convertValue, byteSize);
            return convertValue;
        }

        /// <summary>
        /// Dividing by the scale undoes the multiply in ConvertStrEachType, so 1.0 with scale 0.1
        /// stores 10.0. The first byteSize bytes of the float are copied, and a byteSize above 4
        /// makes Array.Copy throw.
        /// </summary>
        protected byte[] ConvertFloatToBytes(string str, double scale, int byteSize)
        {
            double value = Convert.ToDouble(str);
            value = value / scale;
            float convertedValue = Convert.ToSingle(value);
            byte[] wvalue = BitConverter.GetBytes(convertedValue);

            byte[] convertValue = new byte[byteSize];
            Array.Copy(wvalue, convertValue, byteSize);
            return convertValue;
        }

        /// <summary>
        /// Works like ConvertFloatToBytes with an eight-byte double, so byteSize may be up to 8.
        /// </summary>
        protected byte[] ConvertDoubleToBytes(string str, double scale, int byteSize)
        {
            double value = Convert.ToDouble(str);
            value = value / scale;
            byte[] wvalue = BitConverter.GetBytes(value);

            byte[] convertValue = new byte[byteSize];
            Array.Copy(wvalue, convertValue, byteSize);
            return convertValue;
        }

        /// <summary>
        /// The quotient is rounded to int, and overflow throws. Only the low byteSize bytes are
        /// kept, so 300 written into one byte stores 0x2C.
        /// </summary>
        protected byte[] ConvertIntToBytes(string str, double scale, int byteSize)
        {
            double value = Convert.ToDouble(str);
            value = value / scale;
            int convertInt = Convert.ToInt32(value);
            byte[] wvalue = BitConverter.GetBytes(convertInt);

            byte[] convertValue = new byte[byteSize];
            Array.Copy(wvalue, convertValue, byteSize);
            return convertValue;
        }

        /// <summary>
        /// Unsigned form of ConvertIntToBytes; a negative quotient makes Convert.ToUInt32 throw.
        /// </summary>
        protected byte[] ConvertUintToBytes(string str, double scale, int byteSize)
        {
            double value = Convert.ToDouble(str);
            value = value / scale;
            UInt32 convertInt = Convert.ToUInt32(value);
            byte[] wvalue = BitConverter.GetBytes(convertInt);

            byte[] convertValue = new byte[byteSize];
            Array.Copy(wvalue, convertValue, byteSize);
            return convertValue;
        }

        protected byte[] ConvertEnumToBytes(string str, int byteSize)
        {
            return ConvertHelper.ConvertEnumToBytes(str, byteSize);
        }
        
        /// <summary>
        /// Writes the day, month and years since 1900 into bytes 0 to 2, the layout the date
        /// decoders read. The array has at least three bytes, and a string TryParse rejects leaves
        /// it all zero.
        /// </summary>
        protected byte[] ConvertDateStrToByte(string str, int byteSize)
        {
            Byte[] convertValue = new byte[byteSize < 3 ? 3 : byteSize];
            if (!DateTime.TryParse(str, out DateTime time))
            {
                return convertValue;
            }

            convertValue[2] = (byte)(time.Year - 1900);
            convertValue[1] = (byte)(time.Month);
            convertValue[0] = (byte)(time.Day);

            return convertValue;
        }

        /// <summary>
        /// Packs up to 32 bits into a uint, array bit i to result bit i: bits 0 and 2 set give 5.
        /// More than 32 bits throw FormatException.
        /// </summary>
        private uint ConvertBitarrayToUInt(BitArray bitArray)
        {
            uint result = 0;

            if (bitArray.Length > 32)
                throw new FormatException();

            for (var i = 0; i != bitArray.Length; i++)
            {
                if (bitArray[i])
                    result |= (uint)(1 << i);
            }

            return result;
        }
        #endregion

    }   // End of Class
}
