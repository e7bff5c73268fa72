using System.Collections.ObjectModel;

namespace Welbetor.Dtm.EddlViewControl.Charting
{
    /// <summary>Quality of a point's value.</summary>
    public enum DataQuality
    {
        Good,
        Bad,
    }

    /// <summary>
    /// One chart point seen without its types, as the chart reads it.
    /// </summary>
    public interface IDataPoint
    {
        object XValue { get; }
        object YValue { get; }
        bool IsKeyPoint { get; }
    }

    /// <summary>
    /// One chart point with typed X and Y values.
    /// </summary>
    public class DataPoint<TX, TY> : IDataPoint
    {
        public DataPoint(TX x, TY y)
        {
            X = x;
            Y = y;
        }

        public DataPoint(TX x, TY y, bool isKeyPoint, DataQuality quality)
            : this(x, y)
        {
            IsKeyPoint = isKeyPoint;
            Quality = quality;
        }

        /// <summary>The point marks a key position of the series (e.g. a waveform key point).</summary>
        public bool IsKeyPoint { get; set; }

        /// <summary>Quality of the measured value; Good for points made by the constructor without it.</summary>
        public DataQuality Quality { get; set; }

        public TX X { get; set; }
        public TY Y { get; set; }

        object IDataPoint.XValue { get { return X; } }
        object IDataPoint.YValue { get { return Y; } }
    }

    /// <summary>
    /// The points of one series, in the order they are drawn.
    /// </summary>
    public class DataPoints<TX, TY> : ObservableCollection<DataPoint<TX, TY>>
    {
    }
}
