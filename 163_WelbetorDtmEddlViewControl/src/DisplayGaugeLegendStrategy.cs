/*
 * Supplies the legend and help texts for a gauge chart, its sources and its items, taking each
 * text from the DD info passed to the method.
 */
using System.Linq;
using Welbetor.Dds.Hart;

namespace Welbetor.Dtm.EddlViewControl
{
    public class DisplayGaugeLegendStrategy : IChartLegendStrategy
    {
        public ChartDDInfo chartDDInfo;
        public DisplayGaugeLegendStrategy(ChartDDInfo ddinfo)
        {
            this.chartDDInfo = ddinfo;
        }

        /// <summary>
        /// チャートのlabelを返却する
        /// </summary>
        public string GetChartLegend(ChartDDInfo ddinfo)
        {
            return ddinfo.Label;
        }

        /// <summary>
        /// ソースの表示ラベルを取得する
        /// - ソースにlabelがある場合には上書きされる。
        ///   ただし、ソースにlabelが無い場合には Itemのlabelを使用するが
        ///   その場合、複数アイテムがあると情報不足になるため nullが返される
        ///   nullの場合は、なにも表示されない
        /// </summary>
        public string GetChartSourceLegend(SourceDDInfo srcddinfo)
        {
            // A label that is empty or only whitespace counts as missing. For example, a source
            // with label " " and one variable shows that variable's label, but the same source
            // with two variables, or with none, returns null.
            if (!string.IsNullOrWhiteSpace(srcddinfo.Label))
            {
                return srcddinfo.Label;
            }
            // item が1つの場合には、そのlabelを使用する
            if (srcddinfo.Variables != null && srcddinfo.Variables.Count == 1)
            {
                return srcddinfo.Variables.First().Label;
            }
            return null;
        }

        /// <summary>
        /// Items always use their own label, with no fallback.
        /// </summary>
        public string GetChartItemLegend(VariableDDInfo varddinfo)
        {
            return varddinfo.Label;
        }

        /// <summary>
        /// チャートのHelpを返却する
        /// </summary>
        public string GetChartHelp(ChartDDInfo ddinfo)
        {
            return ddinfo.Help;
        }

        /// <summary>
        /// ソースの表示ヘルプを取得する
        /// - ソースにhelpがある場合には上書きされる。
        ///   ただし、ソースにhelpが無い場合には Itemのhelpを使用するが
        ///   その場合、複数アイテムがあると情報不足になるため nullが返される
        ///   nullの場合は、なにも表示されない
        /// </summary>
        public string GetChartSourceHelp(SourceDDInfo srcddinfo)
        {
            // Follows the same rule as the source label: the source's own non-blank help comes
            // first, then the help of a sole variable, otherwise null.
            if (!string.IsNullOrWhiteSpace(srcddinfo.Help))
            {
                return srcddinfo.Help;
            }
            // item が1つの場合には、そのhelpを使用する
            if (srcddinfo.Variables != null && srcddinfo.Variables.Count == 1)
            {
                return srcddinfo.Variables.First().Help;
            }
            return null;
        }

        public string GetChartItemHelp(VariableDDInfo varddinfo)
        {
            return varddinfo.Help;
        }
    }
}
