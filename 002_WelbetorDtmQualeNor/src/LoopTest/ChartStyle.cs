namespace Welbetor.Dtm.QualeNor.LoopTest
{
    /// <summary>
    /// Axis ranges of the loop test bar chart, its title and axis labels and the canvases it is
    /// drawn on: ChartCanvas holds the plot area, TextCanvas around it holds the tick labels.
    /// </summary>
    public class ChartStyle : TCUserTable.ChartStyleBase
    {
        public string Title { get; set; } = "Title";
        public string XLabel { get; set; } = "";
        public string YLabel { get; set; } = "";
    }
}
