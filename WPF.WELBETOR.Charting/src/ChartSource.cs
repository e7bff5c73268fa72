using System.Collections.ObjectModel;
using System.Windows.Media;

namespace WPF.WELBETOR.Charting
{
    /// <summary>Which way the chart's X axis runs.</summary>
    public enum Orientation
    {
        /// <summary>X axis along the bottom, the source's Y axis upwards.</summary>
        Horizontal,
        /// <summary>X axis upwards on the left, the source's Y axis along the bottom.</summary>
        Vertical,
    }

    /// <summary>How the points of a series are drawn.</summary>
    public enum ChartVisualType
    {
        /// <summary>Points joined by straight lines.</summary>
        Line,
        /// <summary>A marker at each point, no lines between points.</summary>
        Scatter,
    }

    /// <summary>One series of points and the pen it is drawn with.</summary>
    public class DataSeries
    {
        public DataSeries()
        {
            Points = new ObservableCollection<IDataPoint>();
            Pen = new Pen(Brushes.Black, 1);
        }

        public string Title { get; set; }
        public Pen Pen { get; set; }
        public ObservableCollection<IDataPoint> Points { get; private set; }
    }

    /// <summary>
    /// Series drawn against one Y axis and the chart's X axis, with one look.
    /// </summary>
    public class ChartSource
    {
        public ChartSource()
        {
            DataSeries = new ObservableCollection<DataSeries>();
        }

        public YAxis YAxis { get; set; }
        public Orientation Orientation { get; set; }
        public ChartVisualType VisualType { get; set; }
        public ObservableCollection<DataSeries> DataSeries { get; private set; }
    }
}
