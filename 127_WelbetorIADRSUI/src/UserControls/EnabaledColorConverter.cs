/*
 * Maps a bool to a brush for WPF bindings: true gives white, false light gray. It works one way
 * only; the value must be a boxed bool, and converting back throws.
 */
using System;
using System.Windows.Data;
using System.Windows.Media;

namespace Welbetor.IA.DRS.UI.UserControls
{
    public class EnabaledColorConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            if ((bool)value)
            {
                return Brushes.White;
            }
            else
            {
                return Brushes.LightGray;
            }
        }

        public object ConvertBack(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            throw new NotImplementedException();
        }
    }
}
