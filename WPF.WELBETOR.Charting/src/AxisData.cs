using System;
using System.Globalization;

namespace WPF.WELBETOR.Charting
{
    /// <summary>
    /// The value type of an axis: turns the point values into the doubles the scale places and
    /// the tick values into label text.
    /// </summary>
    public interface IAxisData
    {
        bool IsValid(object value);
        double ToDouble(object value);
        string ToLabel(double value);
    }

    /// <summary>
    /// Axis data for numeric values; NaN and infinite values are not drawn.
    /// </summary>
    public class DoubleAxisData : IAxisData
    {
        public DoubleAxisData()
        {
            LabelFormat = "G";
        }

        /// <summary>Format string of the tick labels.</summary>
        public string LabelFormat { get; set; }

        public bool IsValid(object value)
        {
            if (value == null || !(value is IConvertible))
            {
                return false;
            }
            double d = Convert.ToDouble(value, CultureInfo.InvariantCulture);
            return !double.IsNaN(d) && !double.IsInfinity(d);
        }

        public double ToDouble(object value)
        {
            return Convert.ToDouble(value, CultureInfo.InvariantCulture);
        }

        public string ToLabel(double value)
        {
            return value.ToString(LabelFormat, CultureInfo.CurrentCulture);
        }
    }
}
