// Stand-in for System.Windows.Controls.DataVisualization.Charting.DataPointSeriesWithAxes (WPF Toolkit charting): a
// series that places a data point per item on an independent (X) axis and a dependent (Y) range axis. The axes are
// the ones set on the series, else the chart's first axes of each orientation.
using System.Collections.Generic;
using System.Linq;

namespace System.Windows.Controls.DataVisualization.Charting
{
    public abstract class DataPointSeriesWithAxes : DataPointSeries
    {
        private readonly List<DataPoint> dataPoints = new List<DataPoint>();

        /// <summary>The independent (X) axis set for the series.</summary>
        public IAxis IndependentAxis { get; set; }

        /// <summary>The dependent (Y) axis set for the series.</summary>
        public IRangeAxis DependentRangeAxis { get; set; }

        /// <summary>The independent axis used: the one set, else the chart's first X axis.</summary>
        public IAxis ActualIndependentAxis
        {
            get
            {
                if (IndependentAxis != null || SeriesHost == null) return IndependentAxis;
                return SeriesHost.Axes.FirstOrDefault(a => a.Orientation == AxisOrientation.X);
            }
        }

        /// <summary>The dependent axis used: the one set, else the chart's first Y range axis.</summary>
        public IRangeAxis ActualDependentRangeAxis
        {
            get
            {
                if (DependentRangeAxis != null || SeriesHost == null) return DependentRangeAxis;
                return SeriesHost.Axes.OfType<IRangeAxis>().FirstOrDefault(a => a.Orientation == AxisOrientation.Y);
            }
        }

        /// <summary>The data points of the items, in item order.</summary>
        protected IList<DataPoint> ActiveDataPoints
        {
            get { return dataPoints; }
        }

        /// <summary>Creates the control of one item's data point.</summary>
        protected abstract DataPoint CreateDataPoint();

        protected override void Refresh()
        {
            IList<Point> values = GetValuePoints();
            NumericAxis x = ActualIndependentAxis as NumericAxis;
            NumericAxis y = ActualDependentRangeAxis as NumericAxis;
            if (values.Count > 0)
            {
                if (x != null) x.SetDataRange(new Range<double>(values.Min(p => p.X), values.Max(p => p.X)));
                if (y != null) y.SetDataRange(new Range<double>(values.Min(p => p.Y), values.Max(p => p.Y)));
            }
            dataPoints.Clear();
            foreach (Point value in values)
            {
                DataPoint dataPoint = CreateDataPoint();
                dataPoint.IndependentValue = value.X;
                dataPoint.DependentValue = value.Y;
                if (DataPointStyle != null) dataPoint.Style = DataPointStyle;
                dataPoints.Add(dataPoint);
                UpdateDataPoint(dataPoint);
            }
            UpdateShape(values);
        }

        /// <summary>Called after the data points were placed, with the items' values.</summary>
        protected virtual void UpdateShape(IList<Point> values)
        {
        }

        /// <summary>Places a data point, centred on its plot-area coordinates (Y measured from the bottom).</summary>
        protected virtual void UpdateDataPoint(DataPoint dataPoint)
        {
            IAxis x = ActualIndependentAxis;
            IRangeAxis y = ActualDependentRangeAxis;
            if (x == null || y == null || !y.Range.HasData) return;
            double areaHeight = y.GetPlotAreaCoordinate(y.Range.Maximum).Value;
            double left = x.GetPlotAreaCoordinate(dataPoint.ActualIndependentValue).Value;
            double bottom = y.GetPlotAreaCoordinate(dataPoint.ActualDependentValue).Value;
            if (double.IsNaN(left) || double.IsNaN(bottom) || double.IsInfinity(left) || double.IsInfinity(bottom))
            {
                dataPoint.Visibility = Visibility.Collapsed;
                return;
            }
            dataPoint.Visibility = Visibility.Visible;
            Canvas.SetLeft(dataPoint, Math.Round(left - dataPoint.ActualWidth / 2));
            Canvas.SetTop(dataPoint, Math.Round(areaHeight - (bottom + dataPoint.ActualHeight / 2)));
        }
    }
}
