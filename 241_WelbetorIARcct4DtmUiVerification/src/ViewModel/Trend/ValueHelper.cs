/*
 * Conversions that turn chart values and ranges into doubles for the trend layout code.
 */
using System;
using System.Windows.Controls.DataVisualization;
using System.Windows.Controls.DataVisualization.Charting;
using System.Windows;

namespace Welbetor.IA.Rcct4.Dtm.Ui.Verification2.ViewModel.Trend
{
    // ValueHelper
    // 
    // Convert a object to double or 
    // convert the specific range to double
   
    static class ValueHelper
    {
        /// <summary>
        /// Invariant culture makes the parsing of strings such as "1.5" independent of the current
        /// culture.
        /// </summary>
        public static double ToDouble(object value)
        {
            return Convert.ToDouble(value, System.Globalization.CultureInfo.InvariantCulture);
        }
        /// <summary>
        /// Each bound is unboxed, so it must be a boxed double. A range without data maps to an
        /// empty double range.
        /// </summary>
        public static Range<double> ToDoubleRange(this Range<IComparable> range)
        {
            if (range.HasData)
            {
                return new Range<double>((double)range.Minimum, (double)range.Maximum);
            }
            else
            {
                return new Range<double>();
            }
        }
    }
}
