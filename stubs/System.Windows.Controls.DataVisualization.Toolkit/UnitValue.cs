// Stand-in for System.Windows.Controls.DataVisualization.UnitValue (WPF Toolkit charting): a value with its unit, such
// as a plot-area coordinate in pixels.
namespace System.Windows.Controls.DataVisualization
{
    public struct UnitValue
    {
        public UnitValue(double value, Unit unit) : this()
        {
            Value = value;
            Unit = unit;
        }

        public double Value { get; private set; }

        public Unit Unit { get; private set; }

        /// <summary>A value in pixels that is not a number (no coordinate).</summary>
        public static UnitValue NaN()
        {
            return new UnitValue(double.NaN, Unit.Pixels);
        }
    }
}
