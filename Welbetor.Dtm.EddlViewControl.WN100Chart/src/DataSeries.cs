using System.Collections;
using System.Windows.Media;

namespace Welbetor.Dtm.EddlViewControl.Charting
{
    /// <summary>How a series is drawn.</summary>
    public enum ChartVisualType
    {
        /// <summary>Points joined by straight lines, with PointMarker at each point if set.</summary>
        Line,
        /// <summary>One bar per point, BarWidth pixels wide, from the bottom of the Y range up to the value.</summary>
        Column,
        /// <summary>PointMarker at each point, no lines between points.</summary>
        Point,
        /// <summary>One line parallel to the X axis across the plot at each point's Y value.</summary>
        XAxisBar,
        /// <summary>One line parallel to the Y axis across the plot at each point's X value.</summary>
        YAxisBar,
    }

    /// <summary>Which axes follow the series as new points arrive.</summary>
    public enum PlotFlowAxisOptions
    {
        /// <summary>The axes keep their own ranges.</summary>
        None,
        /// <summary>The series' X and Y axes adjust their scale to the series' points on each refresh.</summary>
        PrimaryXPrimaryY,
    }

    /// <summary>
    /// One series of a Chart: its points, the two axes it is drawn against and its look.
    /// </summary>
    public class DataSeries
    {
        public DataSeries()
        {
            IsVisible = true;
            BarWidth = 10;
        }

        public string SeriesName { get; set; }
        public Pen Pen { get; set; }
        public ChartVisualType VisualType { get; set; }

        /// <summary>A DataPoints&lt;TX, TY&gt; collection; every item is an IDataPoint.</summary>
        public IList Points { get; set; }

        public Axis XAxis { get; set; }
        public Axis YAxis { get; set; }
        public bool IsVisible { get; set; }
        public PlotFlowAxisOptions PlotFlowAxisOption { get; set; }

        /// <summary>Bar width in pixels for Column series.</summary>
        public double BarWidth { get; set; }

        /// <summary>Drawing put at each point of a Line series, centred on the point; null for none.</summary>
        public Drawing PointMarker { get; set; }

        /// <summary>Whether PointMarker is drawn; true unless set otherwise.</summary>
        public bool PointMarkerVisible { get; set; } = true;

        /// <summary>Drawing put at each key point (IsKeyPoint) instead of PointMarker; null for none.</summary>
        public Drawing EmphasisPointMarker { get; set; }
    }
}
