using System;
using System.Globalization;
using System.Windows.Data;
using System.Windows.Media;
using System.Windows.Media.Imaging;

namespace Welbetor.IA.Rcct4.Dtm.Ui.Verification3.ViewModel
{
    /// <summary>
    /// Class of VerificationResults converter
    /// </summary>
    [ValueConversion(typeof(VerificationResults), typeof(ImageSource))]
    public class VerificationResultsConverter : IValueConverter
    {
        /// <summary>
        /// Convert instance to image source
        /// </summary>
        /// <param name="value"> the verification results</param>
        /// <param name="targetType">target type</param>
        /// <param name="parameter">incoming parameters</param>
        /// <param name="culture">information about the current locale of device</param>
        /// <returns>out  image source</returns>
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            // A non-VerificationResults value throws an InvalidCastException, and a null value
            // throws a NullReferenceException.
            VerificationResults results = (VerificationResults)value;
            string resultImageUri = "";
            // An undefined enum value leaves the URI empty, so the Uri constructor throws.
            switch (results)
            {
                case VerificationResults.Blank:
                    resultImageUri = "pack://application:,,,/Welbetor.IA.Rcct4.Dtm.Ui.Verification3;component/Resources/Blank.png";
                    break;
                case VerificationResults.NA:
                    resultImageUri = "pack://application:,,,/Welbetor.IA.Rcct4.Dtm.Ui.Verification3;component/Resources/NA.png";
                    break;
                case VerificationResults.Unknown:
                    resultImageUri = "pack://application:,,,/Welbetor.IA.Rcct4.Dtm.Ui.Verification3;component/Resources/Unknown.png";
                    break;
                case VerificationResults.Failed:
                    resultImageUri = "pack://application:,,,/Welbetor.IA.Rcct4.Dtm.Ui.Verification3;component/Resources/Failed.png";
                    break;
                case VerificationResults.Passed:
                    resultImageUri = "pack://application:,,,/Welbetor.IA.Rcct4.Dtm.Ui.Verification3;component/Resources/Passed.png";
                    break;
            }
            // A new bitmap is built on every conversion; images are not cached.
            return new BitmapImage(new Uri(resultImageUri));
        }

        /// <summary>
        /// Convert back
        /// </summary>
        /// <param name="value">the value</param>
        /// <param name="targetType">target type</param>
        /// <param name="parameter">incoming parameters</param>
        /// <param name="culture">information about the current locale of device</param>
        /// <returns>the value</returns>
        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            throw new NotSupportedException();
        }
    }
}
