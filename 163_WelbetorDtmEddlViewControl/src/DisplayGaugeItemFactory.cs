/*
 * Chooses and builds the drawing element for one variable of a gauge source. The chart type and
 * the source's line_type together select a GaugeSourceItemType. Line types 0 to 3 mark limit lines
 * (0 low-low, 1 low, 2 high, 3 high-high), and any other value gives the plain circle or
 * vertical-bar item. CreateDisplayGaugeItem then maps that type to a concrete item class, and
 * Create sets the item's label from the variable and its colour from the source.
 */
using Welbetor.Dds.Hart;
using Welbetor.Dtm.EddlViewControl.ViewModels.Extentions;
using Fdt.Dtm.Infrastructure;

namespace Welbetor.Dtm.EddlViewControl
{
    /// <summary>
    /// Gaugeアイテム用ファクトリー
    /// </summary>
    public class DisplayGaugeItemFactory
    {
        #region Create utility functions
        public DisplayGaugeItem Create(VariableDDInfo variableInfo, SourceDDInfo sourceddInfo, ChartDDInfo chartddInfo)
        {
            DisplayGaugeItem item = null;

            // 図形の種類とソースの種類によりアイテムの種類を決定する
            var itemType = GaugeSourceItemType.Circle;
            if (chartddInfo.Chart.chart_type == ChartType.GAUGE)
            {
                // Example: a GAUGE chart whose source has line_type 2 becomes
                // CricleLimitLine_High, which builds a DisplayCircleLimitLineGaugeItem with
                // HighLimit. A line_type of 7 falls to the else branch and gives a plain Circle
                // item.
                if (IsLimitLine(sourceddInfo.Source.line_type))
                {
                    itemType = GetCircleGaugeSourceItemType(sourceddInfo.Source.line_type);
                }
                else
                {
                    itemType = GaugeSourceItemType.Circle;
                }
            }
            else if (chartddInfo.Chart.chart_type == ChartType.VERTICAL_BAR)
            {
                // Example: line_type 0 on a VERTICAL_BAR chart gives VerticalBarLimitLine_LowLow,
                // which builds a DisplayVerticalBarLimitLineGaugeItem with LowLowLimit.
                if (IsLimitLine(sourceddInfo.Source.line_type))
                {
                    itemType = GetBarGaugeSourceItemType(sourceddInfo.Source.line_type);
                }
                else
                {
                    itemType = GaugeSourceItemType.VerticalBar;
                }
            }

            item = CreateDisplayGaugeItem(itemType);
            if (item != null)
            {
                var legend = new DisplayGaugeLegendStrategy(chartddInfo);
                item.Label = legend.GetChartItemLegend(variableInfo);
                // The colour is read straight from the source. The source view model may assign
                // item colours again after creation.
                item.LineColor = sourceddInfo.Source.line_color.ConvertToDisplayColor();
            }
            return item;
        }

        /// <summary>
        /// Maps each item type to one concrete item class. Limit-line types share one class per
        /// shape and differ only in the limit kind passed in. Any other value returns null.
        /// </summary>
        private DisplayGaugeItem CreateDisplayGaugeItem(GaugeSourceItemType itemtype)
        {
            DisplayGaugeItem item = null;
            switch (itemtype)
            {
                case GaugeSourceItemType.Circle:
                    item = new DisplayCircleGaugeItem();
                    break;
                // 以下のItemはSource生成され、Sourceを通してChartへ登録される
                case GaugeSourceItemType.CricleLimitLine_High:
                    item = new DisplayCircleLimitLineGaugeItem(DisplayGaugeLimitTypes.HighLimit);
                    break;
                case GaugeSourceItemType.CricleLimitLine_Low:
                    item = new DisplayCircleLimitLineGaugeItem(DisplayGaugeLimitTypes.LowLimit);
                    break;
                case GaugeSourceItemType.CricleLimitLine_HighHigh:
                    item = new DisplayCircleLimitLineGaugeItem(DisplayGaugeLimitTypes.HighHighLimit);
                    break;
                case GaugeSourceItemType.CricleLimitLine_LowLow:
                    item = new DisplayCircleLimitLineGaugeItem(DisplayGaugeLimitTypes.LowLowLimit);
                    break;
                case GaugeSourceItemType.VerticalBar:
                    item = new DisplayVerticalBarGaugeItem();
                    break;
                case GaugeSourceItemType.VerticalBarLimitLine_High:
                    item = new DisplayVerticalBarLimitLineGaugeItem(DisplayGaugeLimitTypes.HighLimit);
                    break;
                case GaugeSourceItemType.VerticalBarLimitLine_Low:
                    item = new DisplayVerticalBarLimitLineGaugeItem(DisplayGaugeLimitTypes.LowLimit);
                    break;
                case GaugeSourceItemType.VerticalBarLimitLine_HighHigh:
                    item = new DisplayVerticalBarLimitLineGaugeItem(DisplayGaugeLimitTypes.HighHighLimit);
                    break;
                case GaugeSourceItemType.VerticalBarLimitLine_LowLow:
                    item = new DisplayVerticalBarLimitLineGaugeItem(DisplayGaugeLimitTypes.LowLowLimit);
                    break;
            }
            return item;
        }

        private bool IsLimitLine(uint lineType)
        {
            // The four values accepted here are exactly the ones the single-value tests below
            // check, so the two Get...SourceItemType methods always find a match when called from
            // Create.
            return (lineType == 3u || lineType == 2u ||
                    lineType == 1u || lineType == 0u);
        }

        private bool IsHighLimitLine(uint lineType)
        {
            return (lineType == 2u);
        }

        private bool IsLowLimitLine(uint lineType)
        {
            return (lineType == 1u);
        }

        private bool IsHighHighLimitLine(uint lineType)
        {
            return (lineType == 3u);
        }

        private bool IsLowLowLimitLine(uint lineType)
        {
            return (lineType == 0u);
        }

        /// <summary>
        /// Barの場合のSourceItemType取得
        /// </summary>
        /// <param name="lineType"></param>
        /// <returns></returns>
        private GaugeSourceItemType GetBarGaugeSourceItemType(uint lineType)
        {
            // Tests run in the order high, high-high, low, low-low. Values outside 0 to 3 fall
            // through to the plain VerticalBar type.
            if (IsHighLimitLine(lineType))
            {
                return GaugeSourceItemType.VerticalBarLimitLine_High;
            }
            if (IsHighHighLimitLine(lineType))
            {
                return GaugeSourceItemType.VerticalBarLimitLine_HighHigh;
            }
            if (IsLowLimitLine(lineType))
            {
                return GaugeSourceItemType.VerticalBarLimitLine_Low;
            }
            if (IsLowLowLimitLine(lineType))
            {
                return GaugeSourceItemType.VerticalBarLimitLine_LowLow;
            }

            return GaugeSourceItemType.VerticalBar;
        }

        /// <summary>
        /// Circleの場合のSourceItemType取得
        /// </summary>
        /// <param name="lineType"></param>
        /// <returns></returns>
        private GaugeSourceItemType GetCircleGaugeSourceItemType(uint lineType)
        {
            // Uses the same mapping as the bar version. An unmatched value gives the plain Circle
            // type.
            if (IsHighLimitLine(lineType))
            {
                return GaugeSourceItemType.CricleLimitLine_High;
            }
            if (IsHighHighLimitLine(lineType))
            {
                return GaugeSourceItemType.CricleLimitLine_HighHigh;
            }
            if (IsLowLimitLine(lineType))
            {
                return GaugeSourceItemType.CricleLimitLine_Low;
            }
            if (IsLowLowLimitLine(lineType))
            {
                return GaugeSourceItemType.CricleLimitLine_LowLow;
            }
            return GaugeSourceItemType.Circle;
        }
        #endregion
    }
}
