/*
 * Turns a Color into a horizontal gradient brush for use in WPF bindings.
 */
using System;
using System.Windows;
using System.Windows.Data;
using System.Windows.Media;

namespace Welbetor.Dtm.EddlViewControl.DashBoard
{
    /// <summary>
    /// Converts a color to a horizontal LinearGradientBrush based on that color.
    /// </summary>
    [ValueConversion(typeof(Color), typeof(LinearGradientBrush))]
    public class ColorToLinearGradientBrushConverter : IValueConverter
    {
        #region IValueConverter Members

        /// <summary>
        /// The value must be a boxed Color, or the cast throws. The brush starts at the color,
        /// brightens to white at 30%, holds the color from 50% to 80% and fades to dark gray at the
        /// right edge. The points (0,0.5) and (1,0.5) are relative to the filled element's bounds.
        /// </summary>
        public object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            Color color = (Color)value;
            GradientStopCollection colection = new GradientStopCollection();
            colection.Add(new GradientStop(color, 0));
            colection.Add(new GradientStop(Colors.White, 0.3));
            colection.Add(new GradientStop(color, 0.5));
            colection.Add(new GradientStop(color, 0.8));
            colection.Add(new GradientStop(Colors.DarkGray, 1));
            LinearGradientBrush brush = new LinearGradientBrush(colection, new Point(0, 0.5), new Point(1, 0.5));

            return brush;
        }

        /// <summary>
        /// Converting back is unsupported, so bindings using this converter must stay one-way.
        /// </summary>
        public object ConvertBack(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            throw new NotImplementedException();
        }

        #endregion
    }
}
