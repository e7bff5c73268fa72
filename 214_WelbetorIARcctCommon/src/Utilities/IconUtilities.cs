using System.Drawing;
using System.Windows;
using System.Windows.Interop;
using System.Windows.Media;
using System.Windows.Media.Imaging;

namespace Welbetor.IA.Rcct.Common.Utilities
{
    /// <summary>
    /// Turns a System.Drawing icon into a WPF image source.
    /// </summary>
    public static class IconUtilities
    {
        /// <summary>
        /// Copies the icon's bitmap at its own size into a frozen bitmap source.
        /// </summary>
        public static ImageSource ToImageSource(Icon icon)
        {
            ImageSource imageSource = Imaging.CreateBitmapSourceFromHIcon(icon.Handle, Int32Rect.Empty, BitmapSizeOptions.FromEmptyOptions());
            imageSource.Freeze();
            return imageSource;
        }
    }
}
