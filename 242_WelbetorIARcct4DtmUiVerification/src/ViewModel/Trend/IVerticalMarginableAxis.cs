/*
 * Describes a vertical axis whose start and end scales can be set freely, while the top and bottom
 * pixel offsets are read-only here and change only through SetPixelOffset.
 */
namespace Welbetor.IA.Rcct4.Dtm.Ui.Verification3.ViewModel.Trend
{
    public interface IVerticalMarginableAxis
    {
        double StartPosScale { get; set; }

        double EndPosScale { get; set; }

        double TopPixelOffset { get; }

        double BottomPixelOffset { get; }


        void SetPixelOffset(double topPixelOffset, double bottomPixelOffset);
    }
}
