using System.Collections.Generic;
using System.Linq;

namespace Welbetor.Dtm.EddlViewControl.Charting
{
    /// <summary>
    /// Strip-chart X axis: shows a window DisplayLength long (converted by the axis data type)
    /// that starts at the first point and scrolls on once the newest point passes its end.
    /// </summary>
    public class StripLinearXAxis : LinearRealTimeXAxis
    {
        private double? currentMin;

        public StripLinearXAxis(IAxisDataType axisDataType) : base(axisDataType)
        {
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
        /// Forgets the window, so the next data starts a new one at its first point.
        /// </summary>
        public void ResetCurrentScaleValue()
        {
            currentMin = null;
        }

        /// <summary>
        /// Starts the window at the smallest value when none is set, and moves it so the largest
        /// value is at its end when that value lies beyond it.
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
            if (newest > currentMin.Value + WindowLength)
            {
                currentMin = newest - WindowLength;
            }
        }
    }
}
