/*
 * Turns a DataValue into display text based on the Datatype the caller supplies.
 * ConverToValueString picks one typed getter per case. Each getter asks DataValueConverter.Convert
 * for its target type, casts the result with 'as', and falls back to a default such as 0, -1 or an
 * empty string when the cast gives null. The static IsPacedASCII flag is shared by all callers and
 * is copied into DataValueConverter only before string conversions. Exceptions raised inside the
 * switch become a fixed error text instead of reaching the caller.
 */
using System;
using System.Linq;
using System.Text;
using Welbetor.IA.Dtm.AdvanceFunction.DataTypes;

namespace Welbetor.IA.VerificationTool.UI.Model
{
   public static class ParameterConverter
    {
        /// <summary>
        /// Static, so setting it changes string conversion for every caller in the process, not
        /// just the current one.
        /// </summary>
        private static bool isPacedASCII = false;
        public static bool IsPacedASCII
        {
            get { return ParameterConverter.isPacedASCII; }
            set { ParameterConverter.isPacedASCII = value; }
        
        }
        /// <summary>
        /// A Datatype with no case here leaves the result as an empty string, which looks the same
        /// as an empty string value.
        /// </summary>
        public static string ConverToValueString(DataValue value, Datatype valueType)
        {
            string convertServerString = string.Empty;
            try
            {
                switch (valueType)
                {
                    case Datatype.SByte:
                        convertServerString = GetSByteVairalbeValue(value).ToString();
                        break;
                    case Datatype.Byte:
                        convertServerString = GetByteVairalbeValue(value).ToString();
                        break;
                    case Datatype.BinaryByteArray:
                        convertServerString = GetBinaryByteArrayVairalbeValue(value);
                        break;
                    case Datatype.String:
                        convertServerString = GetStringVariableValue(value).ToString();
                        break;
                    case Datatype.Float:
                        convertServerString = GetFloatVariableValue(value).ToString();
                        break;
                    case Datatype.Int:
                        convertServerString = GetIntVariableValue(value).ToString();
                        break;
                    case Datatype.UInt:
                        uint intvalue = GetUIntVariableValue(value);
                        convertServerString = intvalue.ToString();
                        break;
                    case Datatype.Long:
                        convertServerString = GetLongVariableValue(value).ToString();
                        break;
                    case Datatype.ULong:
                        convertServerString = GetULongVariableValue(value).ToString();
                        break;
                    case Datatype.Enum:
                        convertServerString = GetEnumVairalbeValue(value).ToString();
                        break;
                }
            }
            catch
            {
               // Any exception from the getters ends up here. For example, reading element 0 of an
               // empty byte array in the Byte getter lands here instead of throwing.
               convertServerString = "DATA HAS Error !!!";
            }
            return convertServerString;
        }

        #region 各类型Value值
         public static string GetStringVariableValue(DataValue value)
        {
            // Copied on every call, so whatever DataValueConverter.IsPacedASCII held before is
            // replaced by this class's value.
            DataValueConverter.IsPacedASCII = ParameterConverter.IsPacedASCII;
            StringValue val = DataValueConverter.Convert(value, Datatype.String) as StringValue;

            if (val == null)
            {
                return string.Empty;
            }

            return val.Value;
        }

         /// <summary>
         /// Returns -1 when conversion fails, unlike the other numeric getters, which return 0. A
         /// real value of -1 cannot be told apart from a failure.
         /// </summary>
         public static sbyte GetSByteVairalbeValue(DataValue value)
         {
             SignedByteValue val = DataValueConverter.Convert(value, Datatype.SByte) as SignedByteValue;

             if (val == null)
             {
                 return -1;
             }

             return val.Value;
         }

         /// <summary>
         /// Returns the Index of the enum entry rather than its text. A failed conversion or a null
         /// entry gives 0, the same as index 0.
         /// </summary>
         public static uint GetEnumVairalbeValue(DataValue value)
         {
             EnumValue enumval = DataValueConverter.Convert(value, Datatype.Enum) as EnumValue;

             if (enumval == null || enumval.Value == null)
             {
                 return 0;
             }

             return enumval.Value.Index;
         }

         /// <summary>
         /// Requests Datatype.Byte but reads the result as a BinaryByteArrayValue and returns only
         /// its first element.
         /// </summary>
         public static byte GetByteVairalbeValue(DataValue value)
         {
             BinaryByteArrayValue val = DataValueConverter.Convert(value, Datatype.Byte) as BinaryByteArrayValue;

             if (val == null)
             {
                 return 0;
             }

             return val.Value[0];
         }

         /// <summary>
         /// Builds uppercase hex with two digits per byte, so bytes 0x0A and 0xFF give "0AFF". A
         /// failed conversion, a null array or an empty array gives an empty string.
         /// </summary>
         public static string GetBinaryByteArrayVairalbeValue(DataValue value)
         {
             BinaryByteArrayValue val = DataValueConverter.Convert(value, Datatype.BinaryByteArray) as BinaryByteArrayValue;
             string convertString = string.Empty;

             if (val != null)
             {
                 byte[] result = val.Value;
                 if (result != null && result.Count() > 0)
                 {
                     foreach (var character in result)
                     {
                         // X2 pads each byte to two characters, so the text is always twice as
                         // long as the byte count.
                         convertString += character.ToString("X2");
                     }
                 }
                 else
                 {
                     convertString = string.Empty;
                 }
             }
             return convertString;
         }

         /// <summary>
         /// A failed conversion returns 0.0f, which cannot be told apart from a stored zero.
         /// </summary>
         public static float GetFloatVariableValue(DataValue value)
         {
             FloatValue val = DataValueConverter.Convert(value, Datatype.Float) as FloatValue;

             if (val == null)
             {
                 return 0.0f;
             }

             return val.Value;
         }

         public static int GetIntVariableValue(DataValue value)
         {
             IntValue val = DataValueConverter.Convert(value, Datatype.Int) as IntValue;

             if (val == null)
             {
                 return 0;
             }

             return val.Value;
         }

         /// <summary>
         /// Like the other unsigned and integer getters, returns 0 when the converted value is not
         /// the expected type.
         /// </summary>
         public static uint GetUIntVariableValue(DataValue value)
         {
             UIntValue val = DataValueConverter.Convert(value, Datatype.UInt) as UIntValue;
             if (val == null)
             {
                 return 0;
             }

             return val.Value;
         }

         public static long GetLongVariableValue(DataValue value)
         {
             LongValue val = DataValueConverter.Convert(value, Datatype.Long) as LongValue;

             if (val == null)
             {
                 return 0;
             }

             return val.Value;
         }

         public static ulong GetULongVariableValue(DataValue value)
         {
             ULongValue val = DataValueConverter.Convert(value, Datatype.ULong) as ULongValue;

             if (val == null)
             {
                 return 0;
             }

             return val.Value;
         }
        #endregion
    }
}
