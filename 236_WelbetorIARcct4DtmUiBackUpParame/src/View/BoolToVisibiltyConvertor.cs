namespace Welbetor.IA.Rcct4.Dtm.Ui.BackUpParameters.View
{
    using System;
    using System.Windows;
    using System.Windows.Data;

    /// <summary>
    /// To change bool to visibility
    /// </summary>
    public class BoolToVisibiltyConvertor : IValueConverter
    {
        /// <summary>
        /// Convert<i>value</i> to as a return value
        /// </summary>
        /// <param name="value">name Value</param>
        /// <param name="targetType">target Type</param>
        /// <param name="parameter">parameter value</param>
        /// <param name="culture">culture Info</param>
        /// <returns>found subtype</returns>
        public object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            // Any value other than a boxed true, including null or a non-bool, gives Hidden.
            // Hidden still reserves layout space, unlike Collapsed.
            return value != null && value is bool && (bool)value ? Visibility.Visible : Visibility.Hidden;
        }

        /// <summary>
        /// Convert Back to its valid type
        /// </summary>
        /// <param name="value">name value</param>
        /// <param name="targetType">target Type</param>
        /// <param name="parameter">parameter value</param>
        /// <param name="culture">culture Info</param>
        /// <returns>return value</returns>
        public object ConvertBack(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            // The converter supports one-way bindings only.
            throw new NotSupportedException();
        }
    }
}
