namespace Welbetor.Dtm.EddlViewControl.Charting
{
    /// <summary>
    /// Scope-chart X axis: shows a window DisplayLength long that starts at the first point; once
    /// the newest point passes its end, a new window starts at that point, as on an oscilloscope.
    /// </summary>
    public class ScopeLinearXAxis : LinearRealTimeXAxis
    {
        public ScopeLinearXAxis(IAxisDataType axisDataType) : base(axisDataType)
        {
        }

        protected override double NextWindowStart(double start, double newest, double window)
        {
            return newest;
        }
    }
}
