using System;
using System.Globalization;
using System.Windows.Controls.DataVisualization;

namespace Welbetor.IA.SELVATRA.Maintenance.UI.Controls
{
    public static class ValueHelper
    {
        /// <summary>
        /// The invariant culture makes strings like "1.5" read the same under any system locale.
        /// </summary>
        public static double ToDouble(object value)
        {
            return Convert.ToDouble(value, CultureInfo.InvariantCulture);
        }

        /// <summary>
        /// A range without data becomes the default range. The unboxing cast only works when both
        /// bounds are boxed doubles.
        /// </summary>
        public static Range<double> ToDoubleRange(this Range<IComparable> range)
        {
            if (!range.HasData)
            {
                return default(Range<double>);
            }

            return new Range<double>((double)range.Minimum, (double)range.Maximum);
        }
    }
}
