namespace Welbetor.IA.AdvFunc.FF
{
    using System;
    using Fdt.Datatypes;
    using Welbetor.IA.AdvFunc.FF.Datatypes;
    using Welbetor.IA.Dtm.AdvanceFunction.DataTypes;

    /// <summary>
    /// Parse the instance data.
    /// </summary>
    public class InstanceDataParser
    {
        /// <summary>
        /// Convert float value to a writable string.
        /// </summary>
        /// <param name="floatValue">FloatValue object</param>
        /// <returns>Converted string</returns>
        internal static string ToDataSetFloatValue(FloatValue floatValue)
        {
            if (floatValue != null)
            {
                // "g" gives the shortest round-trippable-style general form, for example 1E+07 or
                // 0.125. It uses the current culture, so the decimal separator can be a comma.
                return floatValue.Value.ToString("g");
            }

            // A null value is written as the text "0.0".
            return "0.0";
        }

        /// <summary>
        /// Returns format of float based on its absolute value.
        /// </summary>
        /// <param name="absoluteValue">Absolute value of a float.</param>
        /// <returns> Desired format of float number.</returns>
        private static string GetFloatFormat(float absoluteValue)
        {
            // Picks a fixed-point pattern so that roughly seven significant digits show. For
            // example, 1234.5 uses "####.00" and gives "1234.50". Values from 0.01 downward keep
            // six decimals.
            string floatFormat = ":f";

            if (absoluteValue >= 100000)
            {
                floatFormat = ".0";
            }
            else if (100000 > absoluteValue && absoluteValue >= 10000)
            {
                floatFormat = "#####.0";
            }
            else if (10000 > absoluteValue && absoluteValue >= 1000)
            {
                floatFormat = "####.00";
            }
            else if (1000 > absoluteValue && absoluteValue >= 100)
            {
                floatFormat = "###.000";
            }
            else if (100 > absoluteValue && absoluteValue >= 10)
            {
                floatFormat = "##.0000";
            }
            else if (10 > absoluteValue && absoluteValue >= 1)
            {
                floatFormat = "0.00000";
            }
            else if (1 > absoluteValue && absoluteValue >= 0.01)
            {
                floatFormat = "0.000000";
            }
            else if (absoluteValue < 0.01)
            {
                floatFormat = "0.000000";
            }

            return floatFormat;
        }
    }
}
