using System.Collections.Generic;
using System.Windows;
using System.Windows.Media;
using System.Windows.Shapes;

namespace Welbetor.Dtm.QualeNor.TCUserTable
{
    /// <summary>
    /// One line of the TC chart: its points in axis values (until TCDataCollection.AddLines turns
    /// them into canvas coordinates), its name and its look.
    /// </summary>
    public class TCDataSeries
    {
        public enum LinePatternEnum
        {
            Solid = 1,
            Dash = 2,
            Dot = 3,
            DashDot = 4,
            None = 5
        }

        public TCDataSeries(Brush lineColor, TCSymbols.SymbolTypeEnum symbolType, Brush symbolBorderColor,
            string seriesName, LinePatternEnum linePattern, double lineThickness)
        {
            LineSeries = new Polyline();
            Symbols = new TCSymbols() { SymbolType = symbolType, BorderColor = symbolBorderColor };
            LineColor = lineColor;
            SeriesName = seriesName;
            LinePattern = linePattern;
            LineThickness = lineThickness;
        }

        public Polyline LineSeries { get; set; }
        public TCSymbols Symbols { get; set; }
        public Brush LineColor { get; set; }
        public string SeriesName { get; set; } = "Default Name";
        public LinePatternEnum LinePattern { get; set; }
        public double LineThickness { get; set; }

        /// <summary>
        /// Adds the first count points, pairing list_x[i] with list_y[i].
        /// </summary>
        public void AddPoint(List<double> list_x, List<double> list_y, int count)
        {
            for (int i = 0; i < count; i++)
            {
                LineSeries.Points.Add(new Point(list_x[i], list_y[i]));
            }
        }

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
