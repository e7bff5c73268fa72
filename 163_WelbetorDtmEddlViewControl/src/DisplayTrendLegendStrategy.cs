#region using
using System.Linq;
using Welbetor.Dds.Hart;

#endregion
namespace Welbetor.Dtm.EddlViewControl
{
    /// <summary>
    /// Trend graph legend strategy
    /// </summary>
    public class DisplayTrendLegendStrategy : IChartLegendStrategy
    {
        /// <summary>
        /// The chart Data dictionary information
        /// </summary>
        public ChartDDInfo chartDDInfo;

        /// <summary>
        /// Initializes a new instance of the <see cref="DisplayTrendLegendStrategy"/> class.
        /// </summary>
        /// <param name="ddinfo">Chart DD info</param>
        public DisplayTrendLegendStrategy(ChartDDInfo ddinfo)
        {
            chartDDInfo = ddinfo;
        }
        /// <summary>
        /// Gets Chart View Model Component Legend
        /// </summary>
        /// <param name="ddinfo">Chart DD info</param>
        /// <returns>Chart Label</returns>
        public string GetChartLegend(ChartDDInfo ddinfo)
        {
            return ddinfo.Label;
        }
        /// <summary>
        /// Gets Chart Source Component Legend
        /// </summary>
        /// <param name="srcddinfo">SourceDDInfo</param>
        /// <returns>Source Chart Label</returns>
        public string GetChartSourceLegend(SourceDDInfo srcddinfo)
        {
            return srcddinfo.Label;
        }

        /// <summary>
        /// Gets Chart Item Component Legend
        /// </summary>
        /// <param name="varddinfo">VariableDDInfo</param>
        /// <returns>Item Chart Label</returns>
        public string GetChartItemLegend(VariableDDInfo varddinfo)
        {
            // The first source that contains the variable is used; this relies on Contains and so
            // on the equality of VariableDDInfo.
            var srcDDInfo = chartDDInfo.Sources
                .FirstOrDefault(s => { return s.Variables != null && s.Variables.Contains(varddinfo); });

            // A source with exactly one variable and a non-blank label lends that label to the
            // item, so the legend does not show the bare variable name.
            if (srcDDInfo != null && srcDDInfo.Variables.Count == 1 && !string.IsNullOrWhiteSpace(srcDDInfo.Label))
            {
                return srcDDInfo.Label;
            }

            return varddinfo.Label;
        }

        /// <summary>
        /// Gets Chart View Model Component Help
        /// </summary>
        /// <param name="ddinfo">Chart DD info</param>
        /// <returns>Chart Help</returns>
        public string GetChartHelp(ChartDDInfo ddinfo)
        {
            return ddinfo.Help;
        }

        /// <summary>
        /// Gets Chart Source Component Help
        /// </summary>
        /// <param name="srcddinfo">SourceDDInfo</param>
        /// <returns>Source Chart Help</returns>
        public string GetChartSourceHelp(SourceDDInfo srcddinfo)
        {
            return srcddinfo.Help;
        }

        /// <summary>
        /// Gets Chart Item Component Help
        /// </summary>
        /// <param name="varddinfo">VariableDDInfo</param>
        /// <returns>Item Chart Help</returns>
        public string GetChartItemHelp(VariableDDInfo varddinfo)
        {
            var srcDDInfo = chartDDInfo.Sources
                .FirstOrDefault(s => { return s.Variables != null && s.Variables.Contains(varddinfo); });

            // This follows the same rule as the legend: a single-variable source with non-blank
            // help supplies its help text.
            if (srcDDInfo != null && srcDDInfo.Variables.Count == 1 && !string.IsNullOrWhiteSpace(srcDDInfo.Help))
            {
                return srcDDInfo.Help;
            }        
           
            return varddinfo.Help;
        }
    }
}
