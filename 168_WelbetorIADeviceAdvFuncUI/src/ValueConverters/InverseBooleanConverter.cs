/*
 * Negates a boolean for one-way bindings; converting back is not supported.
 */
using System;
using System.Globalization;
using System.Windows;
using System.Windows.Data;

namespace Welbetor.IA.Device.AdvFunc.UI.ValueConverters
{
    public class InverseBooleanConverter : IValueConverter
    {
        #region IValueConverter Members

        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            // Null throws ArgumentNullException, and a non-bool value throws InvalidCastException
            // at the unboxing cast, rather than falling back to a default.
            if (value == null)
            {
                throw new ArgumentNullException("value");
            }
            return !(bool)value;
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            // Any binding that tries to update its source through this converter throws here.
            throw new NotSupportedException();
        }

        #endregion
    }
}
