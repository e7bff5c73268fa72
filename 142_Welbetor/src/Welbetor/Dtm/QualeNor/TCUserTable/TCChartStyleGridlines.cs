using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using System.Windows.Shapes;

namespace Welbetor.Dtm.QualeNor.TCUserTable
{
    /// <summary>
    /// TC chart style that draws the plot frame, dashed gridlines at every tick and the tick
    /// labels, with ranges fitted to the points shown.
    /// </summary>
    public class TCChartStyleGridlines : TCChartStyle
    {
        private const double LeftOffset = 50;
        private const double BottomOffset = 25;
        private const double RightOffset = 15;
        private const double TopOffset = 10;

        public Grid ChartGrid { get; set; }
        public Brush TextColor { get; set; } = Brushes.Black;

        /// <summary>
        /// True when the caller has put the table's Y values on the X axis and X on Y.
        /// </summary>
        public bool IsChartReversed { get; set; }

        /// <summary>
        /// Style drawing on the given canvases: gridlines in lineColor with the given pattern,
        /// frame and labels in textColor.
        /// </summary>
        public static TCChartStyleGridlines Create(Canvas chartCanvas, Grid chartGrid, Canvas textCanvas,
            Brush lineColor, GridlinePatternEnum pattern, Brush textColor)
        {
            return new TCChartStyleGridlines()
            {
                ChartCanvas = chartCanvas,
                ChartGrid = chartGrid,
                TextCanvas = textCanvas,
                GridlineColor = lineColor,
                GridlinePattern = pattern,
                TextColor = textColor,
            };
        }

        /// <summary>
        /// Fits the ranges to the first drawCnt points (0..100 on an axis with no points), clears
        /// what was drawn before and draws frame, gridlines and labels, so the empty chart shows
        /// before any line is added.
        /// </summary>
        public void Init(List<double> list_x, List<double> list_y, int drawCnt, bool isChartReversed)
        {
            IsChartReversed = isChartReversed;
            double xmin, xmax, xtick, ymin, ymax, ytick;
            FitRange(list_x.Take(drawCnt), out xmin, out xmax, out xtick);
            FitRange(list_y.Take(drawCnt), out ymin, out ymax, out ytick);
            Xmin = xmin; Xmax = xmax; XTick = xtick;
            Ymin = ymin; Ymax = ymax; YTick = ytick;

            ChartCanvas.Children.Clear();
            foreach (UIElement child in TextCanvas.Children.OfType<UIElement>().Where(c => c != ChartCanvas).ToList())
            {
                TextCanvas.Children.Remove(child);
            }

            TextCanvas.Width = ChartGrid.ActualWidth;
            TextCanvas.Height = ChartGrid.ActualHeight;
            ChartCanvas.Width = Math.Max(1, TextCanvas.Width - LeftOffset - RightOffset);
            ChartCanvas.Height = Math.Max(1, TextCanvas.Height - TopOffset - BottomOffset);
            Canvas.SetLeft(ChartCanvas, LeftOffset);
            Canvas.SetTop(ChartCanvas, TopOffset);

            ChartCanvas.Children.Add(new Rectangle() { Width = ChartCanvas.Width, Height = ChartCanvas.Height, Stroke = TextColor, StrokeThickness = 1 });

            for (double x = Xmin; x <= Xmax + XTick / 1000; x += XTick)
            {
                Point p = NormalizePoint(new Point(x, Ymin));
                ChartCanvas.Children.Add(Gridline(p.X, 0, p.X, ChartCanvas.Height));
                AddLabel(x, LeftOffset + p.X, TopOffset + ChartCanvas.Height + 2, true);
            }
            for (double y = Ymin; y <= Ymax + YTick / 1000; y += YTick)
            {
                Point p = NormalizePoint(new Point(Xmin, y));
                ChartCanvas.Children.Add(Gridline(0, p.Y, ChartCanvas.Width, p.Y));
                AddLabel(y, LeftOffset - 4, TopOffset + p.Y, false);
            }
        }

        /// <summary>
        /// X labels are centred under their tick, Y labels end left of theirs.
        /// </summary>
        private void AddLabel(double value, double x, double y, bool isXAxis)
        {
            TextBlock text = new TextBlock() { Text = value.ToString("G6"), Foreground = TextColor };
            text.Measure(new Size(double.PositiveInfinity, double.PositiveInfinity));
            Canvas.SetLeft(text, isXAxis ? x - text.DesiredSize.Width / 2 : x - text.DesiredSize.Width);
            Canvas.SetTop(text, isXAxis ? y : y - text.DesiredSize.Height / 2);
            TextCanvas.Children.Add(text);
        }

        /// <summary>
        /// Range from the smallest to the largest value widened to whole ticks, the tick being a
        /// 1, 2 or 5 times power of ten giving about ten divisions; a single value gets one tick
        /// either side.
        /// </summary>
        private static void FitRange(IEnumerable<double> values, out double min, out double max, out double tick)
        {
            List<double> list = values.Where(v => !double.IsNaN(v) && !double.IsInfinity(v)).ToList();
            if (list.Count == 0)
            {
                min = 0; max = 100; tick = 10;
                return;
            }
            double lo = list.Min();
            double hi = list.Max();
            double span = hi > lo ? hi - lo : Math.Max(Math.Abs(lo), 1);
            double magnitude = Math.Pow(10, Math.Floor(Math.Log10(span / 10)));
            double fraction = span / 10 / magnitude;
            tick = (fraction <= 1 ? 1 : fraction <= 2 ? 2 : fraction <= 5 ? 5 : 10) * magnitude;
            min = Math.Floor(lo / tick) * tick;
            max = Math.Ceiling(hi / tick) * tick;
            if (max <= min)
            {
                min -= tick;
                max += tick;
            }
        }
    }
}
