/*
 * Maps a boolean to Visibility: only a boxed true gives Visible, while false, null or any non-bool
 * gives Collapsed. ConvertBack gives true only for Visible.
 */
using System;
using System.Globalization;
using System.Windows;
using System.Windows.Data;

namespace Welbetor.IA.Device.AdvFunc.UI.ValueConverters
{
    public class BoolToVisibilityConverter : IValueConverter
    {
        #region IValueConverter Members

        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            if (value == null)
            {
                return Visibility.Collapsed;
            }
            // The exact type check accepts a nullable bool holding true, since it boxes to bool,
            // but not strings such as "True".
            if (value.GetType() == typeof(bool) && (bool)value)
            {
                return Visibility.Visible;
            }
            return Visibility.Collapsed;
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            if (value == null)
            {
                return false;
            }
            if (value.GetType() == typeof(Visibility) && (Visibility)value == Visibility.Visible)
            {
                return true;
            }
            return false;
        }

        #endregion
    }
}
