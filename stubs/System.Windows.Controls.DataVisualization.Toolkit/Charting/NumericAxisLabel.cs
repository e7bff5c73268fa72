// Stand-in for System.Windows.Controls.DataVisualization.Charting.NumericAxisLabel (WPF Toolkit charting): the label
// of a tick of a numeric axis.
namespace System.Windows.Controls.DataVisualization.Charting
{
    public class NumericAxisLabel : AxisLabel
    {
    }
}
