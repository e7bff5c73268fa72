/*
 * Converts a size in device pixels into WPF device-independent units by dividing it by the scale
 * on the device transform of the visual's presentation source. With no visual, no source or no
 * composition target, the size is returned unchanged.
 */
using System.Windows;
using System.Windows.Interop;
using System.Windows.Media;

namespace Welbetor.Dtm.EddlViewControl
{
    public class BasedPresentationSourceSizeConverter
    {
        public double Convert(Visual visual, double size, bool isVertical)
        {
            double renderingSize = size;
            #region [ 使用 PresentationSource;從幾何Pixel轉換到客戶端Pixel;可能使用於不同CategoryName ]

            if (visual != null)
            {
                PresentationSource presentationSource = PresentationSource.FromVisual(visual);
                if ((presentationSource != null) && (presentationSource.CompositionTarget != null))
                {
                    Matrix m = presentationSource.CompositionTarget.TransformToDevice;
                    // At 150% scaling M11 is 1.5, so 300 pixels become 200 units; the vertical
                    // flag picks M22 instead.
                    double dpi = (isVertical) ? m.M22 : m.M11;
                    renderingSize /= (dpi);
                }
            }
            #endregion
            return renderingSize;
        }
    }
}
