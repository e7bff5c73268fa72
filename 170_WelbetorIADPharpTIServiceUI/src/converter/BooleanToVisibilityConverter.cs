/*
 * WPF binding converter from bool to Visibility. True shows the element; false collapses it so it
 * takes no layout space. Null returns UnsetValue, so the binding uses its FallbackValue or the
 * property's default. ConvertBack returns null.
 */
using System;
using System.Windows;
using System.Windows.Data;
using System.Globalization;

namespace Welbetor.IA.DPharpTI.Service.UI.converter
{
    [ValueConversion(typeof(bool), typeof(Visibility))]
    public class BooleanToVisibilityConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
           {
               if (value == null) return DependencyProperty.UnsetValue;
            return (bool)value ? Visibility.Visible : Visibility.Collapsed;
         }

         public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
         {
          return null;
         }
    }
}
