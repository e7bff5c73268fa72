/*
 * Maps a bound DateTime to visibility, hiding the element only when the value equals
 * DateTime.MinValue and showing it for any other value, including null or non-DateTime input.
 */
using System;
using System.Windows.Data;
using System.Windows;

namespace Welbetor.IA.VerificationTool.UI.ViewModel
{
    public class DataTimeToVisibility : IValueConverter
    {
        #region IValueConverter 成员

        public object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            if (value != null && value is DateTime)
            {
                DateTime v = (DateTime)value;
                if (v == DateTime.MinValue)
                {
                    return Visibility.Hidden;
                }
            }

            return Visibility.Visible;
        }

        /// <summary>
        /// Throws, so this converter only suits one-way bindings.
        /// </summary>
        public object ConvertBack(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            throw new NotImplementedException();
        }

        #endregion
    }
}
