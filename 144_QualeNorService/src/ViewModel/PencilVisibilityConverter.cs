/*
 * Multi-binding converter: values[0] is a comm-error flag and values[1] a read-only flag. The
 * result is Visible only when the error is true and the variable is not read-only. A value that is
 * not a bool counts as false. Hidden keeps the element's layout space.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;

namespace QualeNor.Service.ViewModel
{
    public class PencilVisibilityConverter : IMultiValueConverter
    {
        public object Convert(object[] values, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            bool? hasCommError = values[0] as bool?;
            bool? isReadOnly = values[1] as bool?;

            if(isReadOnly==true||hasCommError!=true)
            {
                return Visibility.Hidden;
            }
            else
            {
                return Visibility.Visible;
            }
        }

        /// <summary>
        /// One-way only; converting back is unsupported.
        /// </summary>
        public object[] ConvertBack(object value, Type[] targetTypes, object parameter, System.Globalization.CultureInfo culture)
        {
            throw new NotSupportedException();
        }
    }
}
