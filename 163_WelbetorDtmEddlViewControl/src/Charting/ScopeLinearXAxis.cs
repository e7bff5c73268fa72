using System.Collections.Generic;
using System.Linq;

namespace Welbetor.Dtm.EddlViewControl.Charting
{
    /// <summary>
    /// Scope-chart X axis: shows a window DisplayLength long that starts at the first point; once
    /// the newest point passes its end, a new window starts at that point, as on an oscilloscope.
    /// </summary>
    public class ScopeLinearXAxis : LinearRealTimeXAxis
    {
        private double? currentMin;

        public ScopeLinearXAxis(IAxisDataType axisDataType) : base(axisDataType)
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
                currentMin = newest;
            }
        }
    }
}
