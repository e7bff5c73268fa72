using System;
using System.Windows.Data;
using System.Windows.Media;

namespace Welbetor.Dtm.EddlViewControl.DashBoard
{
    /// <summary>
    /// Converts a pointer length into a rotation and half-length horizontal offset transformation.
    /// </summary>
    [ValueConversion(typeof(double), typeof(TransformGroup))]
    public class PointerTransformConverter : IValueConverter
    {
        #region IValueConverter Members

        /// <summary>
        /// Creates the transformation for a pointer shape.
        /// </summary>
        /// <returns>Needed Transformation with respect to the pointer shape.</returns>
        public object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            // The RotateTransform must stay first, since the limit pointer's animation addresses
            // Children[0] by index.
            TransformGroup transformGroup = new TransformGroup();

            transformGroup.Children.Add(new RotateTransform());
            // Half the length shifts the shape; for a length of 160 the offset is 80.
            transformGroup.Children.Add(new TranslateTransform() { X = ((double)value) / 2 });

            return transformGroup;
        }

        public object ConvertBack(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            throw new NotImplementedException();
        }

        #endregion
    }
}
