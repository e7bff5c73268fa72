// Stand-in for System.Windows.Controls.DataVisualization.Charting.IAxis (WPF Toolkit charting): an axis that maps
// values to plot-area coordinates.
namespace System.Windows.Controls.DataVisualization.Charting
{
    public interface IAxis
    {
        AxisOrientation Orientation { get; set; }

        /// <summary>The plot-area coordinate of a value along the axis.</summary>
        UnitValue GetPlotAreaCoordinate(object value);
    }
}
