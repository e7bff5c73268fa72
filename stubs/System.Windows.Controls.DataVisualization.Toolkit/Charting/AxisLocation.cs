// Stand-in for System.Windows.Controls.DataVisualization.Charting.AxisLocation (WPF Toolkit charting): the edge of the
// chart area an axis is shown at.
namespace System.Windows.Controls.DataVisualization.Charting
{
    public enum AxisLocation
    {
        Auto,
        Left,
        Top,
        Right,
        Bottom
    }
}
