/*
 * One-way WPF converter that returns true when the bound string equals the string carried by a
 * DataBinding converter parameter.
 */
using System;
using System.Windows;
using System.Windows.Data;
using System.Windows.Markup;
using Welbetor.IA.WPF.Toolkit.MVVM;

namespace Welbetor.IA.Rcct4.Dtm.Ui.Verification3.ViewModel
{
    [ValueConversion(typeof(string), typeof(bool))]
    public class StringDataBindingToBoolConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            // A null value or parameter, a parameter that is not a DataBinding, or Data that is
            // not a string all give false. The comparison is case-sensitive, so "A" against "a"
            // gives false.
            if (value != null && parameter != null)
            {
                var binding = parameter as DataBinding;
                if (binding != null && binding.Data is string)
                {
                    return string.Compare((string)value, binding.Data as string) == 0;
                }
            }

            return false;
        }

        public object ConvertBack(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            throw new NotSupportedException();
        }


    }
}
