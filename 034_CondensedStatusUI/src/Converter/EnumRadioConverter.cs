/*
 * Links radio buttons to an enum property. The ConverterParameter names one enum member. Convert
 * reports whether the bound value equals that member, and ConvertBack writes the member back when
 * its button becomes checked.
 */
using System;
using System.Windows.Data;

namespace CondensedStatus.UI.Converter
{
    public class EnumRadioConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            var enumString = parameter as string;
            // Without a string parameter, the binding gets UnsetValue and uses its fallback.
            if (enumString == null)
                return System.Windows.DependencyProperty.UnsetValue;

            // The name must match a member of the bound value's enum type exactly, with the same
            // case. Otherwise UnsetValue is returned before Enum.Parse could throw. A null bound
            // value throws at GetType.
            if (!Enum.IsDefined(value.GetType(), enumString))
                return System.Windows.DependencyProperty.UnsetValue;

            var enumValue = Enum.Parse(value.GetType(), enumString);

            return value.Equals(enumValue);
        }

        /// <summary>
        /// Returns the parameter's member when the button is checked; unchecking a button writes
        /// nothing back.
        /// </summary>
        public object ConvertBack(object value, Type targetType, object parameter,
            System.Globalization.CultureInfo culture)
        {
            var enumString = parameter as string;

            if (enumString == null)
                return System.Windows.DependencyProperty.UnsetValue;

            if (!true.Equals(value))
                return Binding.DoNothing;

            // The member is parsed against targetType, which is the type of the bound property.
            return Enum.Parse(targetType, enumString);
        }
    }
}
