using System;

namespace Welbetor.IA.DPharpTI.Service.UI.Model
{
    /// <summary>
    /// Formats a number with a given count of significant digits.
    /// </summary>
    public static class FormatDoubleUtility
    {
        /// <summary>
        /// precision is the count of significant digits: 123.456 with 4 gives "123.5", 0.012345
        /// with 3 gives "0.0123"; digits left of the point are never cut.
        /// </summary>
        public static string FormatDoubleWithPrecision(double value, int precision)
        {
            if (value == 0 || double.IsNaN(value) || double.IsInfinity(value))
            {
                return value.ToString("F" + Math.Max(precision - 1, 0));
            }
            int integerDigits = (int)Math.Floor(Math.Log10(Math.Abs(value))) + 1;
            int decimals = Math.Max(precision - integerDigits, 0);
            return value.ToString("F" + decimals);
        }
    }
}
