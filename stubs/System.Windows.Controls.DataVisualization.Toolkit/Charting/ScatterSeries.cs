// Stand-in for System.Windows.Controls.DataVisualization.Charting.ScatterSeries (WPF Toolkit charting): a series shown
// as a marker (ScatterDataPoint) per item.
namespace System.Windows.Controls.DataVisualization.Charting
{
    public class ScatterSeries : DataPointSeriesWithAxes
    {
        protected override DataPoint CreateDataPoint()
        {
            return new ScatterDataPoint();
        }
    }
}
