/*
 * Converts between System.Type and the TValueType codes, and builds a boxed value of a given code
 * from text. ToLocalType maps a CLR type to a code. Every GetTypeInstance overload ends in the
 * (TValueType, string) form: the Type overloads pass through ToLocalType first, and the
 * one-argument overloads supply "0" as the text. Conversion failures leave as ArgumentException.
 * The class holds no state and is used only through its static methods.
 */
using System;

namespace BelneDor
{
    /// <summary>
    /// TValueType与C#类型的对应关系如下：
    ///  VALTYPE_BYTE                Byte
    ///  VALTYPE_INT16               Int16
    ///  VALTYPE_INT32				 Int32
    ///  VALTYPE_INT64				 Int64
    ///  VALTYPE_UINT16              UInt16
    ///  VALTYPE_UINT32              UInt32
    ///  VALTYPE_SINGLE              Single
    ///  VALTYPE_DOUBLE              Double
    ///  VALTYPE_DATE                UInt32
    ///  VALTYPE_STRING              String
    ///  VALTYPE_PACKEDASCII         String
    ///  VALTYPE_BYTEARRAY           Byte[]
    ///  VALTYPE_OBJECT              Object
    /// </summary>
    public class ObjectFactory
    {
        /// <summary>
        /// Private, so no instance can be created from outside; every member is static.
        /// </summary>
        private ObjectFactory()
        {
            //private constructor to ensure that no one tries to instantiate this object
        }

        /// <summary>
        /// 类型转换器，将System.Type类型转化为TValueType类型
        /// </summary>
        /// <param name="t">System.Type类型</param>
        /// <returns>转换后的TValueType类型</returns>
        public static TValueType ToLocalType(Type t)
        {
            //UInt32 
            if (typeof(System.UInt32).Equals(t))
            {
                return TValueType.VALTYPE_UINT32;
            }
                //UInt16 
            else if (typeof(System.UInt16).Equals(t))
            {
                return TValueType.VALTYPE_UINT16;
            }
                //Int64 
            else if (Type.GetType("System.Int64").Equals(t))
            {
                return TValueType.VALTYPE_INT64;
            }
                //Int32  
            else if (Type.GetType("System.Int32").Equals(t))
            {
                return TValueType.VALTYPE_INT32;
            }
                //Int16 
            else if (Type.GetType("System.Int16").Equals(t))
            {
                return TValueType.VALTYPE_INT16;
            }
                //System.Byte
            else if (Type.GetType("System.Byte").Equals(t))
            {
                return TValueType.VALTYPE_BYTE;
            }
                //System.Single
            else if (Type.GetType("System.Single").Equals(t))
            {
                return TValueType.VALTYPE_SINGLE;
            }
                //System.Double
            else if (Type.GetType("System.Double").Equals(t))
            {
                return TValueType.VALTYPE_DOUBLE;
            }
                //System.String
            else if (Type.GetType("System.String").Equals(t))
            {
                return TValueType.VALTYPE_STRING;
            }
                //none of the above, must be Object
            else
            {
                // Any type not tested above falls here, such as Boolean, Char, SByte, UInt64,
                // Decimal or an array. ToLocalType never yields VALTYPE_DATE, VALTYPE_PACKEDASCII
                // or VALTYPE_BYTEARRAY. A value built from such a Type reaches the default branch
                // of GetTypeInstance and comes back as the unchanged string.
                return TValueType.VALTYPE_OBJECT;
            }
        }

        /// <summary>
        /// 生成类型实例
        /// </summary>
        /// <param name="t">类型</param>
        /// <returns>类型实例</returns>
        public static object GetTypeInstance(System.Type t)
        {
            // With the default text "0", a numeric type yields a boxed zero of that type, e.g.
            // typeof(int) gives (int)0, while typeof(string) or any unlisted type gives the string
            // "0".
            return GetTypeInstance(ObjectFactory.ToLocalType(t), "0");
        }
        /// <summary>
        /// 生成类型实例
        /// </summary>
        /// <param name="t">类型</param>
        /// <param name="strValue">容器实例的初始值</param>
        /// <returns>类型实例</returns>
        public static object GetTypeInstance(System.Type t, string strValue)
        {
            return GetTypeInstance(ObjectFactory.ToLocalType(t), strValue);
        }

        /// <summary>
        /// 生成类型实例
        /// </summary>
        /// <param name="t">本地类型</param>
        /// <returns>类型实例</returns>
        public static object GetTypeInstance(TValueType t)
        {
            return GetTypeInstance(t, "0");
        }

        /// <summary>
        /// 生成类型实例
        /// </summary>
        /// <param name="t">本地类型</param>
        /// <param name="strValue">容器实例的初始值</param>
        /// <returns>类型实例</returns>
        public static object GetTypeInstance(TValueType t, string strValue)
        {
            // Parse failures are rethrown below as ArgumentException: FormatException for
            // non-numeric text, OverflowException for a value outside the type's range,
            // ArgumentNullException for null text.
            try
            {
                switch (t)
                {
                    case TValueType.VALTYPE_BYTE:
                        return Byte.Parse(strValue);
                    case TValueType.VALTYPE_INT16:
                        return Int16.Parse(strValue);
                    case TValueType.VALTYPE_INT32:
                        return Int32.Parse(strValue);
                    case TValueType.VALTYPE_INT64:
                        return Int64.Parse(strValue);
                    case TValueType.VALTYPE_UINT16:
                        return UInt16.Parse(strValue);
                    case TValueType.VALTYPE_UINT32:
                        return UInt32.Parse(strValue);
                    case TValueType.VALTYPE_SINGLE:
                        // Single and Double parse with the current culture, so the decimal
                        // separator expected in strValue follows the thread's culture settings.
                        return Single.Parse(strValue);
                    case TValueType.VALTYPE_DOUBLE:
                        return Double.Parse(strValue);
                    case TValueType.VALTYPE_STRING:
                        // Text types return strValue as is, including null; no length or character
                        // check is made.
                        return strValue;
                    case TValueType.VALTYPE_PACKEDASCII:
                        return strValue;
                    case TValueType.VALTYPE_DATE:
                        // A date is carried as a UInt32 parsed from decimal text, exactly as for
                        // VALTYPE_UINT32.
                        return UInt32.Parse(strValue);
                    case TValueType.VALTYPE_BYTEARRAY:
                        return DTMDataConverter.HexStr2HexArray(strValue);
                    default:
                        return strValue;
                }
            }
            catch (Exception e)
            {
                // The message is strValue joined directly to the inner message with no separator,
                // and the inner exception is not attached; e.g. "300" for VALTYPE_BYTE yields
                // "300" followed by the overflow message.
                throw new ArgumentException(strValue + e.Message);
            }
        }
    }
}
