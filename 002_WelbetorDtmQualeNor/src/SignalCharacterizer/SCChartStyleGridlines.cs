/*
 * Lays out and draws the signal characterizer chart on TextCanvas. Every label is a TextBlock
 * measured before it is placed, so the margins can be sized from the text: the widest Y tick
 * label, half the last X label, the title and the axis labels. ChartCanvas is then placed and
 * sized inside those margins. The frame, the gridlines and the labels are positioned from
 * NormalizePoint results, which are relative to ChartCanvas and shifted by the margins when they
 * go onto TextCanvas.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using System.Windows.Shapes;

namespace Welbetor.Dtm.QualeNor.SignalCharacterizer
{
    /// <summary>
    /// Signal characterizer chart style that lays the plot area into TextCanvas and draws its
    /// frame, gridlines at every tick, the tick labels and the title and axis labels.
    /// </summary>
    public class SCChartStyleGridlines : SCChartStyle
    {
        /// <summary>
        /// Fits ChartCanvas into TextCanvas, leaving room left for the Y labels (and the Y axis
        /// label), right for half the last X label and below for the X labels (and the X axis
        /// label), then draws frame, gridlines, labels, title and axis labels.
        /// </summary>
        public void AddChartStyle()
        {
            // The last X label is centred on the right edge, so half its width is the right
            // margin; its height is also used as the height of every label.
            TextBlock tb = Label(Xmax.ToString());
            double rightOffset = tb.DesiredSize.Width / 2 + 2;
            double labelHeight = tb.DesiredSize.Height;
            double leftOffset = 0;
            // The left margin is the widest Y tick label, e.g. ticks 0 to 100 in steps of 25 give
            // the labels 0, 25, 50, 75 and 100, and "100" sets it.
            for (double dy = Ymin; dy <= Ymax; dy += YTick)
            {
                tb = Label(dy.ToString());
                if (leftOffset < tb.DesiredSize.Width) leftOffset = tb.DesiredSize.Width;
            }
            double yLabelWidth = string.IsNullOrEmpty(YLabel) ? 0 : labelHeight + 2;
            // With no title, half a label height is still kept at the top, so the top Y tick
            // label, centred on the top edge, is not cut off.
            double titleHeight = string.IsNullOrEmpty(Title) ? labelHeight / 2 : labelHeight + 2;
            double xLabelHeight = string.IsNullOrEmpty(XLabel) ? 0 : labelHeight + 2;
            leftOffset += 5 + yLabelWidth;
            double bottomOffset = labelHeight + 5 + xLabelHeight;

            Canvas.SetLeft(ChartCanvas, leftOffset);
            Canvas.SetTop(ChartCanvas, titleHeight);
            // Max(1, ...) keeps the plot at least one unit in size when TextCanvas is smaller than
            // the margins, e.g. a width of 40 with margins of 45 gives 1 rather than -5.
            ChartCanvas.Width = System.Math.Max(1, TextCanvas.Width - leftOffset - rightOffset);
            ChartCanvas.Height = System.Math.Max(1, TextCanvas.Height - bottomOffset - titleHeight);

            Rectangle chartRect = new Rectangle();
            chartRect.Stroke = Brushes.Black;
            chartRect.Width = ChartCanvas.Width;
            chartRect.Height = ChartCanvas.Height;
            ChartCanvas.Children.Add(chartRect);

            for (double dx = Xmin; dx <= Xmax; dx += XTick)
            {
                Point p = NormalizePoint(new Point(dx, Ymin));
                // Gridlines are drawn only at inner ticks, because the frame rectangle already
                // marks Xmin and Xmax.
                if (dx > Xmin && dx < Xmax) ChartCanvas.Children.Add(Gridline(p.X, 0, p.X, ChartCanvas.Height));
                tb = Label(dx.ToString());
                // The label goes on TextCanvas, so the X from NormalizePoint is shifted by
                // leftOffset and the label is centred on its tick.
                Canvas.SetLeft(tb, leftOffset + p.X - tb.DesiredSize.Width / 2);
                Canvas.SetTop(tb, titleHeight + ChartCanvas.Height + 3);
                TextCanvas.Children.Add(tb);
            }
            for (double dy = Ymin; dy <= Ymax; dy += YTick)
            {
                Point p = NormalizePoint(new Point(Xmin, dy));
                if (dy > Ymin && dy < Ymax) ChartCanvas.Children.Add(Gridline(0, p.Y, ChartCanvas.Width, p.Y));
                tb = Label(dy.ToString());
                // Y labels are right-aligned 3 units left of the plot and centred vertically on
                // their tick.
                Canvas.SetLeft(tb, leftOffset - tb.DesiredSize.Width - 3);
                Canvas.SetTop(tb, titleHeight + p.Y - tb.DesiredSize.Height / 2);
                TextCanvas.Children.Add(tb);
            }

            if (!string.IsNullOrEmpty(Title))
            {
                tb = Label(Title);
                Canvas.SetLeft(tb, leftOffset + (ChartCanvas.Width - tb.DesiredSize.Width) / 2);
                Canvas.SetTop(tb, 0);
                TextCanvas.Children.Add(tb);
            }
            if (!string.IsNullOrEmpty(XLabel))
            {
                tb = Label(XLabel);
                Canvas.SetLeft(tb, leftOffset + (ChartCanvas.Width - tb.DesiredSize.Width) / 2);
                Canvas.SetTop(tb, titleHeight + ChartCanvas.Height + labelHeight + 5);
                TextCanvas.Children.Add(tb);
            }
            if (!string.IsNullOrEmpty(YLabel))
            {
                tb = Label(YLabel);
                // Turned -90° about its top-left corner, the text runs upward from its anchor, so
                // a top of centre + width/2 centres it on the plot, and it takes one label height
                // of width.
                tb.RenderTransform = new RotateTransform(-90);
                Canvas.SetLeft(tb, 0);
                Canvas.SetTop(tb, titleHeight + (ChartCanvas.Height + tb.DesiredSize.Width) / 2);
                TextCanvas.Children.Add(tb);
            }
        }

        private static TextBlock Label(string text)
        {
            TextBlock tb = new TextBlock();
            tb.Text = text;
            // Measuring with unbounded space fills DesiredSize without the block being in a visual
            // tree, and the margin sums above rely on it.
            tb.Measure(new Size(double.PositiveInfinity, double.PositiveInfinity));
            return tb;
        }
    }
}
