// Stand-in for System.Windows.Controls.DataVisualization.Charting.ISeries (WPF Toolkit charting): a series that a
// chart shows.
namespace System.Windows.Controls.DataVisualization.Charting
{
    public interface ISeries
    {
        /// <summary>The chart that shows the series, set when the series is added to a chart's Series.</summary>
        Chart SeriesHost { get; set; }
    }
}
