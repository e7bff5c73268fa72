using System;

namespace Welbetor.Dtm.EddlViewControl.Charting
{
    /// <summary>
    /// Sweep-chart X axis: windows DisplayLength long lie end to end from the first point; the
    /// axis shows the window the newest point falls in, so the trace sweeps across and starts
    /// over at the left.
    /// </summary>
    public class SweepLinearXAxis : LinearRealTimeXAxis
    {
        public SweepLinearXAxis(IAxisDataType axisDataType) : base(axisDataType)
        {
        }

        protected override double NextWindowStart(double start, double newest, double window)
        {
            return window > 0 ? start + Math.Floor((newest - start) / window) * window : start;
        }
    }
}
