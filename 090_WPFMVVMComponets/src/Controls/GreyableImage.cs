/*
 * Image that shows a greyed, half-transparent copy of its bitmap while disabled and restores the
 * original when enabled again. A callback added to the overridden IsEnabled metadata drives both
 * changes.
 */
using System;
using System.Windows;
using System.Windows.Media.Imaging;
using System.Windows.Controls;

namespace WPF.MVVM.Componets.Controls
{
    /// <summary>
    /// Image with Changeable IsEnabled Effect
    /// </summary>
    public class GreyableImage : Image
    {
        /// <summary>
        /// Static Constructor
        /// </summary>
        static GreyableImage()
        {
            // The default stays true, as for any UIElement; only the change callback is added.
            UIElement.IsEnabledProperty.OverrideMetadata(typeof(GreyableImage),
                                 new FrameworkPropertyMetadata(true, new PropertyChangedCallback(OnIsEnabledPropertyChanged)));
        }

        /// <summary>
        /// 当IsEnable效果发生变化之时，要执行的函数
        /// </summary>
        private static void OnIsEnabledPropertyChanged(DependencyObject source, DependencyPropertyChangedEventArgs args)
        {
            GreyableImage g_image = source as GreyableImage;
            bool code = Convert.ToBoolean(args.NewValue);

            if (g_image != null)
            {
                if (code == true) // 如果是开启时的效果
                {
                    // Unwraps the grey bitmap built on disable, whose Source is the original
                    // image. Any other kind of source is left as is.
                    FormatConvertedBitmap bitmap_image = g_image.Source as FormatConvertedBitmap;
                    if (bitmap_image != null)
                    {
                        g_image.Source = bitmap_image.Source;
                        g_image.OpacityMask = null;
                        g_image.Opacity = 1;
                    }
                }
                else //如果是关闭的效果
                {
                    // Sources that are not bitmaps, such as drawings, are not greyed.
                    if (g_image.Source is BitmapSource)
                    {
                        // The current bitmap source is used directly, whether URI-backed or in memory.
                        BitmapSource tempimage = (BitmapSource)g_image.Source;
                        // Gray32Float has no alpha channel, so the next line reuses the original
                        // bitmap as OpacityMask to keep transparent pixels transparent.
                        g_image.Source = new FormatConvertedBitmap(tempimage, System.Windows.Media.PixelFormats.Gray32Float, null, 0);
                        g_image.OpacityMask = new System.Windows.Media.ImageBrush(tempimage);
                        g_image.Opacity = 0.5;
                    }
                }
            }
        }
    }
}
