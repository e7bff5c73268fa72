// Stand-in for System.Windows.Controls.DataVisualization.Charting.LineDataPoint (WPF Toolkit charting): a data point of
// a line series.
namespace System.Windows.Controls.DataVisualization.Charting
{
    public class LineDataPoint : DataPoint
    {
    }
}
