// Stand-in for System.Windows.Controls.DataVisualization.Charting.IRangeAxis (WPF Toolkit charting): an axis over a
// continuous range of values.
namespace System.Windows.Controls.DataVisualization.Charting
{
    public interface IRangeAxis : IAxis
    {
        /// <summary>The range the axis shows.</summary>
        Range<IComparable> Range { get; }

        /// <summary>The value at a plot-area coordinate.</summary>
        IComparable GetValueAtPosition(UnitValue value);
    }
}
