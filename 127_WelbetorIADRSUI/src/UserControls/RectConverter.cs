/*
 * Builds a WPF Rect for a multi-binding from two boxed doubles, the first taken as a total width
 * and the second as a height, with the rectangle shifted 20 units right and narrowed by the same
 * 20.
 */
using System;
using System.Linq;
using System.Windows;
using System.Windows.Data;


namespace Welbetor.IA.DRS.UI.UserControls
{
    /// <summary>
    /// Convert a width and a height to a rectangle that starts 20 units from the left
    /// </summary>
    public class RectConverter : IMultiValueConverter
    {

        #region IMultiValueConverter Members

        public object Convert(object[] values, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            try
            {
                // Example: values 120.0 and 40.0 give Rect(20, 0, 100, 40); a first value below 20
                // gives a negative width, which Rect rejects with an exception.
                return new Rect(20.0, 0.0, (double)values[0] - 20.0, (double)values[1]);
            }
            catch
            {
                // Any failure, such as a missing value, a non-double value or a negative size,
                // falls back to an empty rectangle at the same offset.
                return new Rect(20.0, 0.0, 0.0, 0.0);
            }
        }

        public object[] ConvertBack(object value, Type[] targetTypes, object parameter, System.Globalization.CultureInfo culture)
        {
            throw new NotImplementedException();
        }

        #endregion
    }

}
