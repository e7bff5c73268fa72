namespace Welbetor.Dtm.QualeNor.TCUserTable
{
    /// <summary>
    /// Axis ranges of the TC chart, 0..100 in steps of 10 on both axes until Init fits them, and
    /// the canvases it is drawn on.
    /// </summary>
    public class TCChartStyle : ChartStyleBase
    {
        public TCChartStyle()
        {
            Xmax = 100;
            Ymax = 100;
            XTick = 10;
            YTick = 10;
        }
    }
}
