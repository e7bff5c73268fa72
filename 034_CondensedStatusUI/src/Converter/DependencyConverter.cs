/*
 * Turns a bool into a left-arrow glyph when it is true and into an empty string when it is false.
 */
using System;
using System.Windows.Data;

namespace CondensedStatus.UI.Converter
{
    public class DependencyConverter : IValueConverter
    {
        public object Convert(object value, System.Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            // A null or non-bool value throws on this unboxing cast.
            bool boolValue = (bool)value;

            if (boolValue)
            {
                return "←";
            }
            return "";
        }

        public object ConvertBack(object value, System.Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            throw new System.NotImplementedException();
        }
    }
}
