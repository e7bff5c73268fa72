namespace Welbetor.IA.SELVATRA.Maintenance.UI.Model
{
    using System;
    using System.Globalization;
    using System.Windows;
    using System.Windows.Data;
    using System.Windows.Media;

    /// <summary>
    /// Convert the latch confirm flag which is set after latch exe button is clicked
    /// to the background color of button
    /// </summary>
    public class BoolToColoreConvertor : IValueConverter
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
        /// else the color is white.
        /// </returns>
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            // A null binding value, such as an unset source, is shown as white.
            if (value == null)
            {
                return Brushes.White;
            }

            var state = false;
            
            // Only an exact bool is treated as a flag; any other type falls through as false and
            // gives white.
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
                return Brushes.White;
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
                // UnsetValue makes the binding skip the source update when the button reads false.
                return DependencyProperty.UnsetValue;
            }

            // A true value writes the converter parameter back to the source, not a bool.
            return parameter;
        }
    }
}
