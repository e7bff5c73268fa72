namespace Welbetor.Dtm.EddlViewControl.Charting
{
    /// <summary>
    /// Strip-chart X axis: shows a window DisplayLength long (converted by the axis data type)
    /// that starts at the first point and scrolls on once the newest point passes its end.
    /// </summary>
    public class StripLinearXAxis : LinearRealTimeXAxis
    {
        public StripLinearXAxis(IAxisDataType axisDataType) : base(axisDataType)
        {
        }

        /// <summary>
        /// Forgets the window, so the next data starts a new one at its first point.
        /// </summary>
        public void ResetCurrentScaleValue()
        {
            currentMin = null;
        }

        /// <summary>Moves the window so the newest value is at its end.</summary>
        protected override double NextWindowStart(double start, double newest, double window)
        {
            return newest - window;
        }
    }
}
