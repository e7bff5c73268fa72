using System;
using System.Globalization;

namespace Welbetor.Dtm.EddlViewControl.Charting
{
    /// <summary>
    /// Axis data type for plain numbers: any value convertible to double is placed at its own
    /// value.
    /// </summary>
    public class DoubleAxisData : IAxisDataType
    {
        public int Compare(object valueOne, object valueTwo)
        {
            return ToAxisDouble(valueOne).CompareTo(ToAxisDouble(valueTwo));
        }

        /// <summary>
        /// Null, non-numeric text and NaN are not valid.
        /// </summary>
        public bool ValidData(object value)
        {
            try
            {
                return value != null && !double.IsNaN(ToAxisDouble(value));
            }
            catch { }
            return false;
        }

        public virtual double DataLengthToDoubleAxisLength(object value)
        {
            return ToAxisDouble(value);
        }

        public virtual double ToAxisDouble(object value)
        {
            return Convert.ToDouble(value, CultureInfo.InvariantCulture);
        }

        public virtual object ToDataValue(double value)
        {
            return value;
        }
    }
}
