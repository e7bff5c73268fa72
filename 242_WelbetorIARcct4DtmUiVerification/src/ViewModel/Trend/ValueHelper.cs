/*
 * Conversion helpers for chart values: a culture-independent double conversion, and an extension
 * that turns an IComparable range into a double range.
 */
using System;
using System.Globalization;
using System.Windows.Controls.DataVisualization;

namespace Welbetor.IA.Rcct4.Dtm.Ui.Verification3.ViewModel.Trend
{
    /// <summary>
    /// 
    /// </summary>
    static class ValueHelper
    {
        /// <summary>
        /// ToDouble
        /// </summary>
        /// <param name="value"></param>
        /// <returns></returns>
        public static Double ToDouble(object value)
        {
            // InvariantCulture makes a string such as "1.5" convert the same way whatever the
            // machine's regional settings are.
            return System.Convert.ToDouble(value, CultureInfo.InvariantCulture);
        }

        /// <summary>
        /// ToDoubleRange
        /// </summary>
        /// <param name="range"></param>
        /// <returns></returns>
        public static Range<double> ToDoubleRange(this Range<IComparable> range)
        {
            // An empty source range maps to an empty double range, so no cast is tried on missing
            // bounds.
            if (!range.HasData)
            {
                return new Range<double>();
            }
            else
            {
                // These are unboxing casts, so Minimum and Maximum must be boxed doubles. A boxed
                // int, for example, throws InvalidCastException.
                return new Range<double>((double)range.Minimum, (double)range.Maximum);
            }
        }
    }
}
