/*
 * Converts to true when the bound value equals the converter parameter, and back to the parameter
 * when the target reports true.
 */
using System;
using System.Globalization;
using System.Windows.Data;

namespace Welbetor.IA.Device.AdvFunc.UI.ValueConverters
{
    public class EnumToBooleanConverter : IValueConverter
    {
        #region IValueConverter Members

        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            bool result = false;
            if (value != null && parameter != null)
            {
                result = value.Equals(parameter);
            }
            return result;

        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            if (value == null)
            {
                return Binding.DoNothing;
            }
            // Only true writes back; false or null return Binding.DoNothing, so a false from the
            // target leaves the source unchanged.
            bool result = value.Equals(true);
            if (!result)
            {
                return Binding.DoNothing;
            }
            return parameter;
        }

        #endregion
    }
}
