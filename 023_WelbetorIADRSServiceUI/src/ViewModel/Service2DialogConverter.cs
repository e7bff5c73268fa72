/*
 * Supplies three WPF value converters that turn a boolean binding value into a Visibility: one
 * collapses the element on false, one hides it on false, and one hides it on true. Each converter
 * works in the source-to-target direction only, and binding back to the source throws
 * NotImplementedException.
 */
using System;
using System.Windows;
using System.Windows.Data;

namespace Welbetor.IA.DRS.Service.UI.ViewModel
{
    internal class BoolToCollapsedVisibiltyConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            // The value must be a boxed bool, or the cast throws; false yields Collapsed, so the
            // element also gives up its layout space.
            return (bool)value == true ? Visibility.Visible : Visibility.Collapsed; ;
        }

        public object ConvertBack(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            throw new NotImplementedException();
        }
    }

    internal class BoolToVisibiltyConvertor : IValueConverter
    {
        #region IValueConverter メンバ
        public object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            // False yields Hidden rather than Collapsed, so the element keeps its layout space
            // while invisible.
            return (bool)value == true ? Visibility.Visible : Visibility.Hidden;
        }

        public object ConvertBack(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            throw new NotImplementedException();
        }
        #endregion
    }

    internal class InvertBoolToVisibiltyConvertor : IValueConverter
    {
        #region IValueConverter メンバ
        public object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            // This is the reverse of the converter above: true hides the element but keeps its
            // space, and false shows it.
            return (bool)value == true ? Visibility.Hidden : Visibility.Visible;
        }

        public object ConvertBack(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            throw new NotImplementedException();
        }
        #endregion
    }
}
