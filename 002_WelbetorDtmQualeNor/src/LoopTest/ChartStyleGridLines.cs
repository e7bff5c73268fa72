using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using System.Windows.Shapes;

namespace Welbetor.Dtm.QualeNor.LoopTest
{
    /// <summary>
    /// Loop test chart style that lays the plot area into TextCanvas and draws its frame,
    /// gridlines at every tick, tick labels and the title and axis labels.
    /// </summary>
    public class ChartStyleGridLines : ChartStyle
    {
        /// <summary>
        /// Fits ChartCanvas into TextCanvas, leaving room left for the Y labels, right for half
        /// the last X label and below for the X labels, then draws frame, gridlines and labels.
        /// </summary>
        public void AddChartStyle(TextBlock tbTitle, TextBlock tbXLabel, TextBlock tbYLabel)
        {
            TextBlock tb = Label(Xmax);
            double rightOffset = tb.DesiredSize.Width / 2 + 2;
            double labelHeight = tb.DesiredSize.Height;
            double leftOffset = 0;
            for (double dy = Ymin; dy <= Ymax; dy += YTick)
            {
                tb = Label(dy);
                if (leftOffset < tb.DesiredSize.Width) leftOffset = tb.DesiredSize.Width;
            }
            leftOffset += 5;
            double bottomOffset = labelHeight + 5;

            Canvas.SetLeft(ChartCanvas, leftOffset);
            Canvas.SetBottom(ChartCanvas, bottomOffset);
            ChartCanvas.Width = System.Math.Max(1, TextCanvas.Width - leftOffset - rightOffset);
            ChartCanvas.Height = System.Math.Max(1, TextCanvas.Height - bottomOffset - labelHeight / 2);

            Rectangle chartRect = new Rectangle();
            chartRect.Stroke = Brushes.Black;
            chartRect.Width = ChartCanvas.Width;
            chartRect.Height = ChartCanvas.Height;
            ChartCanvas.Children.Add(chartRect);

            // Vertical gridlines and X tick labels
            for (double dx = Xmin + XTick; dx < Xmax; dx += XTick)
            {
                Point p = NormalizePoint(new Point(dx, Ymin));
                ChartCanvas.Children.Add(Gridline(p.X, 0, p.X, ChartCanvas.Height));
            }
            for (double dx = Xmin; dx <= Xmax; dx += XTick)
            {
                Point p = NormalizePoint(new Point(dx, Ymin));
                tb = Label(dx);
                Canvas.SetLeft(tb, leftOffset + p.X - tb.DesiredSize.Width / 2);
                Canvas.SetTop(tb, TextCanvas.Height - bottomOffset + 3);
                TextCanvas.Children.Add(tb);
            }

            // Horizontal gridlines and Y tick labels
            for (double dy = Ymin + YTick; dy < Ymax; dy += YTick)
            {
                Point p = NormalizePoint(new Point(Xmin, dy));
                ChartCanvas.Children.Add(Gridline(0, p.Y, ChartCanvas.Width, p.Y));
            }
            for (double dy = Ymin; dy <= Ymax; dy += YTick)
            {
                Point p = NormalizePoint(new Point(Xmin, dy));
                tb = Label(dy);
                Canvas.SetLeft(tb, leftOffset - tb.DesiredSize.Width - 3);
                Canvas.SetTop(tb, TextCanvas.Height - bottomOffset - ChartCanvas.Height + p.Y - tb.DesiredSize.Height / 2);
                TextCanvas.Children.Add(tb);
            }

            tbTitle.Text = Title;
            tbXLabel.Text = XLabel;
            tbYLabel.Text = YLabel;
        }

        private static TextBlock Label(double value)
        {
            TextBlock tb = new TextBlock();
            tb.Text = value.ToString();
            tb.Measure(new Size(double.PositiveInfinity, double.PositiveInfinity));
            return tb;
        }
    }
}
