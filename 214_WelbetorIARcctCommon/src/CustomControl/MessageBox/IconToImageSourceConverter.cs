/*
 * Lets WPF bindings show a System.Drawing Icon by converting it with IconUtilities.ToImageSource;
 * conversion runs only from source to target, since ConvertBack throws.
 */
using System.Globalization;
using System.Windows.Data;
using System.Drawing;
using Welbetor.IA.Rcct.Common.Utilities;

namespace Welbetor.IA.Rcct.Common.CustomControl.MessageBox
{
    public class IconToImageSourceConverter : IValueConverter
    {
        public object Convert(object value, System.Type targetType, object parameter, CultureInfo culture)
        {
            Icon icon = value as Icon;
            if (icon != null)
            {
                return IconUtilities.ToImageSource(icon);
            }
            else
            {
                // Anything that is not an Icon, null included, reaches the binding target
                // unchanged.
                return value;
            }
        }

        public object ConvertBack(object value, System.Type targetType, object parameter, CultureInfo culture)
        {
            throw new System.NotImplementedException();
        }
    }
}
