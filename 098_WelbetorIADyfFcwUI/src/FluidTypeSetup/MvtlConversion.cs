/*
 * Formats a double for display in the current culture. NaN and infinities are returned as-is, and
 * other values are first rounded to six significant digits. The result then prints as "0" when
 * smaller in magnitude than smallValue, in scientific form below 0.0001 or from 1,000,000 up,
 * without decimals when whole, and otherwise with up to nine decimals.
 */
using System;
using System.Globalization;

namespace Welbetor.IA.Dyf.Fcw.UI.FluidTypeSetup
{
    /// <summary>
    /// MVTL Conversion logic implementation class.
    /// </summary>
    internal class MvtlConversion
    {
        /// <summary>
        /// Convert to MVTL Format
        /// </summary>
        /// <param name="dblVal"> double(input)</param>
        /// <returns></returns>

        public static string ConvertToMvtlFormat(double dblVal)
        {
            double largevalue = 1000000;
            double lowerValue = 0.0001;
            double smallValue =  1.401298E-45;
            string convertedValue = null;
            const string LTMVTL = "1.#INF";
            const string LTMTMVTL = "1.#QNAN";
            convertedValue = dblVal.ToString(CultureInfo.CurrentCulture);
            if (convertedValue.Contains(LTMVTL) || convertedValue.Contains(LTMTMVTL) || double.IsNaN(dblVal) || double.IsInfinity(dblVal))
                return dblVal.ToString(CultureInfo.CurrentCulture);

            // Round-tripping through "0.0####E+00" keeps one leading digit and up to five more:
            // 123.456789 becomes 1.23457E+02, then 123.457.
            var dblConvertVal = Convert.ToDouble(dblVal.ToString("0.0####E+00", CultureInfo.CurrentCulture), CultureInfo.CurrentCulture);
            if (Math.Abs(dblConvertVal) < smallValue)
                return dblConvertVal.ToString("0", CultureInfo.CurrentCulture);

            if (Math.Abs(dblConvertVal) < lowerValue)
                return dblConvertVal.ToString("0.0####E+00", CultureInfo.CurrentCulture);

            if (Math.Abs(dblConvertVal) >= largevalue)
                return dblConvertVal.ToString("0.0####E+00", CultureInfo.CurrentCulture);

            // Values that reach this line are below 1,000,000 in magnitude, so Convert.ToInt32
            // cannot overflow.
            if ((dblConvertVal - Convert.ToInt32(dblConvertVal)) == 0)
                return dblConvertVal.ToString("#####0",CultureInfo.CurrentCulture);

            return dblConvertVal.ToString("#####0.0########",CultureInfo.CurrentCulture);
        }
    }
}
