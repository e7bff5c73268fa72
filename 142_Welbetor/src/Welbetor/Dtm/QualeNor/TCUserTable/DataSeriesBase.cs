using System.Windows.Media;
using System.Windows.Shapes;

namespace Welbetor.Dtm.QualeNor.TCUserTable
{
    /// <summary>
    /// What the series of the TC, loop test and signal characterizer charts share: the line with
    /// its points in axis values (until the data collection turns them into canvas coordinates),
    /// its name and its line look.
    /// </summary>
    public class DataSeriesBase
    {
        public enum LinePatternEnum
        {
            Solid = 1,
            Dash = 2,
            Dot = 3,
            DashDot = 4,
            None = 5
        }

        public Polyline LineSeries { get; set; } = new Polyline();
        public Brush LineColor { get; set; } = Brushes.Black;
        public string SeriesName { get; set; } = "Default Name";
        public LinePatternEnum LinePattern { get; set; } = LinePatternEnum.Solid;
        public double LineThickness { get; set; } = 1;

        /// <summary>
        /// Gives LineSeries its colour, thickness and dash pattern; None draws no line.
        /// </summary>
        public void AddLinePattern()
        {
            LineSeries.Stroke = LineColor;
            LineSeries.StrokeThickness = LineThickness;
            switch (LinePattern)
            {
                case LinePatternEnum.Dash:
                    LineSeries.StrokeDashArray = new DoubleCollection(new double[] { 4, 3 });
                    break;
                case LinePatternEnum.Dot:
                    LineSeries.StrokeDashArray = new DoubleCollection(new double[] { 1, 2 });
                    break;
                case LinePatternEnum.DashDot:
                    LineSeries.StrokeDashArray = new DoubleCollection(new double[] { 4, 2, 1, 2 });
                    break;
                case LinePatternEnum.None:
                    LineSeries.Stroke = Brushes.Transparent;
                    break;
            }
        }
    }
}
