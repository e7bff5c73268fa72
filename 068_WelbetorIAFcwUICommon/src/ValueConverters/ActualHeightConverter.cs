using System;
using System.Windows.Controls;
using System.Windows.Data;
using System.Windows;
using System.Globalization;

namespace Welbetor.IA.Fcw.UI.Common.ValueConverters
{
    /// <summary>
    /// Creates an actual height converter.
    /// </summary>
    public class ActualHeightConverter : IValueConverter
    {
        /// <summary>
        /// Converts the specified value.
        /// </summary>
        /// <param name="value">The value.</param>
        /// <param name="targetType">Type of the target.</param>
        /// <param name="parameter">The parameter.</param>
        /// <param name="culture">The culture.</param>
        /// <returns>Convert an actual height value.</returns>
        /// <exception cref="System.ArgumentNullException">if parameter is null</exception>
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            if (value == null)
            {
                throw new ArgumentNullException("value");
            }

            if (parameter == null)
            {
                throw new ArgumentNullException("parameter");
            }

            double dValue = 0;
            double dParameter = 0;
            // Parse failures are ignored and leave the value at 0, which skips the scaling below.
            double.TryParse(value.ToString(),
                            NumberStyles.Float,
                            CultureInfo.CurrentCulture,
                            out dValue);

            double.TryParse(parameter.ToString(),
                            NumberStyles.Float,
                            CultureInfo.CurrentCulture,
                            out dParameter);

            // If either number is zero, negative or unparsable, the input is returned unchanged.
            if (dValue > 0 && dParameter > 0)
            {
                // Divides the height and takes off a 10-unit margin; for example 500 with
                // parameter 2 gives 240. Small inputs can give a negative result, such as 15 with
                // parameter 2 giving -2.5.
                dValue = (dValue / dParameter) - 10;
            }

            return dValue;
        }

        /// <summary>
        /// Converts the back.
        /// </summary>
        /// <param name="value">The value.</param>
        /// <param name="targetType">Type of the target.</param>
        /// <param name="parameter">The parameter.</param>
        /// <param name="culture">The culture.</param>
        /// <returns>Unset value.</returns>
        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            // One-way only; UnsetValue tells the binding that no value is sent back.
            return DependencyProperty.UnsetValue;
        }
    }
}
