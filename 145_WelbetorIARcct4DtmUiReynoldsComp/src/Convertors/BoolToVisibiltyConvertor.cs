/*
 * WPF value converter that shows an element only when the bound value is the boolean true.
 */
using System;
using System.Windows;
using System.Windows.Data;

namespace Welbetor.IA.Rcct4.Dtm.Ui.ReynoldsCompensation.Convertors
{
    public class BoolToVisibiltyConvertor : System.Windows.Data.IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            // Null, false or any non-bool value gives Hidden, which still reserves the element's
            // layout space.
            return (value != null && value is bool && (bool)value) ? Visibility.Visible : Visibility.Hidden;
        }

        public object ConvertBack(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            // Converting back is not supported, so only one-way bindings can use this converter.
            throw new NotSupportedException();
        }        
    }
}
