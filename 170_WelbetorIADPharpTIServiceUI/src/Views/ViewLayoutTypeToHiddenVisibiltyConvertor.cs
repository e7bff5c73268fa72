/*
 * Shows an element only when the bound layout equals the layout given as the converter parameter.
 * In every other case, including null or non-layout inputs, it hides the element while keeping its
 * layout space. Converting back is not supported.
 */
using System;
using System.Windows;
using System.Windows.Data;

namespace Welbetor.IA.DPharpTI.Service.UI.Views
{
    public class ViewLayoutTypeToHiddenVisibiltyConvertor : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            // The parameter must be a ViewLayoutTypes value, not text; a plain string parameter
            // fails the type test and yields Hidden.
            if (value != null && value is ViewLayoutTypes && parameter != null && parameter is ViewLayoutTypes && ((ViewLayoutTypes)value) == (ViewLayoutTypes)parameter)
            {
                return Visibility.Visible;
            }
            return Visibility.Hidden;
        }

        public object ConvertBack(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            throw new NotSupportedException();
        }
    }
}
