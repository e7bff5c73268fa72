/*
 * Maps CLR types to TValueType codes and turns strings into boxed values of the matching CLR type.
 * The Type-based overloads first map through ToLocalType, and every overload ends in
 * GetTypeInstance(TValueType, string), which parses with the framework Parse methods. Overloads
 * without a string use "0", so numeric types yield a boxed zero of that type. ParameterInfo uses
 * these zero instances to seed its value and limit fields.
 */
using System;

namespace Welbetor.Dtm.QualeNor.Service
{
    public class ObjectFactory
    {
        /// <summary>
        /// Private, so the class is reached only through its static members.
        /// </summary>
        private ObjectFactory()
        {
        }

        /// <summary>
        /// Convert the CLR type to TValueType
        /// </summary>
        /// <param name="t">Needed conversion type</param>
        /// <returns>TValueType</returns>
        public static TValueType ToLocalType(Type t)
        {
            // Only exact type matches count. Any type not tested here, such as UInt64, Boolean or
            // a subclass, falls through to VALTYPE_OBJECT. No branch returns the DATE, PACKEDASCII
            // or BYTEARRAY codes.
            if (typeof(UInt32).Equals(t))
            {
                return TValueType.VALTYPE_UINT32;
            }
            if (typeof(UInt16).Equals(t))
            {
                return TValueType.VALTYPE_UINT16;
            }
            if (typeof(Int64).Equals(t))
            {
                return TValueType.VALTYPE_INT64;
            }
            if (typeof(Int32).Equals(t))
            {
                return TValueType.VALTYPE_INT32;
            }
            if (typeof(Int16).Equals(t))
            {
                return TValueType.VALTYPE_INT16;
            }
            if (typeof(Byte).Equals(t))
            {
                return TValueType.VALTYPE_BYTE;
            }
            if (typeof(Single).Equals(t))
            {
                return TValueType.VALTYPE_SINGLE;
            }
            if (typeof(Double).Equals(t))
            {
                return TValueType.VALTYPE_DOUBLE;
            }
            if (typeof(String).Equals(t))
            {
                return TValueType.VALTYPE_STRING;
            }
            else
            {
                return TValueType.VALTYPE_OBJECT;
            }
        }

        /// <summary>
        /// GetTypeInstance
        /// </summary>
        /// <param name="t">local types</param>
        public static object GetTypeInstance(Type t)
        {
            // Example: typeof(UInt16) maps to VALTYPE_UINT16, and UInt16.Parse("0") returns a
            // boxed ushort 0. For an unlisted type the OBJECT code reaches the default branch, and
            // the string "0" itself comes back.
            return GetTypeInstance(ToLocalType(t), "0");
        }

        /// <summary>
        /// GetTypeInstance
        /// </summary>
        /// <param name="t">local types</param>
        public static object GetTypeInstance(Type t, string strValue)
        {
            return GetTypeInstance(ToLocalType(t), strValue);
        }

        /// <summary>
        /// GetTypeInstance
        /// </summary>
        /// <param name="t">TValueType</param>
        public static object GetTypeInstance(TValueType t)
        {
            return GetTypeInstance(t, "0");
        }

        /// <summary>
        /// GetTypeInstance
        /// </summary>
        /// <param name="t">local types</param>
        public static object GetTypeInstance(TValueType t, string strValue)
        {
            object var;

            try
            {
                switch (t)
                {
                    case TValueType.VALTYPE_BYTE:
                        var = Byte.Parse(strValue);
                        break;
                    case TValueType.VALTYPE_INT16:
                        var = Int16.Parse(strValue);
                        break;
                    case TValueType.VALTYPE_INT32:
                        var = Int32.Parse(strValue);
                        break;
                    case TValueType.VALTYPE_INT64:
                        var = Int64.Parse(strValue);
                        break;
                    case TValueType.VALTYPE_UINT16:
                        var = UInt16.Parse(strValue);
                        break;
                    case TValueType.VALTYPE_UINT32:
                        var = UInt32.Parse(strValue);
                        break;
                    case TValueType.VALTYPE_SINGLE:
                        // Single and Double parse with the current culture, so the decimal
                        // separator follows the machine settings.
                        var = Single.Parse(strValue);
                        break;
                    case TValueType.VALTYPE_DOUBLE:
                        var = Double.Parse(strValue);
                        break;
                    case TValueType.VALTYPE_STRING:
                        var = strValue;
                        break;
                    case TValueType.VALTYPE_PACKEDASCII:
                        var = strValue;
                        break;
                    // DATE values are held as UInt32, the same representation
                    // ParameterInfo.ConvertToLocalType uses.
                    case TValueType.VALTYPE_DATE:
                        var = UInt32.Parse(strValue);
                        break;
                    case TValueType.VALTYPE_BYTEARRAY:
                        var = DTMDataConverter.HexStr2HexArray(strValue);
                        break;
                    // OBJECT and any other unlisted code return the input string unchanged, so no
                    // parse error can occur there.
                    default:
                        var = strValue;
                        break;
                }
            }
            catch (Exception e)
            {
                // Any parse failure, such as "300" for BYTE (overflow) or "abc" for INT32, becomes
                // an ArgumentException. Its message is the input string followed directly by the
                // original message, and the original exception is not attached.
                throw new ArgumentException(strValue + e.Message);
            }
            return var;
        }
    }
}
