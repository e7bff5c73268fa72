using System;
using System.Windows.Data;
using System.Windows.Media;
using System.Windows.Media.Imaging;
using Welbetor.IA.Rcct4.Dtm.Ui.Verification2.ViewModel;

namespace Welbetor.IA.Rcct4.Dtm.Ui.Verification2.Util
{
    /// <summary>
    /// Value convered class for VerificationResults
    /// </summary>
    [ValueConversion(typeof(VerificationResults), typeof(ImageSource))]
    public class VerificationResultsConverter : IValueConverter
    {
        #region IValueConverter Members

        /// <summary>
        /// Convert
        /// </summary>
        /// <param name="value">The value.</param>
        /// <param name="targetType">Type of the target.</param>
        /// <param name="parameter">The parameter.</param>
        /// <param name="culture">The culture.</param>
        /// <returns></returns>
        public object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            // Unboxing requires a VerificationResults value. A null value or a value of another
            // type throws here.
            VerificationResults result = (VerificationResults)value;
            string imageUri = "";

            // Each defined result selects its own image, packed as a resource in the
            // Welbetor.IA.Rcct4.Dtm.Ui.Verification2 assembly. The file names must match the
            // Resources folder.
            switch (result)
            {
                case VerificationResults.Blank:
                    imageUri = "pack://application:,,,/Welbetor.IA.Rcct4.Dtm.Ui.Verification2;component/Resources/Blank.png";
                    break;
                case VerificationResults.NA:
                    imageUri = "pack://application:,,,/Welbetor.IA.Rcct4.Dtm.Ui.Verification2;component/Resources/NA.png";
                    break;
                case VerificationResults.Unknown:
                    imageUri = "pack://application:,,,/Welbetor.IA.Rcct4.Dtm.Ui.Verification2;component/Resources/Unknown.png";
                    break;
                case VerificationResults.Failed:
                    imageUri = "pack://application:,,,/Welbetor.IA.Rcct4.Dtm.Ui.Verification2;component/Resources/Failed.png";
                    break;
                case VerificationResults.Passed:
                    imageUri = "pack://application:,,,/Welbetor.IA.Rcct4.Dtm.Ui.Verification2;component/Resources/Passed.png";
                    break;
                // A value outside the enum leaves imageUri empty. The Uri constructor rejects an
                // empty string, so such a value throws rather than showing a blank image.
                default:
                    break;
            }

            // A new BitmapImage is created on every conversion. Bindings that convert often load
            // the image again each time.
            return new BitmapImage(new Uri(imageUri));
        }

        /// <summary>
        /// ConvertBack
        /// </summary>
        /// <param name="value">The value.</param>
        /// <param name="targetType">Type of the target.</param>
        /// <param name="parameter">The parameter.</param>
        /// <param name="culture">The culture.</param>
        /// <returns></returns>
        /// <exception cref="System.NotImplementedException"></exception>
        public object ConvertBack(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            throw new NotImplementedException();
        }
        #endregion
    }
}
