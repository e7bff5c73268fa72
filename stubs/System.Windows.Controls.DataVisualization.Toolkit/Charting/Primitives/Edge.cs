// Stand-in for System.Windows.Controls.DataVisualization.Charting.Primitives.Edge (WPF Toolkit charting): the edge of
// an EdgePanel a child is docked to.
namespace System.Windows.Controls.DataVisualization.Charting.Primitives
{
    public enum Edge
    {
        Center,
        Left,
        Top,
        Right,
        Bottom
    }
}
