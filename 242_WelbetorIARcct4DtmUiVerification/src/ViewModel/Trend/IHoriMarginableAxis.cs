/*
 * Horizontal axis contract: start and end scale positions are read-write, while the left and right
 * pixel offsets are read-only here and set together through SetPixelOffset.
 */
namespace Welbetor.IA.Rcct4.Dtm.Ui.Verification3.ViewModel.Trend
{
    public interface IHoriMarginableAxis
    {
        double StartPosScale { get; set; }
        double EndPosScale { get; set; }
        double LeftPixelOffset { get; }
        double RightPixelOffset { get; }
        void SetPixelOffset(double leftPixelOffset, double rightPixelOffset);
    }
}
