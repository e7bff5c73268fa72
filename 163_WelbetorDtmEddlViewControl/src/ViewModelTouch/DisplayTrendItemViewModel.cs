/*
 * Builds the trend display objects (strip, scope or sweep) from the device-description tree and
 * feeds live values into them. DisplayTrendItemViewModel pairs one chart variable with its EDDL
 * variable view model and with a DisplayChartItem made by DisplayTrendItemFactory.
 * DisplayTrendFactory builds the chart object straight from the chart item. The source and item
 * factories take their label and help from DisplayTrendLegendStrategy, which lets a source with a
 * single variable lend its own label and help to that variable. Upload writes into the DisplayItem
 * that Create produced.
 */
namespace Welbetor.Dtm.EddlViewControl.ViewModelTouch
{
    using System;
    using System.Linq;
    using Fdt.Dtm.Infrastructure.UserInterface;
    using Welbetor.Dds.Hart;
    using System.Windows.Controls;
    using Welbetor.Dtm.EddlViewControl.Common;
    using Welbetor.Dtm.EddlViewControl.ViewModels;
    using Welbetor.Dtm.EddlViewControl.ViewModels.Extentions;
    using Welbetor.Dtm.EddlViewControl.Views;
    using Fdt.Dtm.Infrastructure.DtmMessages;
    using System.Windows;

    public class DisplayTrendItemViewModel : DisplayChartItemViewModelBase
    {
        public PriorityDisplayColors PriorityColors
        {
            get { return priorityColors; }
            set { priorityColors = value; }
        }

        public DATALineTypes DataLineTypes
        {
            get { return dataLineTypes; }
            set { dataLineTypes = value; }
        }

        /// <summary>
        /// Gets the DisplayItem instance
        /// </summary>
        public DisplayChartItem DisplayItem { get; private set; }

        /// <summary>
        /// Updates the values
        /// </summary>
        /// <param name="time">The update time</param>
        /// <returns>always false</returns>
        public override bool Upload(DateTime time)
        {
            double value;
            // The variable's freshly uploaded DisplayValue must parse as a double. For example
            // "12.5" becomes a point of 12.5 stamped with the capture time, while non-numeric text
            // leaves the previous ItemValue in place.
            if (this.EddlVariable != null && this.EddlVariable.Upload(true) && double.TryParse(this.EddlVariable.DisplayValue, out value))
            {
                this.DisplayItem.ItemValue = new EDDLChartDataValue(value, time);
            }

            return false;
        }

        private PriorityDisplayColors priorityColors;
        private DATALineTypes dataLineTypes;

        /// <summary>
        /// Gets or sets the DisplayTrendItemFactory instance to display the charts.
        /// </summary>
        public DisplayTrendItemFactory ItemFactory
        {
            get { return this.itemFactory; }
            set { this.itemFactory = value; }
        }

        /// <summary>
        /// Creates the relative charts
        /// </summary>
        /// <param name="variableInfo">The variable information</param>
        /// <param name="sourceddInfo">The chart source information</param>
        /// <param name="chartddInfo">The chart information</param>
        /// <returns></returns>
        public override bool Create(VariableDDInfo variableInfo, SourceDDInfo sourceddInfo, ChartDDInfo chartddInfo)
        {
            // VariableInfo is stored before anything can fail, so it is kept even when Create
            // returns false.
            this.VariableInfo = variableInfo;

            try
            {
                // Any exception from building the variable or the display item is swallowed by the
                // catch below and reported only as a false result.
                this.EddlVariable = CreateEddlVariable(variableInfo.Variable);

                if (this.EddlVariable != null)
                {
                    this.DisplayItem = this.ItemFactory.Create(variableInfo, sourceddInfo, chartddInfo);
                    if (this.DisplayItem != null)
                    {
                        // The value format copies the EDDL variable's display format and value
                        // type, so the chart item formats values the same way the variable does.
                        this.DisplayItem.ValueFormat = new VariableValueFormat()
                        {
                            ValueFormat = this.EddlVariable.Display,
                            ValueType = this.EddlVariable.Type_size.type
                        };
                    }

                    return this.DisplayItem != null;
                }
            }
            catch
            {
            }

            return false;
        }

        /// <summary>
        /// Created with the instance so Create works without ItemFactory being assigned; setting
        /// ItemFactory replaces it for later Create calls.
        /// </summary>
        DisplayTrendItemFactory itemFactory = new DisplayTrendItemFactory();
    }

    public class DisplayTrendFactory
    {
        public DisplayChart Create(ChartDDInfo chartddInfo)
        {
            DisplayChart ch = new DisplayChart();
            if (ch != null)
            {
                // Label and help are taken from the chart item itself rather than from
                // ChartDDInfo.Label, so a member desc does not rename the chart here.
                ch.Label = chartddInfo.Chart.label;
                ch.Help = chartddInfo.Chart.help;
                ch.ChartType = GetChartType(chartddInfo.Chart.chart_type);
                ch.CycleTime = chartddInfo.Chart.cycle_time;
                ch.DisplayTimeLength = chartddInfo.Chart.length;
                // Width and height are passed through ConvertToEddlSize rather than copied as they
                // are.
                ch.Width = ChartDisplayExtention.ConvertToEddlSize(chartddInfo.Chart.width);
                ch.Height = ChartDisplayExtention.ConvertToEddlSize(chartddInfo.Chart.height);
            }

            return ch;
        }

        /// <summary>
        /// Maps STRIP, SCOPE and SWEEP one to one; any other chart type is shown as a strip chart.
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

    public class DisplayTrendSourceFactory
    {
        public DisplayChartSource Create(SourceDDInfo sourceddInfo, ChartDDInfo chartddInfo)
        {
            DisplayChartSource sc = new DisplayChartSource();

            DisplayTrendLegendStrategy strategy = new DisplayTrendLegendStrategy(chartddInfo);
            sc.Label = strategy.GetChartSourceLegend(sourceddInfo);
            sc.Help = strategy.GetChartSourceHelp(sourceddInfo);
            // Any non-zero emphasis value turns emphasis on.
            sc.Emphasis = (sourceddInfo.Source.emphasis != 0);

            return sc;
        }
    }

    public class DisplayTrendItemFactory
    {
        public DisplayChartItem Create(VariableDDInfo variableInfo, SourceDDInfo sourceddInfo, ChartDDInfo chartddInfo)
        {
            DisplayChartItem dcd = new DisplayChartItem();
            DisplayTrendLegendStrategy strategy = new DisplayTrendLegendStrategy(chartddInfo);
            dcd.Label = strategy.GetChartItemLegend(variableInfo);
            return dcd;
        }
    }

    public class DisplayTrendLegendStrategy : IChartLegendStrategy
    {
        /// <summary>
        /// This is the tree that the item legend and item help methods search; the chart and source
        /// methods use only their argument.
        /// </summary>
        public ChartDDInfo chartDDInfo;

        public DisplayTrendLegendStrategy(ChartDDInfo ddinfo)
        {
            chartDDInfo = ddinfo;
        }

        public string GetChartLegend(ChartDDInfo ddinfo)
        {
            return ddinfo.Label;
        }

        // Use source label if there are only one variable
        public string GetChartSourceLegend(SourceDDInfo srcddinfo)
        {
            return srcddinfo.Label;
        }
        public string GetChartItemLegend(VariableDDInfo varddinfo)
        {
            // Finds the first source whose Variables list holds this exact VariableDDInfo
            // instance; the class does not override Equals, so this is reference equality. Sources
            // with a null Variables list are skipped. If the found source has exactly one variable
            // and a non-blank label, the source label wins. So a source labelled Flow with one
            // variable PV shows Flow, while a source with two variables shows each variable's own
            // label.
            var ds = chartDDInfo.Sources.FirstOrDefault<SourceDDInfo>(s => ((s.Variables != null) && s.Variables.Contains(varddinfo)));
            if ((ds != null) && (ds.Variables.Count == 1) && !string.IsNullOrWhiteSpace(ds.Label))
                return ds.Label;

            return varddinfo.Label;
        }

        public string GetChartHelp(ChartDDInfo ddinfo)
        {
            return ddinfo.Help;
        }

        // Use source help if there are only one variable
        public string GetChartSourceHelp(SourceDDInfo srcddinfo)
        {
            return srcddinfo.Help;
        }
        public string GetChartItemHelp(VariableDDInfo varddinfo)
        {
            // Same lookup as GetChartItemLegend using Help instead of Label, so a single-variable
            // source's help text replaces the variable's.
            var ds = chartDDInfo.Sources.FirstOrDefault<SourceDDInfo>(s => ((s.Variables != null) && s.Variables.Contains(varddinfo)));
            if ((ds != null) && (ds.Variables.Count == 1) && !string.IsNullOrWhiteSpace(ds.Help))
                return ds.Help;

            return varddinfo.Help;
        }
    }
}
