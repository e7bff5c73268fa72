/*
 * Builds the lines of a service report, one per variable: the label padded on the right to 35
 * characters, a tab, a comma and the value. Each method picks a value format from the variable's
 * type, or in one case its name, and throws ArgumentException for a null variable. Upload lines
 * show integers in fixed-width hex. Decode lines show them in decimal and can reinterpret stored
 * bits as a float. String and date lines fall back to the bare label for other types.
 */
using System;
using System.Text;
using QualeNor.Model.Variables;
using QualeNor.Model;

namespace QualeNor.Service.EJX910.Model
{
    /// <summary>
    /// Output log string formatter.
    /// </summary>
    public class OutputStringFormater
    {
        /// <summary>
        /// Updates the hexorfloat upload string.
        /// </summary>
        /// <param name="variable">The variable.</param>
        /// <param name="label">The label.</param>
        /// <returns></returns>
        /// <exception cref="System.ArgumentException">variable is null.</exception>
        public string UpdateHEXorFLOATUploadString(Variable variable, string label)
        {
            if (variable == null)
                throw new ArgumentException("variable is null.");
            string buf = string.Empty;
            // The casts unbox Value, so the boxed type must match the cast exactly or an
            // InvalidCastException results, and an unlisted type returns an empty string. Widths
            // follow the type size: a byte of 10 prints as 0A, and a uint of 255 prints as
            // 000000FF.
            switch (variable.Type)
            {
                case TValueType.VALTYPE_BYTE: // HEX8
                    buf = string.Format("{0,-35:s}\t, {1:X2}\r\n", label, (byte)(variable.Value));
                    break;
                case TValueType.VALTYPE_UINT16: // HEX16
                    buf = string.Format("{0,-35:s}\t, {1:X4}\r\n", label, (UInt16)(variable.Value));
                    break;
                case TValueType.VALTYPE_UINT32: // HEX32
                    buf = string.Format("{0,-35:s}\t, {1:X8}\r\n", label, (UInt32)(variable.Value));
                    break;
                case TValueType.VALTYPE_SINGLE: // Float
                    buf = string.Format("{0,-35:s}\t, {1:F}\r\n", label, (float)variable.Value);
                    break;
                default:
                    break;
            }
            return buf;
        }

        /// <summary>
        /// A string variable gives label and value, and any other type gives the label alone. The
        /// newline is added after the switch, so both paths end in Environment.NewLine rather than
        /// the literal \r\n used elsewhere.
        /// </summary>
        public string UpdateBSTRDataString(Variable variable, string label)
        {
            if (variable == null)
                throw new ArgumentException("variable is null.");
            string buf = string.Empty;
            switch (variable.Type)
            {
                case TValueType.VALTYPE_STRING: // Description
                    buf = string.Format("{0,-35:s}\t, {1:s}", label, variable.Value);
                    break;
                default:
                    buf = label;
                    break;
                
            }
            return buf += Environment.NewLine;
        }

        /// <summary>
        /// Updates the date data string.
        /// </summary>
        /// <param name="variable">The variable.</param>
        /// <param name="label">The label.</param>
        /// <returns></returns>
        /// <exception cref="System.ArgumentException">variable is null.</exception>
        public string UpdateDATEDataString(Variable variable, string label)
        {
            if (variable == null)
                throw new ArgumentException("variable is null.");
            string buf = string.Empty;
            switch (variable.Type)
            {
                case TValueType.VALTYPE_DATE: // DATE
                    // Date lines use DisplayValue, the variable's formatted text, instead of the
                    // raw Value.
                    buf = string.Format("{0,-35:s}\t, {1:s}\r\n", label, variable.DisplayValue);
                    break;
                case TValueType.VALTYPE_DATEANDTIME: // DATE
                    buf = string.Format("{0,-35:s}\t, {1:s}\r\n", label, variable.DisplayValue);
                    break;
                default:
                    buf = label + Environment.NewLine;
                    break;
            }
            return buf;
        }

        /// <summary>
        /// Updates the hexorfloat decode string.
        /// </summary>
        /// <param name="variable">The variable.</param>
        /// <param name="label">The label.</param>
        /// <returns></returns>
        /// <exception cref="System.ArgumentException">variable is null.</exception>
        public string UpdateHEXorFLOATDecodeString(Variable variable, string label)
        {
            if (variable == null)
                throw new ArgumentException("variable is null.");
            string buf = string.Empty;
            // The switch is on the variable's name, not its type, so the named cases below take
            // precedence over the type-based default.
            switch (variable.Name)
            {
                case "Soft rev":
                    // The 0.00 format always shows two decimals, so 1.5 prints as 1.50.
                    buf = string.Format("{0,-35:s}\t, {1:0.00}\r\n", label, variable.Value);
                    break;
                case "DP Max Range":
                case "SP Max Range":
                case "FlowRate Max":
                case "FlowRate Min":
                case "ExtTemp Max":
                case "ExtTemp Min":
                case "ExtTemp Reg Max":
                case "ExtTemp Reg Min":
                    // Value must box a uint holding the raw bits of an IEEE single. GetBytes and
                    // ToSingle use the same byte order, so the bits pass through unchanged:
                    // 0x3F800000 becomes 1.0.
                    uint tempValue = (uint)variable.Value;
                    byte[] tempArray = new byte[4];
                    float floatValue = 0;
                    tempArray = BitConverter.GetBytes(tempValue);
                    floatValue = BitConverter.ToSingle(tempArray, 0);
                    buf = string.Format("{0,-35:s}\t, {1:s}\r\n", label, DataUtility.Float2String(floatValue));
                    break;
                default:
                    // Other names print integers in decimal rather than hex, and a type outside
                    // these four leaves the line empty.
                    if (variable.Type == TValueType.VALTYPE_BYTE) // HEX8
                    {
                        buf = string.Format("{0,-35:s}\t, {1:d}\r\n", label, (byte)(variable.Value));
                    }
                    else if (variable.Type == TValueType.VALTYPE_UINT16) // HEX16
                    {
                        buf = string.Format("{0,-35:s}\t, {1:d}\r\n", label, (UInt16)(variable.Value));
                    }
                    else if (variable.Type == TValueType.VALTYPE_UINT32) // HEX32
                    {
                        buf = string.Format("{0,-35:s}\t, {1:d}\r\n", label, (UInt32)(variable.Value));
                    }
                    else if (variable.Type == TValueType.VALTYPE_SINGLE) // Float
                    {
                        buf = string.Format("{0,-35:s}\t, {1:G}\r\n", label, variable.Value);
                    }
                    break;
            }
            return buf;
        }
    }
}
