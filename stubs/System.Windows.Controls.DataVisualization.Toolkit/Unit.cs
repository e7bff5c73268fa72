// Stand-in for System.Windows.Controls.DataVisualization.Unit (WPF Toolkit charting): the unit of a UnitValue.
namespace System.Windows.Controls.DataVisualization
{
    public enum Unit
    {
        Pixels,
        Degrees
    }
}
