/*
 * WPF value converters that turn view-model values into images and brushes.
 * VerificationResultsConverter maps each verification result status to a packed image resource.
 * The two bool converters give magenta for true and another brush for false, null or any non-bool
 * value. None of them converts back to a status or colour: the results converter throws, and the
 * bool converters map a bool to either UnsetValue or the converter parameter.
 */
using System;
using System.Windows;
using System.Windows.Data;
using System.Windows.Media;

namespace Welbetor.IA.SELVATRA.Verification.UI.ViewModel
{
    [ValueConversion(typeof(Welbetor.IA.SELVATRA.Verification.Datatypes.VerificationResults), typeof(ImageSource))]
    public class VerificationResultsConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            // The unboxing cast throws if the binding supplies anything other than this enum,
            // including null.
            var status = (Welbetor.IA.SELVATRA.Verification.Datatypes.VerificationResults)value;

            // A status not listed below leaves the string empty, and building a Uri from an empty
            // string throws.
            string pPackUrl = "";
            switch (status)
            {
                case Datatypes.VerificationResults.Blank:
                    pPackUrl = "pack://application:,,,/Welbetor.IA.YEW.Verification.Resources;component/Blank.png";
                    break;
                case Datatypes.VerificationResults.NA:
                    pPackUrl = "pack://application:,,,/Welbetor.IA.YEW.Verification.Resources;component/NA.png";
                    break;
                case Datatypes.VerificationResults.Unknown:
                    pPackUrl = "pack://application:,,,/Welbetor.IA.YEW.Verification.Resources;component/Unknown.png";
                    break;
                case Datatypes.VerificationResults.Failed:
                    pPackUrl = "pack://application:,,,/Welbetor.IA.YEW.Verification.Resources;component/Failed.png";
                    break;
                case Datatypes.VerificationResults.Passed:
                    pPackUrl = "pack://application:,,,/Welbetor.IA.YEW.Verification.Resources;component/Passed.png";
                    break;
            }
            // A new BitmapImage is created on every conversion; none is cached or shared.
            return new System.Windows.Media.Imaging.BitmapImage(new Uri(pPackUrl));
        }

        public object ConvertBack(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            throw new NotSupportedException();
        }
    }

    public class BoolToColoreConvertor : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            if (value == null)
                return Brushes.White;

            // Only a boxed true gives magenta. False and non-bool values, such as the string
            // "True", fall through to white.
            if (value.GetType() == typeof(bool) && (bool)value)
                return Brushes.Magenta;
            else
                return Brushes.White;
        }

        public object ConvertBack(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            // Throws if value is not a bool. False returns UnsetValue, so the binding leaves its
            // source alone, and true hands back the converter parameter.
            if (!(bool)value)
                return DependencyProperty.UnsetValue;
            else
                return parameter;
        }
    }

    public class BoolToForegroundConvertor : IValueConverter
    {
        /// <summary>
        /// Like BoolToColoreConvertor, this returns a Brush: light gray for false and null, magenta
        /// for true.
        /// </summary>
        public object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            if (value == null)
                return new SolidColorBrush(System.Windows.Media.Color.FromRgb(0xdf, 0xe4, 0xe8));

            // Same test as BoolToColoreConvertor, but a new brush is built for each non-true value
            // instead of a shared one.
            if (value.GetType() == typeof(bool) && (bool)value)
                return Brushes.Magenta;
            else
                return new SolidColorBrush(System.Windows.Media.Color.FromRgb(0xdf, 0xe4, 0xe8));
        }

        public object ConvertBack(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            if (!(bool)value)
                return DependencyProperty.UnsetValue;
            else
                return parameter;
        }
    }
}
