/*
 * One-way value converter. Enum values become their localized description through
 * GetLocalizedDescription, other values become their ToString, and null stays null. ConvertBack
 * throws NotSupportedException, so two-way bindings cannot write a value back.
 */
using System;
using System.Globalization;
using System.Windows.Data;
using Welbetor.IA.WPF.Toolkit.MVVM.Extensions;

namespace Welbetor.IA.WPF.Toolkit.MVVM.Converters
{
    [ValueConversion(typeof(Enum), typeof(string))]
    public class ConvertEnumToLocalizedDescription : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            var enumToConvert = value as Enum;
            if (enumToConvert != null)
                return enumToConvert.GetLocalizedDescription();
            else
                return value == null ? null : value.ToString();
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            throw new NotSupportedException();
        }
    }
}
