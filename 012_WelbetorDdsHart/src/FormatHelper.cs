using System;
using YDDSHLib;

namespace Welbetor.Dds.Hart
{
    /// <summary>
    /// Picks a display format the rest of the tool can show for integer and unsigned values. Any
    /// format containing "64" is replaced, so a 64-bit width request falls back to the plain form.
    /// </summary>
    [Serializable]
    public class FormatHelper
    {
        // C# Reference
        // *  ------------------------------------------------------------------------------------
        // *  Type  Standard Numeric,  Any Custom Numeric
        // *  char  Type  Format Specifier  Format Specifier Name
        // *  ------------------------------------------------------------------------------------
        // *
        // *  “C” or “c”  C ,  Currency
        // *  “D” or “d”  D ,  Decimal
        // *  “E” or “e”  E ,  Exponential
        // *  “F” or “f”  F ,  Fixed-point
        // *  “G” or “g”  G ,  General
        // *  “N” or “n”  N ,  Number
        // *  “P” or “p”  P ,  Percent
        // *  “R” or “r”  R ,  Round-trip
        // *  “X” or “x”  X ,  Hexadecimal

        static public string ConvertIfNotSupportedFormat(string inFormat, ValueType valueType)
        {
            string ret;
            switch(valueType)
            {
                case ValueType.INTEGER:
                    // An empty or null format falls back to "d", so callers always get a non-empty
                    // format for INTEGER values.
                    if (string.IsNullOrEmpty(inFormat))
                        ret = "d";
                    else if (inFormat.Contains("64"))
                        ret = "d";
                    else
                        ret  = inFormat;
                    break;
                case ValueType.UNSIGNED:
                    // UNSIGNED gets "u" rather than "d" in the same two cases. For example, null
                    // becomes "u" and "I64u" becomes "u", while "x" is kept as it is.
                    if (string.IsNullOrEmpty(inFormat))
                        ret = "u";
                    else if (inFormat.Contains("64"))
                        ret = "u";
                    else
                        ret  = inFormat;
                    break;
                // Every other value type keeps its format unchanged, including null.
                default:
                    ret  = inFormat;
                    break;
            }
            return ret;
        }
    }
}
