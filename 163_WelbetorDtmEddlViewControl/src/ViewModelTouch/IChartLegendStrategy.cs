namespace Welbetor.Dtm.EddlViewControl.ViewModelTouch
{
    /// <summary>
    /// The interface for chart legend.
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
        /// The method wchich get legend for the chart source.
        /// </summary>
        /// <param name="srcddinfo">srcddinfo</param>
        /// <returns>legend string</returns>
        string GetChartSourceLegend(SourceDDInfo srcddinfo);

        /// <summary>
        /// The method which get legend for the chart variable.
        /// </summary>
        /// <param name="varddinfo">varddinfo</param>
        /// <returns>legend string</returns>
        string GetChartItemLegend(VariableDDInfo varddinfo);

        /// <summary>
        /// The method which get help string for the chart
        /// </summary>
        /// <param name="ddinfo">ddinfo</param>
        /// <returns>help string</returns>
        string GetChartHelp(ChartDDInfo ddinfo);

        /// <summary>
        /// The method which get help string for the chart source
        /// </summary>
        /// <param name="srcddinfo">srcddinfo</param>
        /// <returns>help string</returns>
        string GetChartSourceHelp(SourceDDInfo srcddinfo);

        /// <summary>
        /// The method which get help string for the chart variable
        /// </summary>
        /// <param name="varddinfo">varddinfo</param>
        /// <returns>help string</returns>
        string GetChartItemHelp(VariableDDInfo varddinfo);
    }
}
