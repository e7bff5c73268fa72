using System;
using System.Windows.Data;
using System.IO;
using System.Windows.Media.Imaging;

namespace Welbetor.Dtm.QualeNor
{
    /// <summary>
    /// Converts image paths to BitmapImage
    /// </summary>
    public class ImageSourceToBitmapImageConverter : IValueConverter
    {

        /// <summary>
        /// Converts the path to image
        /// </summary>
        /// <param name="value"></param>
        /// <param name="targetType">Not used</param>
        /// <param name="parameter">Not used</param>
        /// <param name="culture">Not used</param>
        /// <returns>Bitmap image ready to use in image viewer</returns>
        public virtual object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {

            // A value that is not a string throws InvalidCastException here. A null value passes
            // the cast and gives null below.
            String filePath = (String)value;

            if (String.IsNullOrEmpty(filePath))
            {
                return null;
            }

            // if it path not absolute then it is content of file and not a path
            if (!System.IO.Path.IsPathRooted(filePath))
            {
                // A relative path such as "img.png" is returned unchanged rather than loaded.
                return filePath;
            }
            // if file doesn't exist don't try to load it
            if (!System.IO.File.Exists(filePath))
            {
                return null;
            }

            FileInfo finfo = new FileInfo(filePath);
            // An existing but empty file gives no image instead of being handed to the decoder.
            if (finfo.Length == 0)
            {
                return null;
            }


            // Creates a new image and assigns it the new source
            BitmapImage image = new BitmapImage();

            // UriSource and CacheOption only take effect when set between BeginInit and EndInit.
            image.BeginInit();

            image.UriSource = new System.Uri(filePath, UriKind.RelativeOrAbsolute);
            // OnLoad reads the whole file into memory during EndInit, so the file is not held open
            // afterwards and can be replaced or deleted while the picture is shown.
            image.CacheOption = BitmapCacheOption.OnLoad;
            image.EndInit();
            return image;
        }

        /// <summary>
        /// Converting back is not supported
        /// </summary>
        /// <param name="value"></param>
        /// <param name="targetType">Not used</param>
        /// <param name="parameter">Not used</param>
        /// <param name="culture">Not used</param>
        /// <returns>Never returns - throws an exception</returns>
        public virtual object ConvertBack(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            throw new NotSupportedException();
        }



    }
}
