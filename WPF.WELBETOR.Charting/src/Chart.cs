/*
 * Draws a chart in its own OnRender. The plot area is the control minus fixed margins; the X axis
 * and one axis per ChartSource are drawn around it, then each source's series are drawn clipped to
 * it. A point value goes through its axis's IAxisData to a double, through Axis.ToRatio to a 0..1
 * ratio, and through ToScreen to pixels, where a source's orientation swaps which ratio runs
 * across. Setting XAxis, Sources or Background re-renders through AffectsRender, but changes
 * inside the collections do not, so Refresh must follow them.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Windows;
using System.Windows.Media;

namespace WPF.WELBETOR.Charting
{
    /// <summary>
    /// Draws the series of every ChartSource in Sources against XAxis and the source's YAxis.
    /// The view model keeps the points and calls Refresh after changing them.
    /// </summary>
    public class Chart : FrameworkElement
    {
        /// <summary>
        /// The margins leave room outside the plot for tick labels and titles. A control smaller
        /// than the margins gets a plot of zero width or height, not a negative one.
        /// </summary>
        private const double LeftMargin = 70;
        private const double RightMargin = 20;
        private const double TopMargin = 20;
        private const double BottomMargin = 50;
        private const double TickLength = 5;
        private const double MarkerRadius = 3;

        public static readonly DependencyProperty XAxisProperty = DependencyProperty.Register(
            "XAxis", typeof(XAxis), typeof(Chart), new FrameworkPropertyMetadata(null, FrameworkPropertyMetadataOptions.AffectsRender));

        public static readonly DependencyProperty SourcesProperty = DependencyProperty.Register(
            "Sources", typeof(IEnumerable), typeof(Chart), new FrameworkPropertyMetadata(null, FrameworkPropertyMetadataOptions.AffectsRender));

        public static readonly DependencyProperty BackgroundProperty = DependencyProperty.Register(
            "Background", typeof(Brush), typeof(Chart), new FrameworkPropertyMetadata(Brushes.White, FrameworkPropertyMetadataOptions.AffectsRender));

        public XAxis XAxis
        {
            get { return (XAxis)GetValue(XAxisProperty); }
            set { SetValue(XAxisProperty, value); }
        }

        public IEnumerable Sources
        {
            get { return (IEnumerable)GetValue(SourcesProperty); }
            set { SetValue(SourcesProperty, value); }
        }

        public Brush Background
        {
            get { return (Brush)GetValue(BackgroundProperty); }
            set { SetValue(BackgroundProperty, value); }
        }

        /// <summary>Redraws the chart with the current points of its series.</summary>
        public void Refresh()
        {
            // The chart does not watch the collections of its sources or series, so changes to
            // points reach the screen only through this redraw.
            InvalidateVisual();
        }

        protected override void OnRender(DrawingContext dc)
        {
            Rect plot = new Rect(LeftMargin, TopMargin,
                Math.Max(0, ActualWidth - LeftMargin - RightMargin), Math.Max(0, ActualHeight - TopMargin - BottomMargin));
            dc.DrawRectangle(Background, null, new Rect(0, 0, ActualWidth, ActualHeight));

            // Items of Sources that are not ChartSource are ignored. A null Sources draws only the
            // background and the X axis.
            List<ChartSource> sources = Sources == null ? new List<ChartSource>() : Sources.OfType<ChartSource>().ToList();
            if (XAxis != null)
            {
                // Only the first source decides where the X axis goes: up the left side when that
                // source is Vertical, along the bottom otherwise, whatever the other sources say.
                bool vertical = sources.Count > 0 && sources[0].Orientation == Orientation.Vertical;
                DrawAxis(dc, XAxis, plot, !vertical);
            }
            foreach (ChartSource source in sources.Where(s => s.YAxis != null))
            {
                // A Vertical source's Y axis runs along the bottom, so it is drawn as a horizontal
                // axis.
                DrawAxis(dc, source.YAxis, plot, source.Orientation == Orientation.Vertical);
            }

            // Without an X axis no point can be placed, so only the background and the Y axes are
            // drawn.
            if (XAxis == null)
            {
                return;
            }
            // The clip reaches MarkerRadius past each edge, so a scatter marker on the plot border
            // is drawn whole instead of cut in half.
            dc.PushClip(new RectangleGeometry(new Rect(plot.Left - MarkerRadius, plot.Top - MarkerRadius, plot.Width + 2 * MarkerRadius, plot.Height + 2 * MarkerRadius)));
            foreach (ChartSource source in sources.Where(s => s.YAxis != null))
            {
                foreach (DataSeries series in source.DataSeries)
                {
                    DrawSeries(dc, source, series, plot);
                }
            }
            dc.Pop();
        }

        /// <summary>Screen position of a point value pair for the source's orientation.</summary>
        private Point ToScreen(ChartSource source, double x, double y, Rect plot)
        {
            // Example for a plot at Left 70, Bottom 220, 400 by 200 pixels, with rx 0.5 and ry
            // 0.25: Horizontal gives (270, 170), and Vertical swaps the roles and gives (170,
            // 120). Ratios outside 0..1 land outside the plot and are clipped.
            double rx = XAxis.ToRatio(x);
            double ry = source.YAxis.ToRatio(y);
            if (source.Orientation == Orientation.Vertical)
            {
                return new Point(plot.Left + ry * plot.Width, plot.Bottom - rx * plot.Height);
            }
            return new Point(plot.Left + rx * plot.Width, plot.Bottom - ry * plot.Height);
        }

        private void DrawSeries(DrawingContext dc, ChartSource source, DataSeries series, Rect plot)
        {
            Pen pen = series.Pen ?? new Pen(Brushes.Black, 1);
            List<Point> points = new List<Point>();
            // ToList iterates over a copy of the points. A point is skipped when it is null or
            // hidden, or when either value fails its axis's IsValid, such as NaN for
            // DoubleAxisData.
            foreach (IDataPoint p in series.Points.ToList())
            {
                if (p != null && p.IsVisible && XAxis.AxisData.IsValid(p.XValue) && source.YAxis.AxisData.IsValid(p.YValue))
                {
                    points.Add(ToScreen(source, XAxis.AxisData.ToDouble(p.XValue), source.YAxis.AxisData.ToDouble(p.YValue), plot));
                }
            }

            // Only Line joins points, and a line bridges a skipped point straight from one valid
            // neighbour to the next. Every other visual type draws a filled circle per point in
            // the pen's brush.
            if (source.VisualType == ChartVisualType.Line)
            {
                for (int i = 1; i < points.Count; i++)
                {
                    dc.DrawLine(pen, points[i - 1], points[i]);
                }
            }
            else
            {
                foreach (Point p in points)
                {
                    dc.DrawEllipse(pen.Brush, pen, p, MarkerRadius, MarkerRadius);
                }
            }
        }

        /// <summary>Draws an axis along the bottom (horizontal) or the left side of the plot.</summary>
        private void DrawAxis(DrawingContext dc, Axis axis, Rect plot, bool horizontal)
        {
            Pen pen = axis.Pen ?? new Pen(Brushes.Black, 1);
            dc.DrawLine(pen, plot.BottomLeft, horizontal ? plot.BottomRight : plot.TopLeft);

            foreach (double tick in axis.GetTicks())
            {
                double ratio = axis.ToRatio(tick);
                Point at = horizontal ? new Point(plot.Left + ratio * plot.Width, plot.Bottom) : new Point(plot.Left, plot.Bottom - ratio * plot.Height);
                dc.DrawLine(pen, at, horizontal ? new Point(at.X, at.Y + TickLength) : new Point(at.X - TickLength, at.Y));

                // A label is centred under a horizontal tick, or right-aligned 4 pixels left of a
                // vertical tick's end and centred on it.
                FormattedText label = Text(axis.AxisData.ToLabel(tick), pen.Brush);
                Point origin = horizontal
                    ? new Point(at.X - label.Width / 2, at.Y + TickLength + 2)
                    : new Point(at.X - TickLength - 4 - label.Width, at.Y - label.Height / 2);
                dc.DrawText(label, origin);
            }

            if (!string.IsNullOrEmpty(axis.Title))
            {
                FormattedText title = Text(axis.Title, pen.Brush);
                if (horizontal)
                {
                    dc.DrawText(title, new Point(plot.Left + (plot.Width - title.Width) / 2, plot.Bottom + BottomMargin - title.Height));
                }
                else
                {
                    // Rotating -90 degrees about (0, plot middle) moves the text origin (-width/2,
                    // middle) to (0, middle + width/2). The title then reads bottom to top at the
                    // control's left edge, centred on the plot height.
                    dc.PushTransform(new RotateTransform(-90, 0, plot.Top + plot.Height / 2));
                    dc.DrawText(title, new Point(-title.Width / 2, plot.Top + plot.Height / 2));
                    dc.Pop();
                }
            }
        }

        private static FormattedText Text(string text, Brush brush)
        {
            // A null text draws nothing visible, and a null brush falls back to black.
            return new FormattedText(text ?? string.Empty, CultureInfo.CurrentCulture, FlowDirection.LeftToRight,
                new Typeface("Segoe UI"), 12, brush ?? Brushes.Black);
        }
    }
}
