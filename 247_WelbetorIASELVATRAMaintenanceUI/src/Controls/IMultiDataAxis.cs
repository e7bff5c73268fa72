/*
 * Axis contract with a settable start and end scale, and top and bottom pixel offsets set together
 * through SetPixelOffset.
 */
namespace Welbetor.IA.SELVATRA.Maintenance.UI.Controls
{
    public interface IMultiDataAxis
    {
        double StartPosScale { get; set; }
        double EndPosScale { get; set; }
        double TopPixelOffset { get; }
        double BottomPixelOffset { get; }

        void SetPixelOffset(double topPixelOffset, double bottomPixelOffset);
    }
}
