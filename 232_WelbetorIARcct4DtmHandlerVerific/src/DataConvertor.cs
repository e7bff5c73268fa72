/*
 * Turns a device DataValue into a string by switching on its Datatype. Bit values become the
 * integer formed by their first 32 bits, byte arrays their bytes as concatenated decimal text, and
 * enums their index. Strings, integers, floats and dates become their text form. Types listed
 * without a conversion, and any type not matched, yield an empty string.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using Welbetor.IA.Dtm.AdvanceFunction.DataTypes;

namespace Welbetor.IA.Rcct4.Dtm.Handler.Verification
{
    /// <summary>
    /// DataConvertor
    /// </summary>
    public static class DataConvertor
    {
        /// <summary>
        /// Process DataValue
        /// </summary>
        /// <param name="dv"></param>
        /// <returns></returns>
        public static string ProcessValue(DataValue dv)
        {
            if (null == dv)
            {
                // Null is rejected with an exception; an empty result means the type had no
                // conversion or no value.
                throw new ArgumentNullException("dv");
            }

            string value = string.Empty;

            switch (dv.Datatype)
            {
                case Datatype.Boolean:
                case Datatype.BitEnumerated:
                    BitArray bitValue = dv.Value as BitArray;
                    if (bitValue.Count > 0)
                    {
                        // At least four bytes are allocated, so BitConverter.ToInt32 always has
                        // enough input. CopyTo packs bit 0 into the lowest bit of byte 0, so on a
                        // little-endian machine the bits true, false, true give 5. Bits beyond the
                        // first 32 are dropped.
                        byte[] bytes = new byte[Math.Max(sizeof(int), (bitValue.Length + 7) / 8)];
                        bitValue.CopyTo(bytes, 0);
                        int intValue = BitConverter.ToInt32(bytes, 0);
                        value = intValue.ToString();
                    }
                    break;
                case Datatype.BinaryByteArray:
                    byte[] trans = (dv as BinaryByteArrayValue).Value;
                    // Each byte is written in decimal with no separator, so {1, 23} gives "123".
                    value = ConvertByteArrayToString(trans);
                    break;
                case Datatype.Date:
                    DateTime date = (DateTime)dv.Value;
                    // Only the date part is kept; its time is midnight and it is formatted in the
                    // current culture's default format.
                    value = date.Date.ToString();
                    break;
                case Datatype.EnumValue:
                case Datatype.Enumerated:
                    EnumValue enumValue = dv as EnumValue;
                    if ((enumValue != null) && (enumValue.Value != null))
                    {
                        // The enum's index is returned, not its text.
                        value = enumValue.Value.Index.ToString();
                    }
                    break;
                case Datatype.Float:
                    float fValue = (float)dv.Value;
                    // NaN becomes empty; other floats use the current culture's format, so the
                    // decimal separator may be a comma.
                    value = !Single.IsNaN(fValue) ? fValue.ToString() : string.Empty;
                    break;
                case Datatype.Ia_EnumString:
                case Datatype.String:
                    // Whitespace is trimmed from both ends, so an all-space string ends up empty.
                    string strValue = (dv.Value).ToString().Trim();
                    if (null != strValue)
                    {
                        value = string.IsNullOrEmpty(strValue) ? string.Empty : strValue;
                    }
                    break;
                case Datatype.UInt:
                case Datatype.Integer:
                    // An IntValue holds an int, a UIntValue a uint.
                    value = dv.Value.ToString();
                    break;
                // These types leave the result empty.
                case Datatype.Time:
                    break;
                case Datatype.TimeValue:
                    break;
                case Datatype.DurationTime:
                    break;
                case Datatype.TimeStamp:
                    break;
                case Datatype.Double:
                    break;
                case Datatype.IaSystemTag:
                    break;
                case Datatype.VariablePressure:
                    break;
                case Datatype.Unknown:
                    break;
            }

            return value;
        }

        private static string ConvertByteArrayToString(byte[] bytes)
        {
            StringBuilder sb = new StringBuilder();
            foreach (byte b in bytes)
            {
                sb.Append(b.ToString());
            }
            return sb.ToString();
        }
    }
}
