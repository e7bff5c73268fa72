namespace WPF.WELBETOR.Charting
{
    /// <summary>
    /// One chart point seen without its types, as the chart reads it.
    /// </summary>
    public interface IDataPoint
    {
        object XValue { get; }
        object YValue { get; }
        bool IsVisible { get; }
    }

    /// <summary>
    /// One chart point with typed X and Y values.
    /// </summary>
    public class DataPoint<TX, TY> : IDataPoint
    {
        public DataPoint(TX x, TY y)
            : this(x, y, true)
        {
        }

        public DataPoint(TX x, TY y, bool isVisible)
        {
            X = x;
            Y = y;
            IsVisible = isVisible;
        }

        public TX X { get; set; }
        public TY Y { get; set; }

        /// <summary>The chart draws the point only when this is true.</summary>
        public bool IsVisible { get; set; }

        object IDataPoint.XValue { get { return X; } }
        object IDataPoint.YValue { get { return Y; } }
    }
}
