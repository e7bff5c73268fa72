using System.IO;
using System.Windows;
using System.Windows.Media;
using System.Windows.Media.Imaging;

namespace Welbetor.IA.DPharpTI.Service.UI.Util
{
    /// <summary>
    /// Renders a WPF element into a bitmap.
    /// </summary>
    public static class ScreenShotHelper
    {
        /// <summary>
        /// Lays the element out at its own size (its Width, or the size it asks for) and renders it
        /// at 96 dpi into a PNG image.
        /// </summary>
        public static System.Drawing.Image CreateScreenshot(FrameworkElement element)
        {
            element.Measure(new Size(double.IsNaN(element.Width) ? double.PositiveInfinity : element.Width, double.PositiveInfinity));
            element.Arrange(new Rect(element.DesiredSize));
            element.UpdateLayout();

            int width = (int)System.Math.Ceiling(element.ActualWidth);
            int height = (int)System.Math.Ceiling(element.ActualHeight);
            var bitmap = new RenderTargetBitmap(System.Math.Max(width, 1), System.Math.Max(height, 1), 96, 96, PixelFormats.Pbgra32);
            bitmap.Render(element);

            var encoder = new PngBitmapEncoder();
            encoder.Frames.Add(BitmapFrame.Create(bitmap));
            var stream = new MemoryStream();
            encoder.Save(stream);
            stream.Position = 0;
            // The stream stays open: System.Drawing needs it for the life of the image.
            return System.Drawing.Image.FromStream(stream);
        }
    }
}
