/*
 * Draws a chart in its own OnRender with any number of X and Y axes. Each visible axis is drawn
 * along the bottom or left edge of the plot area, then each visible series is drawn, clipped to
 * the plot, against its own X and Y axis. Point values go through the axis's AxisDataType to axis
 * doubles and through Axis.ToPixel to pixels. Refresh first hands each flowing series' values to
 * its axes' UpdateScale, so auto-scaled axes take the data range. DrawAxis records RenderStart and
 * RenderLength on each axis, which Axis.FromPixels uses to map pixels back to values until the
 * next render.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Windows;
using System.Windows.Media;

namespace Welbetor.Dtm.EddlViewControl.Charting
{
    /// <summary>
    /// Draws the series in DataSeries against the axes in XAxes and YAxes. The view model keeps
    /// the collections and calls Refresh after changing points.
    /// </summary>
    public class Chart : FrameworkElement
    {
        private const double LeftMargin = 70;
        private const double RightMargin = 20;
        /// <summary>
        /// The taller top margin leaves room for a Y axis title placed with PositionLeftTop.
        /// </summary>
        private const double TopMargin = 30;
        private const double BottomMargin = 50;

        public static readonly DependencyProperty XAxesProperty = DependencyProperty.Register(
            "XAxes", typeof(IEnumerable), typeof(Chart), new FrameworkPropertyMetadata(null, FrameworkPropertyMetadataOptions.AffectsRender));

        public static readonly DependencyProperty YAxesProperty = DependencyProperty.Register(
            "YAxes", typeof(IEnumerable), typeof(Chart), new FrameworkPropertyMetadata(null, FrameworkPropertyMetadataOptions.AffectsRender));

        public static readonly DependencyProperty DataSeriesProperty = DependencyProperty.Register(
            "DataSeries", typeof(IEnumerable), typeof(Chart), new FrameworkPropertyMetadata(null, FrameworkPropertyMetadataOptions.AffectsRender));

        public static readonly DependencyProperty BackgroundProperty = DependencyProperty.Register(
            "Background", typeof(Brush), typeof(Chart), new FrameworkPropertyMetadata(Brushes.White, FrameworkPropertyMetadataOptions.AffectsRender));

        public IEnumerable XAxes
        {
            get { return (IEnumerable)GetValue(XAxesProperty); }
            set { SetValue(XAxesProperty, value); }
        }

        public IEnumerable YAxes
        {
            get { return (IEnumerable)GetValue(YAxesProperty); }
            set { SetValue(YAxesProperty, value); }
        }

        public IEnumerable DataSeries
        {
            get { return (IEnumerable)GetValue(DataSeriesProperty); }
            set { SetValue(DataSeriesProperty, value); }
        }

        public Brush Background
        {
            get { return (Brush)GetValue(BackgroundProperty); }
            set { SetValue(BackgroundProperty, value); }
        }

        /// <summary>
        /// The element the plot is drawn on; its pixels are the ones Axis.FromPixels takes.
        /// </summary>
        public UIElement PlotterArea
        {
            // The chart is its own plot surface, so pixels given to Axis.FromPixels are in this
            // element's coordinates, margins included.
            get { return this; }
        }

        /// <summary>
        /// Drops the zoomed range of every Y axis, so each shows its own range again, and redraws.
        /// </summary>
        public void ReleaseYAxisZone()
        {
            // Only AdaptiveRangeAxis instances have a fixed range, so other Y axes are left alone.
            // Auto scale stays as it was, so an auto-scaled axis goes back to its data range.
            foreach (AdaptiveRangeAxis axis in Axes(YAxes).OfType<AdaptiveRangeAxis>())
            {
                axis.ReleaseFixRange();
            }
            InvalidateVisual();
        }

        /// <summary>
        /// Lets flowing axes follow their series' points, then redraws.
        /// </summary>
        public void Refresh()
        {
            foreach (DataSeries series in Series())
            {
                // A series with PlotFlowAxisOption None leaves its axes' ranges untouched. Any
                // other option updates both the X and the Y axis.
                if (series.PlotFlowAxisOption == PlotFlowAxisOptions.None || series.Points == null)
                {
                    continue;
                }
                List<IDataPoint> points = series.Points.OfType<IDataPoint>().ToList();
                if (series.XAxis != null)
                {
                    // Only values the axis type accepts reach UpdateScale. An AdaptiveRangeAxis
                    // takes their minimum and maximum only while auto scale is on and at least one
                    // value is given; for example, Y values 3, 7 and 5 give 3..7. Each call
                    // replaces the previous range, so when series share an axis, the later one in
                    // DataSeries sets it.
                    series.XAxis.UpdateScale(points.Where(p => series.XAxis.AxisDataType.ValidData(p.XValue)).Select(p => series.XAxis.AxisDataType.ToAxisDouble(p.XValue)));
                }
                if (series.YAxis != null)
                {
                    series.YAxis.UpdateScale(points.Where(p => series.YAxis.AxisDataType.ValidData(p.YValue)).Select(p => series.YAxis.AxisDataType.ToAxisDouble(p.YValue)));
                }
            }
            InvalidateVisual();
        }

        protected override void OnRender(DrawingContext dc)
        {
            Rect plot = new Rect(LeftMargin, TopMargin,
                Math.Max(0, ActualWidth - LeftMargin - RightMargin), Math.Max(0, ActualHeight - TopMargin - BottomMargin));
            dc.DrawRectangle(Background, null, new Rect(0, 0, ActualWidth, ActualHeight));

            // All X axes are drawn before all Y axes. A hidden axis is skipped and keeps the
            // RenderStart and RenderLength of its last drawn render; these are zero if it was
            // never drawn, and FromPixels then gives the range start.
            foreach (Axis axis in Axes(XAxes).Concat(Axes(YAxes)).Where(a => a.IsVisible))
            {
                DrawAxis(dc, axis, plot);
            }

            // The clip is exactly the plot, so markers and bars that reach past an edge are cut
            // there.
            dc.PushClip(new RectangleGeometry(plot));
            foreach (DataSeries series in Series().Where(s => s.IsVisible && s.Points != null && s.XAxis != null && s.YAxis != null))
            {
                DrawSeries(dc, series, plot);
            }
            dc.Pop();
        }

        private IEnumerable<DataSeries> Series()
        {
            return DataSeries == null ? Enumerable.Empty<DataSeries>() : DataSeries.OfType<DataSeries>();
        }

        private static IEnumerable<Axis> Axes(IEnumerable axes)
        {
            return axes == null ? Enumerable.Empty<Axis>() : axes.OfType<Axis>();
        }

        /// <summary>Screen point of an axis-double pair inside the plot area.</summary>
        private static Point ToScreen(Axis xAxis, Axis yAxis, double x, double y, Rect plot)
        {
            // Y grows upward, so its offset is taken from the bottom. Example: a plot at Left 70,
            // Bottom 220, 400 by 190 pixels, with X range 0..100 and Y range 0..10, puts (25, 5)
            // at (170, 125).
            return new Point(plot.Left + xAxis.ToPixel(x, plot.Width), plot.Bottom - yAxis.ToPixel(y, plot.Height));
        }

        private void DrawSeries(DrawingContext dc, DataSeries series, Rect plot)
        {
            List<Point> points = new List<Point>();
            List<Point> keyPoints = new List<Point>();
            // Points that fail either axis's ValidData are dropped, so lines bridge them. The
            // screen position of each key point is also kept for the emphasis marker.
            foreach (IDataPoint p in series.Points.OfType<IDataPoint>())
            {
                if (series.XAxis.AxisDataType.ValidData(p.XValue) && series.YAxis.AxisDataType.ValidData(p.YValue))
                {
                    points.Add(ToScreen(series.XAxis, series.YAxis,
                        series.XAxis.AxisDataType.ToAxisDouble(p.XValue), series.YAxis.AxisDataType.ToAxisDouble(p.YValue), plot));
                    if (p.IsKeyPoint)
                    {
                        keyPoints.Add(points[points.Count - 1]);
                    }
                }
            }

            // A column is BarWidth wide, centred on the point, and runs from the point down to the
            // plot's bottom edge, not to the Y axis's zero. A point at Y 120 with the bottom at
            // 220 gives a 100-pixel column, and a point below the plot gives zero height.
            if (series.VisualType == ChartVisualType.Column)
            {
                Brush fill = series.Pen != null ? series.Pen.Brush : Brushes.Black;
                foreach (Point p in points)
                {
                    double top = Math.Min(p.Y, plot.Bottom);
                    dc.DrawRectangle(fill, null, new Rect(p.X - series.BarWidth / 2, top, series.BarWidth, plot.Bottom - top));
                }
                return;
            }

            // XAxisBar draws a horizontal line across the whole plot at each point's height,
            // ignoring X. YAxisBar draws a vertical line at each point's X.
            if (series.VisualType == ChartVisualType.XAxisBar || series.VisualType == ChartVisualType.YAxisBar)
            {
                Pen barPen = series.Pen ?? new Pen(Brushes.Black, 1);
                foreach (Point p in points)
                {
                    if (series.VisualType == ChartVisualType.XAxisBar)
                        dc.DrawLine(barPen, new Point(plot.Left, p.Y), new Point(plot.Right, p.Y));
                    else
                        dc.DrawLine(barPen, new Point(p.X, plot.Top), new Point(p.X, plot.Bottom));
                }
                return;
            }

            // With no pen, or for the Point type, no lines are drawn and only markers show.
            if (series.Pen != null && series.VisualType != ChartVisualType.Point)
            {
                for (int i = 1; i < points.Count; i++)
                {
                    dc.DrawLine(series.Pen, points[i - 1], points[i]);
                }
            }
            if (series.PointMarker != null && series.PointMarkerVisible)
            {
                foreach (Point p in points)
                {
                    // Key points are left to the emphasis marker so they are not drawn twice.
                    // Contains compares screen positions, so a plain point at the same pixel as a
                    // key point is skipped too.
                    if (series.EmphasisPointMarker != null && keyPoints.Contains(p))
                    {
                        continue;
                    }
                    // The marker drawing is translated so that its own origin sits on the point.
                    dc.PushTransform(new TranslateTransform(p.X, p.Y));
                    dc.DrawDrawing(series.PointMarker);
                    dc.Pop();
                }
            }
            // Emphasis markers are drawn after the plain ones, on top of them, and also when
            // PointMarkerVisible is false.
            if (series.EmphasisPointMarker != null)
            {
                foreach (Point p in keyPoints)
                {
                    dc.PushTransform(new TranslateTransform(p.X, p.Y));
                    dc.DrawDrawing(series.EmphasisPointMarker);
                    dc.Pop();
                }
            }
        }

        private void DrawAxis(DrawingContext dc, Axis axis, Rect plot)
        {
            double length = axis.IsHorizontal ? plot.Width : plot.Height;
            // Axis.FromPixels reads these values, so they must be set on every render before
            // pixels can be turned back into values.
            axis.RenderStart = axis.IsHorizontal ? plot.Left : plot.Bottom;
            axis.RenderLength = length;
            Point start = plot.BottomLeft;
            Point end = axis.IsHorizontal ? plot.BottomRight : plot.TopLeft;
            Pen baseLinePen = axis.TickBaseLinePen ?? axis.TickPen;
            // With neither TickBaseLinePen nor TickPen no base line is drawn. Ticks and grid lines
            // also need TickPen.
            if (baseLinePen != null)
            {
                dc.DrawLine(baseLinePen, start, end);
            }

            IList<double> ticks = axis.GetMajorTicks(length);
            foreach (double tick in ticks)
            {
                double offset = axis.ToPixel(tick, length);
                Point at = axis.IsHorizontal ? new Point(plot.Left + offset, plot.Bottom) : new Point(plot.Left, plot.Bottom - offset);

                if (axis.ShowGridLine && axis.TickPen != null)
                {
                    // Grid lines use the tick brush at half a pixel wide and run across the whole
                    // plot to the opposite edge.
                    Pen grid = new Pen(axis.TickPen.Brush, 0.5);
                    dc.DrawLine(grid, at, axis.IsHorizontal ? new Point(at.X, plot.Top) : new Point(plot.Right, at.Y));
                }
                if (axis.ShowMajorTick && axis.TickPen != null)
                {
                    dc.DrawLine(axis.TickPen, at, axis.IsHorizontal ? new Point(at.X, at.Y + axis.MajorTickLength) : new Point(at.X - axis.MajorTickLength, at.Y));
                }
                if (axis.ShowMinorTick && axis.TickPen != null && ticks.Count > 1)
                {
                    // A minor tick sits half a major step after each major tick and is half
                    // MajorTickLength long. It needs two ticks to know the step and is skipped
                    // past the axis end. For ticks 0, 20 … 100 over 0..100 and 400 pixels, the one
                    // after 100 would fall at 440 pixels, so it is skipped.
                    double half = axis.ToPixel(tick + (ticks[1] - ticks[0]) / 2, length);
                    if (half <= length)
                    {
                        Point m = axis.IsHorizontal ? new Point(plot.Left + half, plot.Bottom) : new Point(plot.Left, plot.Bottom - half);
                        dc.DrawLine(axis.TickPen, m, axis.IsHorizontal ? new Point(m.X, m.Y + axis.MajorTickLength / 2) : new Point(m.X - axis.MajorTickLength / 2, m.Y));
                    }
                }
                if (axis.ShowTickLabel)
                {
                    FormattedText label = Text(axis.FormatLabel(tick), axis.TickLabelFontSize, axis.TickLabelPen);
                    Point origin = axis.IsHorizontal
                        ? new Point(at.X - label.Width / 2, at.Y + axis.MajorTickLength + 2)
                        : new Point(at.X - axis.MajorTickLength - 4 - label.Width, at.Y - label.Height / 2);
                    dc.DrawText(label, origin);
                }
            }

            if (axis.ShowTitle && !string.IsNullOrEmpty(axis.Title))
            {
                FormattedText title = Text(axis.Title, axis.TitleFontSize, axis.TitlePen);
                if (axis.IsHorizontal)
                {
                    dc.DrawText(title, new Point(plot.Left + (plot.Width - title.Width) / 2, plot.Bottom + BottomMargin - title.Height));
                }
                else if (axis.TilePosition == AxisPosition.PositionLeftTop)
                {
                    // The title is written level, centred on the left edge above the plot, and
                    // kept inside the control when it would start left of or above it.
                    dc.DrawText(title, new Point(Math.Max(0, plot.Left - title.Width / 2), Math.Max(0, plot.Top - title.Height - 4)));
                }
                else
                {
                    // Rotating -90 degrees about (0, plot middle) moves the text origin to (0,
                    // middle + width/2). The title then reads bottom to top at the control's left
                    // edge, centred on the plot height.
                    dc.PushTransform(new RotateTransform(-90, 0, plot.Top + plot.Height / 2));
                    dc.DrawText(title, new Point(-title.Width / 2, plot.Top + plot.Height / 2));
                    dc.Pop();
                }
            }
        }

        private static FormattedText Text(string text, double size, Pen pen)
        {
            // A font size of zero or less falls back to 12, and a missing pen to black.
            return new FormattedText(text ?? string.Empty, CultureInfo.CurrentCulture, FlowDirection.LeftToRight,
                new Typeface("Segoe UI"), size > 0 ? size : 12, pen != null ? pen.Brush : Brushes.Black);
        }
    }
}
