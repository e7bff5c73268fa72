using System.Windows;
using System.Windows.Controls;

namespace Welbetor.Dtm.QualeNor.LoopTest
{
    /// <summary>
    /// Axis ranges of the loop test bar chart and the canvases it is drawn on: ChartCanvas holds
    /// the plot area, TextCanvas around it holds the tick labels.
    /// </summary>
    public class ChartStyle
    {
        public Canvas ChartCanvas { get; set; }
        public Canvas TextCanvas { get; set; }

        public string Title { get; set; } = "Title";
        public string XLabel { get; set; } = "";
        public string YLabel { get; set; } = "";

        public double Xmin { get; set; } = 0;
        public double Xmax { get; set; } = 10;
        public double Ymin { get; set; } = 0;
        public double Ymax { get; set; } = 10;
        public double XTick { get; set; } = 2;
        public double YTick { get; set; } = 2;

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
    }
}
