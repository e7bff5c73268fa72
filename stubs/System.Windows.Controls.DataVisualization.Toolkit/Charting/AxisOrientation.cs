// Stand-in for System.Windows.Controls.DataVisualization.Charting.AxisOrientation (WPF Toolkit charting).
namespace System.Windows.Controls.DataVisualization.Charting
{
    public enum AxisOrientation
    {
        None,
        X,
        Y
    }
}
