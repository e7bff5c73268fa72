// Stand-in for System.Windows.Controls.DataVisualization.Charting.LinearAxis (WPF Toolkit charting): a numeric axis
// with evenly spaced major grid lines, Interval apart, or at a rounded interval (1, 2 or 5 times a power of ten) that
// gives no more than one line per 60 pixels.
using System.Collections.Generic;

namespace System.Windows.Controls.DataVisualization.Charting
{
    public class LinearAxis : NumericAxis
    {
        private const double MaximumAxisIntervalPixels = 60;

        public static readonly DependencyProperty IntervalProperty =
            DependencyProperty.Register("Interval", typeof(double?), typeof(LinearAxis), new PropertyMetadata(null));

        public double? Interval
        {
            get { return (double?)GetValue(IntervalProperty); }
            set { SetValue(IntervalProperty, value); }
        }

        /// <summary>The interval between major grid lines.</summary>
        public double ActualInterval
        {
            get
            {
                if (Interval.HasValue) return Interval.Value;
                double? min = ActualMinimum, max = ActualMaximum;
                if (min == null || max == null || max.Value == min.Value) return 1;
                double span = max.Value - min.Value;
                double lines = Math.Max(1, Math.Floor(ActualLength / MaximumAxisIntervalPixels));
                double raw = span / lines;
                double magnitude = Math.Pow(10, Math.Floor(Math.Log10(raw)));
                foreach (double step in new[] { 1.0, 2.0, 5.0, 10.0 })
                {
                    if (step * magnitude >= raw) return step * magnitude;
                }
                return 10 * magnitude;
            }
        }

        protected override IEnumerable<UnitValue> GetMajorGridLineCoordinates(Size availableSize)
        {
            List<UnitValue> coordinates = new List<UnitValue>();
            double? min = ActualMinimum, max = ActualMaximum;
            if (min == null || max == null) return coordinates;
            double interval = ActualInterval;
            if (interval <= 0) return coordinates;
            for (double v = Math.Ceiling(min.Value / interval) * interval; v <= max.Value; v += interval)
            {
                coordinates.Add(GetPlotAreaCoordinate(v));
            }
            return coordinates;
        }
    }
}
