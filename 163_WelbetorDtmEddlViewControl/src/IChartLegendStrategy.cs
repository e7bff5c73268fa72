using Welbetor.Dtm.EddlViewControl.ViewModels.Extentions;

namespace Welbetor.Dtm.EddlViewControl
{
    /// <summary>
    /// Supplies the legend and help text for a chart, for each of its sources and for each
    /// variable. An interface with the same members in the ViewModelTouch namespace is a separate
    /// type.
    /// </summary>
    public interface IChartLegendStrategy
    {
        /// <summary>
        /// get the legend for the chart
        /// </summary>
        /// <param name="ddinfo">ChartDDInfo</param>
        /// <returns>legend string</returns>
        string GetChartLegend(ChartDDInfo ddinfo);

        /// <summary>
        /// get the legend for the chart source
        /// </summary>
        /// <param name="srcddinfo">srcddinfo</param>
        /// <returns>legend string</returns>
        string GetChartSourceLegend(SourceDDInfo srcddinfo);

        /// <summary>
        /// get the legend for the chart variable
        /// </summary>
        /// <param name="varddinfo">varddinfo</param>
        /// <returns>legend string</returns>
        string GetChartItemLegend(VariableDDInfo varddinfo);

        /// <summary>
        /// get help string for the chart
        /// </summary>
        /// <param name="ddinfo">ddinfo</param>
        /// <returns>help string</returns>
        string GetChartHelp(ChartDDInfo ddinfo);

        /// <summary>
        /// get help string for the chart source
        /// </summary>
        /// <param name="srcddinfo">srcddinfo</param>
        /// <returns>help string</returns>
        string GetChartSourceHelp(SourceDDInfo srcddinfo);

        /// <summary>
        /// get help string for the chart varaible
        /// </summary>
        /// <param name="varddinfo">varddinfo</param>
        /// <returns>help string</returns>
        string GetChartItemHelp(VariableDDInfo varddinfo);
    }
}
