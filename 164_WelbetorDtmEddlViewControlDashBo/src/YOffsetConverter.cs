using System;
using System.Windows.Data;
using System.Windows.Media;

namespace Welbetor.Dtm.EddlViewControl.DashBoard
{
    /// <summary>
    /// Converts a value into a rotation and vertical offset transformation.
    /// </summary>
    [ValueConversion(typeof(double), typeof(TransformGroup))]
    public class YOffsetConverter : IValueConverter
    {
        #region IValueConverter Members

        /// <summary>
        /// Creates a transformation shifted vertically by the given value.
        /// </summary>
        /// <returns>Transformation with a rotation and a vertical offset.</returns>
        public object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            // The rotation comes first so an animation addressing Children[0] finds a
            // RotateTransform here too.
            TransformGroup transformGroup = new TransformGroup();

            transformGroup.Children.Add(new RotateTransform());
            // The value is used unchanged as the vertical shift and must be a double.
            transformGroup.Children.Add(new TranslateTransform() { Y = (double)value });

            return transformGroup;
        }

        public object ConvertBack(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            throw new NotImplementedException();
        }

        #endregion
    }
}
