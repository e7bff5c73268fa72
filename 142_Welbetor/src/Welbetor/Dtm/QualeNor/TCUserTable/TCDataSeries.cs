using System.Collections.Generic;
using System.Windows;
using System.Windows.Media;

namespace Welbetor.Dtm.QualeNor.TCUserTable
{
    /// <summary>
    /// One line of the TC chart: its points in axis values (until TCDataCollection.AddLines turns
    /// them into canvas coordinates), its name and its look.
    /// </summary>
    public class TCDataSeries : DataSeriesBase
    {
        public TCDataSeries(Brush lineColor, TCSymbols.SymbolTypeEnum symbolType, Brush symbolBorderColor,
            string seriesName, LinePatternEnum linePattern, double lineThickness)
        {
            Symbols = new TCSymbols() { SymbolType = symbolType, BorderColor = symbolBorderColor };
            LineColor = lineColor;
            SeriesName = seriesName;
            LinePattern = linePattern;
            LineThickness = lineThickness;
        }

        public TCSymbols Symbols { get; set; }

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
    }
}
