/*
 * Builds the display entry for one chart variable. Its label comes from
 * DisplayTrendLegendStrategy: the source's label if this variable is the only one in its source
 * and that label is not blank, otherwise the variable's own label.
 */
using Welbetor.Dds.Hart;
using Welbetor.Dtm.EddlViewControl.ViewModels.Extentions;

namespace Welbetor.Dtm.EddlViewControl
{
    /// <summary>
    ///         Eddl図OnView変数OnViewModelFactory
    /// </summary>
    public class DisplayTrendItemFactory
    {
        public DisplayChartItem Create(VariableDDInfo variableInfo, SourceDDInfo sourceddInfo, ChartDDInfo chartddInfo)
        {
            DisplayChartItem displayItem = new DisplayChartItem();
            DisplayTrendLegendStrategy legendStrategy = new DisplayTrendLegendStrategy(chartddInfo);
            displayItem.Label = legendStrategy.GetChartItemLegend(variableInfo);


            return displayItem;
        }
    }
}
