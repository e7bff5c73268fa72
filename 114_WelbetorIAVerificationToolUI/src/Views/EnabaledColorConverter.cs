/*
 * WPF value converter that maps a boolean to a background brush: false gives light gray and true
 * gives white.
 */
using System;
using System.Windows.Data;
using System.Windows.Media;

namespace Welbetor.IA.VerificationTool.UI.Views
{
    public class EnabaledColorConverter : IValueConverter
    {

        public object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            // Unboxing needs a bool, so null or any other type throws.
            if (!(bool)value)
                return Brushes.LightGray;
            else
                return Brushes.White;
        }

        public object ConvertBack(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            throw new NotImplementedException();
        }
    }
}
