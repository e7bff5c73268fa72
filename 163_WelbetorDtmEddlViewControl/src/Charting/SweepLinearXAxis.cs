using System;
using System.Collections.Generic;
using System.Linq;

namespace Welbetor.Dtm.EddlViewControl.Charting
{
    /// <summary>
    /// Sweep-chart X axis: windows DisplayLength long lie end to end from the first point; the
    /// axis shows the window the newest point falls in, so the trace sweeps across and starts
    /// over at the left.
    /// </summary>
    public class SweepLinearXAxis : LinearRealTimeXAxis
    {
        private double? currentMin;

        public SweepLinearXAxis(IAxisDataType axisDataType) : base(axisDataType)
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
            double window = WindowLength;
            if (window > 0 && newest > currentMin.Value + window)
            {
                currentMin = currentMin.Value + Math.Floor((newest - currentMin.Value) / window) * window;
            }
        }
    }
}
