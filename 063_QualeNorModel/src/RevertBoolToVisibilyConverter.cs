/*
 * Four one-way WPF binding converters from bool to Visibility. Two of them show the element on
 * true and two on false. Each pair differs in whether the hidden element keeps its layout space
 * (Hidden) or gives it up (Collapsed). ConvertBack throws in every one, so they suit one-way
 * bindings only.
 */
using System;
using System.Windows;
using System.Windows.Data;

namespace QualeNor.Model
{
    [ValueConversion(typeof(bool), typeof(Visibility))]
    public class RevertBoolToVisibilyConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            // The value is unboxed straight to bool, so a null or non-bool binding value throws
            // instead of falling back to a default.
            return (bool)value ? Visibility.Hidden : Visibility.Visible;
        }

        public object ConvertBack(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            throw new NotSupportedException();
            
        }
    }

    [ValueConversion(typeof(bool), typeof(Visibility))]
    public class BoolToVisibilyConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            return (bool)value ? Visibility.Visible : Visibility.Hidden;
        }

        public object ConvertBack(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            throw new NotSupportedException();
        }
    }

    [ValueConversion(typeof(bool), typeof(Visibility))]
    public class RevertBoolToCollapsedVisibilyConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            // Collapsed, unlike Hidden, removes the element from layout, so neighbouring elements
            // move into its space while the value is true.
            return (bool)value ? Visibility.Collapsed : Visibility.Visible;
        }

        public object ConvertBack(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            throw new NotSupportedException();

        }
    }

    [ValueConversion(typeof(bool), typeof(Visibility))]
    public class BoolToCollapsedVisibilyConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            return (bool)value ? Visibility.Visible : Visibility.Collapsed;
        }

        public object ConvertBack(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            throw new NotSupportedException();
        }
    }
}
