/*
 * Builds the display record for one chart source: label and help come straight from the source
 * through the legend strategy, and any non-zero emphasis value turns Emphasis on.
 */
using Welbetor.Dds.Hart;
using Welbetor.Dtm.EddlViewControl.ViewModels.Extentions;

namespace Welbetor.Dtm.EddlViewControl
{
    /// <summary>
    ///         図系統情報Factory
    /// </summary>
    public class DisplayTrendSourceFactory
    {
        public DisplayChartSource Create(SourceDDInfo sourceddInfo, ChartDDInfo chartddInfo)
        {
           
            DisplayChartSource displaySource = new DisplayChartSource();

            DisplayTrendLegendStrategy legendStrategy = new DisplayTrendLegendStrategy(chartddInfo);

            displaySource.Label = legendStrategy.GetChartSourceLegend(sourceddInfo);
            displaySource.Help = legendStrategy.GetChartSourceHelp(sourceddInfo);
            // Example: emphasis 2 gives true and 0 gives false.
            displaySource.Emphasis = sourceddInfo.Source.emphasis != 0;
            return displaySource;
        }
    }
}
