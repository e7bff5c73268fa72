// Stand-in for System.Windows.Controls.DataVisualization.Charting.LineSeries (WPF Toolkit charting): a series drawn as
// a polyline through its data points. Points holds the polyline's points, in item order: the plot-area coordinates
// (Y measured from the top) where the series has axes, else the items' (X, Y) values.
using System.Collections.Generic;
using System.Windows.Media;

namespace System.Windows.Controls.DataVisualization.Charting
{
    public class LineSeries : DataPointSeriesWithAxes
    {
        public static readonly DependencyProperty PointsProperty =
            DependencyProperty.Register("Points", typeof(PointCollection), typeof(LineSeries), new PropertyMetadata(null));

        public static readonly DependencyProperty PolylineStyleProperty =
            DependencyProperty.Register("PolylineStyle", typeof(Style), typeof(LineSeries), new PropertyMetadata(null));

        /// <summary>The points of the series' polyline.</summary>
        public PointCollection Points
        {
            get { return (PointCollection)GetValue(PointsProperty); }
            private set { SetValue(PointsProperty, value); }
        }

        /// <summary>Style of the series' polyline.</summary>
        public Style PolylineStyle
        {
            get { return (Style)GetValue(PolylineStyleProperty); }
            set { SetValue(PolylineStyleProperty, value); }
        }

        protected override DataPoint CreateDataPoint()
        {
            return new LineDataPoint();
        }

        protected override void UpdateShape(IList<Point> values)
        {
            IAxis x = ActualIndependentAxis;
            IRangeAxis y = ActualDependentRangeAxis;
            if (x == null || y == null || !y.Range.HasData)
            {
                UpdateShapeFromPoints(values);
                return;
            }
            double areaHeight = y.GetPlotAreaCoordinate(y.Range.Maximum).Value;
            List<Point> points = new List<Point>();
            foreach (Point value in values)
            {
                points.Add(new Point(x.GetPlotAreaCoordinate(value.X).Value, areaHeight - y.GetPlotAreaCoordinate(value.Y).Value));
            }
            UpdateShapeFromPoints(points);
        }

        /// <summary>Sets the polyline to the given points.</summary>
        protected virtual void UpdateShapeFromPoints(IEnumerable<Point> points)
        {
            Points = new PointCollection(points);
        }
    }
}
