namespace Welbetor.Dtm.EddlViewControl.Charting
{
    /// <summary>
    /// Horizontal axis of a chart whose X values are read times; the strip, sweep and scope
    /// axes decide how the shown time window DisplayLength long follows the newest point.
    /// </summary>
    public class LinearRealTimeXAxis : LinearXAxis
    {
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
    }
}
