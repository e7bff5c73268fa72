/*
 * Turns a DataValue into display text according to its Datatype. ConverToValueString picks one
 * typed getter per type; each getter asks DataValueConverter.ConvertToDataValue for the target
 * type and size, casts the result with as, and falls back to a default such as 0, -1 or an empty
 * string when the cast yields null. Exceptions from a getter are caught only in
 * ConverToValueString.
 */
using System;
using System.Linq;

using Welbetor.IA.Dtm.AdvanceFunction.DataTypes;

namespace Welbetor.IA.Device.AdvFunc.Datatypes.Utility
{
    public static class ParameterConverter
    {
        public static string ConverToValueString(DataValue value, Datatype valueType,int dataSize, bool isPacedASCII = false)
        {
            var valueString = string.Empty;
            try
            {
                // A Datatype with no case here leaves the result as an empty string.
                switch (valueType)
                {
                    case Datatype.SignedByte:
                        valueString = GetSByteVairalbeValue(value).ToString();
                        break;
                    case Datatype.BinaryByteArray:
                        valueString = GetBinaryByteArrayVairalbeValue(value);
                        break;
                    case Datatype.String:
                        valueString = GetStringVariableValue(value, isPacedASCII).ToString();
                        break;
                    case Datatype.Float:
                        // ToString uses the current culture, so 1.5 prints as 1.5 or 1,5 depending
                        // on the machine's settings.
                        valueString = GetFloatVariableValue(value).ToString();
                        break;
                    case Datatype.Integer:
                        valueString = GetIntVariableValue(value, dataSize).ToString();
                        break;
                    case Datatype.UnsignedInteger:
                        valueString = GetUIntVariableValue(value, dataSize).ToString();
                        break;
                    case Datatype.Long:
                        valueString = GetLongVariableValue(value).ToString();
                        break;
                    case Datatype.Unsigned64:
                        valueString = GetULongVariableValue(value).ToString();
                        break;
                    case Datatype.EnumString:
                        valueString = GetEnumVairalbeValue(value, dataSize).ToString();
                        break;
                    case Datatype.Byte:
                        valueString = GetByteVairalbeValue(value).ToString();
                        break;
                }
            }
            catch
            {
                // Any exception from conversion or formatting replaces the whole result with this
                // fixed text.
                valueString = "DATA HAS Error !!!";
            }

            return valueString;
        }
        public static string GetStringVariableValue(DataValue value, bool isPacedASCII)
        {
            // Int32.MaxValue is passed as the size for variable-length strings; isPacedASCII is
            // forwarded only here.
            var memberValue = DataValueConverter.ConvertToDataValue(value, Datatype.String, Int32.MaxValue, isPacedASCII) as StringValue;
            if (memberValue == null)
                return string.Empty;

            return memberValue.Value;
        }

        /// <summary>
        /// Signed bytes request a size of 1, and a failed cast yields -1 rather than 0.
        /// </summary>
        public static sbyte GetSByteVairalbeValue(DataValue value)
        {
            var memberValue = DataValueConverter.ConvertToDataValue(value, Datatype.SignedByte, 0x00000001) as SignedByteValue;
            if (memberValue == null)
                return -1;

            return memberValue.Value;
        }

        /// <summary>
        /// Returns the Index of the enum entry, or 0 when the conversion or its Value is null;
        /// dataSize defaults to 4 when called directly.
        /// </summary>
        public static uint GetEnumVairalbeValue(DataValue value, int dataSize = 0x00000004)
        {
            var memberValue = DataValueConverter.ConvertToDataValue(value, Datatype.EnumString, dataSize) as EnumValue;
            if ((memberValue == null) || (memberValue.Value == null))
            {
                return 0;
            }

            return memberValue.Value.Index;
        }

        public static byte GetByteVairalbeValue(DataValue value)
        {
            // A Byte value is read as a BinaryByteArrayValue and only its first element is
            // returned; an empty array throws IndexOutOfRangeException.
            var memberValue = DataValueConverter.ConvertToDataValue(value, Datatype.Byte, 0x00000001) as BinaryByteArrayValue;
            if (memberValue == null)
            {
                return 0;
            }

            return memberValue.Value[0];
        }

        public static string GetBinaryByteArrayVairalbeValue(DataValue value)
        {
            // Each byte becomes two uppercase hex digits, so {0x0A, 0xFF} gives "0AFF"; a null or
            // empty array gives an empty string.
            var memberValue = DataValueConverter.ConvertToDataValue(value, Datatype.BinaryByteArray, Int32.MaxValue) as BinaryByteArrayValue;
            string memberValues = string.Empty;

            if (memberValue != null)
            {
                Byte[] byteValues = memberValue.Value;

                if (byteValues != null)
                {
                    if (byteValues.Count() > 0)
                    {
                        foreach (byte byteValue in byteValues)
                        {
                            memberValues = memberValues + byteValue.ToString("X2");
                        }
                    }
                }
            }

            return memberValues;
        }

        public static float GetFloatVariableValue(DataValue value)
        {
            var memberValue = DataValueConverter.ConvertToDataValue(value, Datatype.Float, 0x00000004) as FloatValue;
            if (memberValue == null)
                return 0.0f;

            return memberValue.Value;
        }

        public static int GetIntVariableValue(DataValue value, int dataSize = 0x00000004)
        {
            // dataSize comes from the caller, 4 by default, while the Long and Unsigned64 getters
            // request 8 bytes.
            var memberValue = DataValueConverter.ConvertToDataValue(value, Datatype.Integer, dataSize) as IntValue;
            if (memberValue == null)
                return 0;

            return memberValue.Value;
        }

        public static uint GetUIntVariableValue(DataValue value, int dataSize = 0x00000004)
        {
            var memberValue = DataValueConverter.ConvertToDataValue(value, Datatype.UnsignedInteger, dataSize) as UIntValue;
            if (memberValue == null)
                return 0;

            return memberValue.Value;
        }

        public static Int64 GetLongVariableValue(DataValue value)
        {
            var memberValue = DataValueConverter.ConvertToDataValue(value, Datatype.Long, 0x00000008) as LongValue;
            if (memberValue == null)
                return 0;

            return memberValue.Value;
        }

        public static ulong GetULongVariableValue(DataValue value)
        {
            var memberValue = DataValueConverter.ConvertToDataValue(value, Datatype.Unsigned64, 0x00000008) as ULongValue;
            if (memberValue == null)
                return 0;

            return memberValue.Value;
        }
    }
}
