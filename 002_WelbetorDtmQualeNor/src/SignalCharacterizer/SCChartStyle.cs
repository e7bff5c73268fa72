namespace Welbetor.Dtm.QualeNor.SignalCharacterizer
{
    /// <summary>
    /// Axis ranges, title and axis labels of the signal characterizer line chart and the canvases
    /// it is drawn on, as for the loop test chart.
    /// </summary>
    public class SCChartStyle : LoopTest.ChartStyle
    {
    }
}
