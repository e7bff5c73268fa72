/*
 * Builds the drawing object for a gauge chart. The chart type selects a circle, vertical bar or
 * horizontal gauge, and the chart's legend text, help, cycle time and converted width and height
 * are then copied onto it.
 */
using Welbetor.Dds.Hart;
using Welbetor.Dtm.EddlViewControl.Common;
using Welbetor.Dtm.EddlViewControl.ViewModels.Extentions;
using Fdt.Dtm.Infrastructure;

namespace Welbetor.Dtm.EddlViewControl
{
    /// <summary>
    /// Gauge用ファクトリー
    /// </summary>
    public class DisplayGaugeFactory
    {
        #region Create utility functions
        public DisplayGauge Create(ChartDDInfo chartddInfo)
        {
            DisplayGauge display = null;

            switch (chartddInfo.Chart.chart_type)
            {
                case ChartType.GAUGE:
                    display = new DisplayCircleGauge();
                    break;
                case ChartType.VERTICAL_BAR:
                    display = new DisplayVerticalBarGauge();
                    break;
                case ChartType.HORIZONTAL_BAR:
                    display = new DisplayHorizontalGauge();
                    break;
            }

            // Chart types other than these three leave display null, and it is returned with no
            // properties set, so callers must check for null.
            if (display != null)
            {
                var legend = new DisplayGaugeLegendStrategy(chartddInfo);
                display.Label = legend.GetChartLegend(chartddInfo);
                display.Help = legend.GetChartHelp(chartddInfo);
                display.CycleTime = chartddInfo.Chart.cycle_time;
                display.Width = chartddInfo.Chart.width.ConvertToEddlSize();
                display.Height = chartddInfo.Chart.height.ConvertToEddlSize();
            }
            return display;
        }
        #endregion
    }
}
