/*
 * Negates a boolean in both directions, so a value bound through it reads and writes its opposite.
 */
using System;
using System.Diagnostics;
using System.Globalization;
using System.Windows.Data;

namespace WPF.MVVM.Componets.Converters
{
    /// <summary>
    /// 布尔值反转转换器
    /// </summary>
    [ValueConversion(typeof(bool), typeof(bool))]
    public class InvertBooleanConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            Debug.Assert(value is bool || value is bool);
            // The assert works only in debug builds; a null or non-bool value makes the unboxing
            // cast throw.
            return !(bool)value;
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            Debug.Assert(value is bool || value is bool);
            return !(bool)value;
        }
    }
}
