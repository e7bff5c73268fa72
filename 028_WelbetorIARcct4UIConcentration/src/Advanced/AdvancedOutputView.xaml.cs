/*
 * Adds rubber-band zooming to the ErrorEstimation chart, and double-click undoes a zoom. Once the
 * chart loads, an adorner is attached to its inner chart area. When a drag finishes, the rectangle
 * is matched against the rendered points of titled line series, and the matching points are mapped
 * back to their view models. Their MV/CV extent then becomes the filter passed to the
 * AdvancedOutputViewModel. Before each zoom, the extent of all currently shown points is pushed
 * onto a stack, and each double-click pops one extent and reapplies it.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.DataVisualization.Charting;
using System.Windows.Controls.DataVisualization.Charting.Primitives;
using System.Windows.Documents;
using System.Windows.Input;
using Welbetor.IA.Rcct4.UI.Concentration.Advanced.ViewModel;
using Welbetor.IA.Rcct4.UI.Concentration.Resources;

namespace Welbetor.IA.Rcct4.UI.Concentration.Advanced
{
    public partial class AdvancedOutputView : UserControl
    {
        private EdgePanel chartArea;
        /// <summary>
        /// Undo history of zoom ranges: one entry is pushed per applied zoom and one is popped per
        /// double-click.
        /// </summary>
        private Stack<ZoomRange> mPoints = new Stack<ZoomRange>();
        
        public AdvancedOutputView()
        {
            InitializeComponent();
            // The chart's template parts exist only after it loads, so the adorner setup waits for
            // Loaded.
            this.ErrorEstimation.Loaded += ErrorEstimation_Loaded;
        }

        private void ErrorEstimation_Loaded(object sender, RoutedEventArgs e)
        {
            // Searches the chart's visual tree for the EdgePanel named "ChartArea", ignoring case;
            // SingleOrDefault yields null if none matches and throws if several do.
            this.chartArea = this.ErrorEstimation.GetChildrenByType<EdgePanel>(p => p.Name.Equals("ChartArea", StringComparison.InvariantCultureIgnoreCase)).SingleOrDefault();
            RubberBandAdorner rubberband = new RubberBandAdorner(chartArea);
            rubberband.OnTracker += new Tracker(OnTracker);
            AdornerLayer.GetAdornerLayer(chartArea).Add(rubberband);
        }

        private void OnTracker(Point startPoint, Point endPoint)
        {
            double lowX;
            double highX;
            double lowY;
            double highY;
            // Only line series whose title has non-empty text take part, both for hit-testing and
            // for the data-point lookup.
            IEnumerable<ISeries> series = this.ErrorEstimation.Series.Where(p => p as LineSeries != null && (p as LineSeries).Title != null && !string.IsNullOrEmpty((p as LineSeries).Title.ToString()));
            List<Point> points = GetAllSeriesPoints(series);
            ObservableCollection<DataPointViewModel> datapoints = GetAllDataPoints(series);
            if (points == null) return;
            // Orders the drag corners so the test works in any drag direction, e.g. start (300,50)
            // and end (100,200) give lowX 100, highX 300, lowY 50, highY 200.
            if (endPoint.X < startPoint.X)
            {
                lowX = endPoint.X;
                highX = startPoint.X;
            }
            else
            {
                lowX = startPoint.X;
                highX = endPoint.X;
            }
            if (endPoint.Y < startPoint.Y)
            {
                lowY = endPoint.Y;
                highY = startPoint.Y;
            }
            else
            {
                lowY = startPoint.Y;
                highY = endPoint.Y;
            }
            lowX = lowX - 20;
            highX = highX - 20;
            lowY = lowY - 20;
            IEnumerable<Point> containedPoints = points.Where(p => p.X >= lowX && p.X <= highX && (p.Y >= lowY && p.Y <= highY));
            if (containedPoints != null && containedPoints.Count() > 0)
            {
                ObservableCollection<DataPointViewModel> selectedPoints = GetContainedDatapoints(containedPoints, points, datapoints);
                if (selectedPoints != null && selectedPoints.Count > 0)
                {
                    // Saves the range of everything shown before this zoom so that a double-click
                    // can return to it; the filter itself uses only the selected points.
                    mPoints.Push(PrepareZoomRange(datapoints));
                    (this.ErrorEstimation.DataContext as AdvancedOutputViewModel).PerformFilterOfDataPoints(PrepareZoomRange(selectedPoints));
                }
            }
        }

        private void ErrorEstimation_MouseDoubleClick(object sender, MouseButtonEventArgs e)
        {
            // With an empty history a double-click does nothing.
            if (this.mPoints != null && this.mPoints.Count > 0)
            {
                ZoomRange pt = this.mPoints.Pop();
                (this.ErrorEstimation.DataContext as AdvancedOutputViewModel).PerformFilterOfDataPoints(pt);
            }
        }

        /// <summary>
        /// Builds the MV/CV bounding box of the given points, e.g. MV values 2, 5, 3 and CV values
        /// 10, 7 give LowMV 2, HighMV 5, LowCV 7, HighCV 10; null input yields a default ZoomRange.
        /// </summary>
        private ZoomRange PrepareZoomRange(ObservableCollection<DataPointViewModel> datapoints)
        {
            ZoomRange range = new ZoomRange();
            if (datapoints == null) return range;
            range.LowMV = datapoints.Min(p => p.MVvalue);
            range.HighMV = datapoints.Max(p => p.MVvalue);
            range.LowCV = datapoints.Min(p => p.CVvalue);
            range.HighCV = datapoints.Max(p => p.CVvalue);
            return range;
        }

        /// <summary>
        /// Uses each hit point's position in the flattened screen-point list as its position in the
        /// flattened data-point list, so both lists must enumerate series and points in the same
        /// order.
        /// </summary>
        private ObservableCollection<DataPointViewModel> GetContainedDatapoints(IEnumerable<Point> containedPoints, List<Point> points, ObservableCollection<DataPointViewModel> datapoints)
        {
            ObservableCollection<DataPointViewModel> viewpoints = null;
            if (points == null || datapoints == null) return viewpoints;
            if (containedPoints != null && containedPoints.Count() > 0)
            {
                viewpoints = new ObservableCollection<DataPointViewModel>();
                foreach (Point p in containedPoints)
                {
                    DataPointViewModel vm = datapoints[GetIndex(points, p)];
                    viewpoints.Add(vm);
                }
            }
            return viewpoints;
        }

        /// <summary>
        /// Returns the first index whose coordinates match exactly, so duplicate points resolve to
        /// the earliest one; if nothing matches, 0 is returned.
        /// </summary>
        private int GetIndex(List<Point> points, Point p)
        {
            int index = 0;
            for (int i = 0; i < points.Count; i++)
            {
                if (points[i].X == p.X && points[i].Y == p.Y)
                {
                    index = i;
                    break;
                }
            }
            return index;
        }

        /// <summary>
        /// Concatenates the rendered points of every line series in series order, skipping series
        /// that have no points.
        /// </summary>
        private List<Point> GetAllSeriesPoints(IEnumerable<ISeries> series)
        {
            List<Point> points = new List<Point>();
            foreach (ISeries s in series)
            {
                LineSeries ls = s as LineSeries;
                if (ls != null && ls.Points != null && ls.Points.Count > 0)
                {
                    points.AddRange(ls.Points);
                }
            }
            return points;
        }

        /// <summary>
        /// Collects view models only from series whose ItemsSource is an
        /// ObservableCollection&lt;DataPointViewModel&gt;, in series order, to line up with the
        /// point list.
        /// </summary>
        private ObservableCollection<DataPointViewModel> GetAllDataPoints(IEnumerable<ISeries> series)
        {
            ObservableCollection<DataPointViewModel> viewpoints = new ObservableCollection<DataPointViewModel>();
            foreach (ISeries s in series)
            {
                LineSeries ls = s as LineSeries;
                if (ls != null)
                {
                    ObservableCollection<DataPointViewModel> vps = ls.ItemsSource as ObservableCollection<DataPointViewModel>;
                    if (vps != null)
                    {
                        foreach (DataPointViewModel viewPt in vps)
                        {
                            viewpoints.Add(viewPt);
                        }
                    }
                }
            }
            return viewpoints;
        }
    }
}
