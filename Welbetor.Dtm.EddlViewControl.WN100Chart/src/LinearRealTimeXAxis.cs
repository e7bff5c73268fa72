using System.Collections.Generic;
using System.Linq;

namespace Welbetor.Dtm.EddlViewControl.Charting
{
    /// <summary>
    /// Horizontal axis of a chart whose X values are read times, showing a window DisplayLength
    /// long that starts at the first point; the strip, sweep and scope axes decide through
    /// NextWindowStart where the window goes once the newest point passes its end.
    /// </summary>
    public abstract class LinearRealTimeXAxis : LinearXAxis
    {
        protected double? currentMin;

        public LinearRealTimeXAxis(IAxisDataType axisDataType) : base(axisDataType)
        {
        }

        /// <summary>Width of the window, in the data's own length type (for example a TimeSpan).</summary>
        public object DisplayLength { get; set; }

        /// <summary>Width of the window in axis doubles; MinValue..MaxValue when no length is set.</summary>
        protected double WindowLength
        {
            get { return DisplayLength == null ? MaxValue - MinValue : AxisDataType.DataLengthToDoubleAxisLength(DisplayLength); }
        }

        public override double CurrentMinValue
        {
            get { return FixedMinValue ?? currentMin ?? MinValue; }
        }

        public override double CurrentMaxValue
        {
            get { return FixedMaxValue ?? CurrentMinValue + WindowLength; }
        }

        /// <summary>
        /// Starts the window at the smallest value when none is set, and moves it to
        /// NextWindowStart when the largest value lies beyond its end.
        /// </summary>
        public override void UpdateScale(IEnumerable<double> axisValues)
        {
            List<double> values = axisValues.ToList();
            if (values.Count == 0)
            {
                return;
            }
            if (!currentMin.HasValue)
            {
                currentMin = values.Min();
            }
            double newest = values.Max();
            double window = WindowLength;
            if (newest > currentMin.Value + window)
            {
                currentMin = NextWindowStart(currentMin.Value, newest, window);
            }
        }

        /// <summary>Start of the window once newest has passed the end of the one starting at start.</summary>
        protected abstract double NextWindowStart(double start, double newest, double window);
    }
}
