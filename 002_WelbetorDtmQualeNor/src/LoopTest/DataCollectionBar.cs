using System.Windows;
using System.Windows.Shapes;

namespace Welbetor.Dtm.QualeNor.LoopTest
{
    /// <summary>
    /// Series collection drawn as bars: each point of a DataSeriesBar is one bar.
    /// </summary>
    public class DataCollectionBar : DataCollection
    {
        public enum BarTypeEnum
        {
            Vertical = 0,
            Horizontal = 1
        }

        public BarTypeEnum BarType { get; set; } = BarTypeEnum.Vertical;

        /// <summary>
        /// Draws every point as a bar from the axis at 0 to the point's value. A horizontal bar
        /// is BarWidth of one Y tick thick, centred in the tick interval above the point's Y; a
        /// vertical bar likewise on X.
        /// </summary>
        public void AddBars(ChartStyle cs)
        {
            foreach (DataSeries dataSeries in DataList)
            {
                DataSeriesBar ds = dataSeries as DataSeriesBar;
                if (ds == null) continue;
                foreach (Point pt in ds.LineSeries.Points)
                {
                    Polygon plg = new Polygon();
                    plg.Fill = ds.FillColor;
                    plg.Stroke = ds.BorderColor;
                    plg.StrokeThickness = ds.BorderThickness;
                    if (BarType == BarTypeEnum.Horizontal)
                    {
                        double width = ds.BarWidth * cs.YTick;
                        double y0 = pt.Y + (cs.YTick - width) / 2;
                        plg.Points.Add(cs.NormalizePoint(new Point(0, y0)));
                        plg.Points.Add(cs.NormalizePoint(new Point(pt.X, y0)));
                        plg.Points.Add(cs.NormalizePoint(new Point(pt.X, y0 + width)));
                        plg.Points.Add(cs.NormalizePoint(new Point(0, y0 + width)));
                    }
                    else
                    {
                        double width = ds.BarWidth * cs.XTick;
                        double x0 = pt.X + (cs.XTick - width) / 2;
                        plg.Points.Add(cs.NormalizePoint(new Point(x0, 0)));
                        plg.Points.Add(cs.NormalizePoint(new Point(x0 + width, 0)));
                        plg.Points.Add(cs.NormalizePoint(new Point(x0 + width, pt.Y)));
                        plg.Points.Add(cs.NormalizePoint(new Point(x0, pt.Y)));
                    }
                    cs.ChartCanvas.Children.Add(plg);
                }
            }
        }
    }
}
