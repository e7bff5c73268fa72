/*
 * Replaces the NoEffect map value with "-" for display. Every other value passes through unchanged
 * for the binding to format.
 */
using System;
using System.Windows.Data;

namespace CondensedStatus.UI.Converter
{
    public class MapMapViewConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            // The value is compared through its string form, so a NoEffect enum value and the
            // string "NoEffect" are both replaced. A null value throws here.
            if (value.ToString() == "NoEffect")
            {
                return "-";
            }
            return value;
        }

        public object ConvertBack(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            throw new NotImplementedException();
        }
    }
}
