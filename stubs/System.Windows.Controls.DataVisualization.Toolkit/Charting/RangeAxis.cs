// Stand-in for System.Windows.Controls.DataVisualization.Charting.RangeAxis (WPF Toolkit charting): a display axis
// over a continuous range; maps values to pixel coordinates along its length and back.
namespace System.Windows.Controls.DataVisualization.Charting
{
    public abstract class RangeAxis : DisplayAxis, IRangeAxis
    {
        /// <summary>The range the axis shows.</summary>
        public abstract Range<IComparable> Range { get; }

        IComparable IRangeAxis.GetValueAtPosition(UnitValue value)
        {
            return GetValueAtPosition(value);
        }

        /// <summary>The value at a plot-area coordinate.</summary>
        protected abstract IComparable GetValueAtPosition(UnitValue value);
    }
}
