/*
 * Turns a bound string into a BitmapImage for one-way WPF bindings, returning null instead of
 * throwing when the value cannot be loaded; ConvertBack always throws.
 */
using System;
using System.Windows.Data;
using System.Windows.Media.Imaging;

namespace WPF.MVVM.Componets.Converters
{
    public class ResourceImageConverter : IValueConverter
    {

        #region IValueConverter Members
        public object Convert(object value, Type targetType, object parameter,
            System.Globalization.CultureInfo culture)
        {
            try
            {
                // A non-string value becomes null here, and new Uri rejects null or a relative
                // path, so both land in the catch.
                Uri uri = new Uri(value as string);
                return new BitmapImage(uri);
            }
            catch
            {
                return null;
            }
        }

        public object ConvertBack(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            throw new NotSupportedException();
        }

        #endregion
    }
}
