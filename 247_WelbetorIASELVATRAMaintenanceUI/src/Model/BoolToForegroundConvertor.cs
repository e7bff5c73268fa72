namespace Welbetor.IA.SELVATRA.Maintenance.UI.Model
{
    using System;
    using System.Globalization;
    using System.Windows;
    using System.Windows.Data;
    using System.Windows.Media;

    /// <summary>
    /// Convert describe bool To Foreground convertor.
    /// </summary>
    public class BoolToForegroundConvertor : IValueConverter
    {
        /// <summary>
        /// Convert bool to color
        /// </summary>
        /// <param name="value">the value of model</param>
        /// <param name="targetType">To Be used when the Binding Value is Diffrent</param>
        /// <param name="parameter">the converter parameter specified by binding target</param>
        /// <param name="culture">not used</param>
        /// <returns>
        /// When the value is true, the color is magenta,
        /// else the color is light gray.
        /// </returns>
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            // Null and false both give this light gray.
            if (value == null)
            {
                // This returns a Brush, like the Magenta branch, so the binding
                // target receives one type.
                return new SolidColorBrush(Color.FromArgb(255, 223, 228, 232));
            }

            var state = false;
            
            // Only an exact bool counts; other types show as false.
            if (value.GetType() == typeof(bool))
            {
                state = (bool)value;
            }

            if (state)
            {
                return Brushes.Magenta;
            }
            else
            {
                return new SolidColorBrush(Color.FromArgb(255, 223, 228, 232));
            }
        }

        /// <summary>
        /// Convert back the bool value.
        /// </summary>
        /// <param name="value">user data to convert back.</param>
        /// <param name="targetType">The binding type.</param>
        /// <param name="parameter">the converter parameter to use.</param>
        /// <param name="culture">not used.</param>
        /// <returns>
        /// The converter parameter when the input value is true,
        /// else the unset value of dependeny value type.
        /// </returns>
        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            // Throws if value is null or not a bool.
            if (!(bool)value)
            {
                // UnsetValue makes the binding leave the source unchanged for false.
                return DependencyProperty.UnsetValue;
            }

            return parameter;
        }
    }
}
