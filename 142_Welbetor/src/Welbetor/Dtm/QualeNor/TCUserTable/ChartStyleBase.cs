using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using System.Windows.Shapes;

namespace Welbetor.Dtm.QualeNor.TCUserTable
{
    /// <summary>
    /// What the chart styles of the TC, loop test and signal characterizer charts share: the axis
    /// ranges, the canvases the chart is drawn on (ChartCanvas holds the plot area, TextCanvas
    /// around it holds the tick labels) and the look of the gridlines.
    /// </summary>
    public class ChartStyleBase
    {
        public enum GridlinePatternEnum
        {
            Solid = 1,
            Dash = 2,
            Dot = 3,
            DashDot = 4
        }

        public Canvas ChartCanvas { get; set; }
        public Canvas TextCanvas { get; set; }

        public double Xmin { get; set; } = 0;
        public double Xmax { get; set; } = 10;
        public double Ymin { get; set; } = 0;
        public double Ymax { get; set; } = 10;
        public double XTick { get; set; } = 2;
        public double YTick { get; set; } = 2;

        public Brush GridlineColor { get; set; } = Brushes.LightGray;
        public GridlinePatternEnum GridlinePattern { get; set; } = GridlinePatternEnum.Solid;

        /// <summary>
        /// Turns a point in axis values into ChartCanvas coordinates: Xmin..Xmax runs left to
        /// right over the canvas width and Ymin..Ymax bottom to top over its height.
        /// </summary>
        public Point NormalizePoint(Point pt)
        {
            Point result = new Point();
            result.X = (pt.X - Xmin) * ChartCanvas.Width / (Xmax - Xmin);
            result.Y = ChartCanvas.Height - (pt.Y - Ymin) * ChartCanvas.Height / (Ymax - Ymin);
            return result;
        }

        /// <summary>
        /// A gridline from (x1, y1) to (x2, y2) in GridlineColor and GridlinePattern.
        /// </summary>
        protected Line Gridline(double x1, double y1, double x2, double y2)
        {
            Line line = new Line() { X1 = x1, Y1 = y1, X2 = x2, Y2 = y2, Stroke = GridlineColor, StrokeThickness = 1 };
            switch (GridlinePattern)
            {
                case GridlinePatternEnum.Dash:
                    line.StrokeDashArray = new DoubleCollection(new double[] { 4, 3 });
                    break;
                case GridlinePatternEnum.Dot:
                    line.StrokeDashArray = new DoubleCollection(new double[] { 1, 2 });
                    break;
                case GridlinePatternEnum.DashDot:
                    line.StrokeDashArray = new DoubleCollection(new double[] { 4, 2, 1, 2 });
                    break;
            }
            return line;
        }
    }
}
