/*
 * Implements the WPF value-converter interface, but both Convert and ConvertBack throw
 * NotSupportedException for every input, so any binding that uses this converter throws when it
 * converts.
 */
using System;
using System.Windows.Data;

namespace Welbetor.IA.Dyf.Fcw.UI.Converters
{
    public class ConditionalConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            throw new NotSupportedException();
        }

        public object ConvertBack(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            throw new NotSupportedException();
        }
    }
}
