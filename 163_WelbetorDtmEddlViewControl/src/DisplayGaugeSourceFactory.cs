/*
 * Builds the display source object for a gauge source, chosen by the parent chart's type, and
 * fills in its legend, help and the chart's converted size. Both VERTICAL_BAR and HORIZONTAL_BAR
 * charts get a vertical-bar source, and GAUGE gets a circle source.
 */
using Welbetor.Dds.Hart;
using Welbetor.Dtm.EddlViewControl.ViewModels.Extentions;
using Fdt.Dtm.Infrastructure;

namespace Welbetor.Dtm.EddlViewControl
{
    /// <summary>
    /// 表示ソース生成ファクトリー
    /// </summary>
    public class DisplayGaugeSourceFactory
    {
        #region Create utility functions
        public DisplayGaugeSource Create(SourceDDInfo sourceddInfo, ChartDDInfo chartddInfo)
        {
            DisplayGaugeSource source = null;
            // 親図形により選定される
            switch (chartddInfo.Chart.chart_type)
            {
                case ChartType.GAUGE:
                    source = CreateGaugeSource(GaugeSourceType.Circle);
                    break;
                case ChartType.VERTICAL_BAR:
                    source = CreateGaugeSource(GaugeSourceType.VerticalBar);
                    break;
                case ChartType.HORIZONTAL_BAR:
                    source = CreateGaugeSource(GaugeSourceType.VerticalBar);
                    break;
            }

            // Any other chart type leaves source null, and it is returned unchanged. Label and
            // Help may be null when the source has no text of its own and does not have exactly
            // one variable, as decided by the legend strategy.
            if (source != null)
            {
                var legend = new DisplayGaugeLegendStrategy(chartddInfo);
                source.Label = legend.GetChartSourceLegend(sourceddInfo);
                source.Help = legend.GetChartSourceHelp(sourceddInfo);
                source.Width = chartddInfo.Chart.width.ConvertToEddlSize();
                source.Height = chartddInfo.Chart.height.ConvertToEddlSize();
            }
            return source;
        }

        /// <summary>
        /// Maps the two source kinds to their classes. Any other value returns null.
        /// </summary>
        private DisplayGaugeSource CreateGaugeSource(GaugeSourceType srcType)
        {
            DisplayGaugeSource source = null;
            switch (srcType)
            {
                case GaugeSourceType.Circle:
                    source = new DisplayCircleGaugeSource();
                    break;
                case GaugeSourceType.VerticalBar:
                    source = new DisplayVerticalBarGaugeSource();
                    break;
            }
            return source;
        }
        #endregion
    }
}
