// Stand-in for System.Windows.Controls.DataVisualization.Charting.ScatterDataPoint (WPF Toolkit charting): a data point
// of a scatter series.
namespace System.Windows.Controls.DataVisualization.Charting
{
    public class ScatterDataPoint : DataPoint
    {
    }
}
