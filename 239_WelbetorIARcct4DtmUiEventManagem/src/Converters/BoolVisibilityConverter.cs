/*
 * Maps a bound bool to WPF visibility for one-way bindings: true shows the element, while false or
 * a value that is not a bool collapses it so it takes no layout space.
 */
using System;
using System.Windows.Data;
using System.Globalization;
using System.Windows;

namespace Welbetor.IA.Rcct4.Dtm.Ui.EventManagement.Converters
{
    public class BoolVisibilityConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            try
            {
                bool result = (bool)value;
                if (result)
                {
                    return Visibility.Visible;
                }

                return Visibility.Collapsed;
            }
            catch(InvalidCastException)
            {
                // A value of another type, such as a string, hides the element instead of failing
                // the binding.
                return Visibility.Collapsed;
            }
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            throw new NotImplementedException();
        }
    }
}
