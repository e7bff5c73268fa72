/*
 * Extends DataSeries with bar styling settings (fill and border brushes, border thickness, bar
 * width) that BarChart sets before adding the series to a DataCollectionBar; unset values keep
 * these defaults.
 */
using System.Windows.Media;











namespace Welbetor.Dtm.QualeNor.LoopTest
{
    public class DataSeriesBar : DataSeries
    {
        private Brush fillColor = Brushes.Black;
        public Brush FillColor
        {
            get { return fillColor; }
            set { fillColor = value; }
        }

        private Brush borderColor = Brushes.Black;
        public Brush BorderColor
        {
            get { return borderColor; }
            set { borderColor = value; }
        }

        private double borderThickness = 1.0;
        public double BorderThickness
        {
            get { return borderThickness; }
            set { borderThickness = value; }
        }

        /// <summary>
        /// Defaults to 0.8; BarChart overrides it with 0.3, and no range check is applied.
        /// </summary>
        private double barWidth = 0.8;
        public double BarWidth
        {
            get { return barWidth; }
            set { barWidth = value; }
        }
    } // end DataSeriesBar
}
