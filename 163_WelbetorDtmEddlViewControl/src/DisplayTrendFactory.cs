/*
 * Copies a device-description chart's label, help, chart type, cycle time, length and size into a
 * new DisplayChart for the trend control; it holds no state, so one instance can serve every
 * chart.
 */
#region Using Directives

using Welbetor.Dds.Hart;
using Welbetor.Dtm.EddlViewControl.ViewModels.Extentions;

#endregion

namespace Welbetor.Dtm.EddlViewControl
{
    /// <summary>
    ///     Eddl図Factory
    /// </summary>
    public class DisplayTrendFactory
    {
        /// <summary>
        /// Every field is read from chartddInfo.Chart, so a null chartddInfo or Chart throws
        /// NullReferenceException.
        /// </summary>
        public DisplayChart Create(ChartDDInfo chartddInfo)
        {
            DisplayChart displayChart = new DisplayChart();
            if (displayChart != null)
            {
                displayChart.Label = chartddInfo.Chart.label;
                displayChart.Help = chartddInfo.Chart.help;
                // Width and height below go through ConvertToEddlSize, while the other values are
                // copied as they are.
                displayChart.ChartType = GetChartType(chartddInfo.Chart.chart_type);
                displayChart.CycleTime = chartddInfo.Chart.cycle_time;
                displayChart.DisplayTimeLength = chartddInfo.Chart.length;
                displayChart.Width = ChartDisplayExtention.ConvertToEddlSize(chartddInfo.Chart.width);
                displayChart.Height = ChartDisplayExtention.ConvertToEddlSize(chartddInfo.Chart.height);
            }

            return displayChart;
        }

        /// <summary>
        /// Maps STRIP, SCOPE and SWEEP one to one; any other ChartType value falls back to STRIP,
        /// so the display never receives an unmapped type.
        /// </summary>
        private DisplayChartType GetChartType(ChartType chart_type)
        {
            if (chart_type == ChartType.STRIP)
            {
                return DisplayChartType.STRIP;
            }

            if (chart_type == ChartType.SCOPE)
            {
                return DisplayChartType.SCOPE;
            }

            if (chart_type == ChartType.SWEEP)
            {
                return DisplayChartType.SWEEP;
            }

            return DisplayChartType.STRIP;
        }
    }
}
