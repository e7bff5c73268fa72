/*
 * Builds the view models and display objects for an EDD-L gauge chart from its chart, source and
 * variable descriptions. DisplayGaugeSourceViewModel.Create asks DisplayGaugeSourceFactory for a
 * circle or bar source that matches the chart type. It then builds one DisplayGaugeItemViewModel
 * per source variable and attaches each item that succeeds to the source. Each item uses
 * DisplayGaugeItemFactory to pick a plain or limit-line display item from the source's line type.
 * Once the items exist, line colors and the axis range are applied to the source.
 * DisplayGaugeFactory creates the chart-level gauge, and DisplayGaugeLegendStrategy supplies
 * labels and help text to all three factories.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Welbetor.Dds.Hart;
using Fdt.Dtm.Infrastructure;
using Welbetor.Dtm.EddlViewControl.Common;
using Welbetor.Dtm.EddlViewControl.ViewModels.Extentions;

namespace Welbetor.Dtm.EddlViewControl.ViewModelTouch
{
    /// <summary>
    /// A viewmodel that represents EDD-L gauge source display.
    /// </summary>
    public class DisplayGaugeSourceViewModel : DisplayChartSourceViewModelBase
    {
        #region Field
        /// <summary>Source factory object.</summary>
        private DisplayGaugeSourceFactory sourceFactory = new DisplayGaugeSourceFactory();
        /// <summary>Item collection of viewmodels.</summary>
        private List<DisplayGaugeItemViewModel> items;
        /// <summary>Display source.</summary>
        private DisplayGaugeSource displaySource;
        /// <summary>Display priority colors.</summary>
        private PriorityDisplayColors priorityColors;
        #endregion
        #region Prop
        /// <summary>Gets item collection of viewmodels.</summary>
        public List<DisplayGaugeItemViewModel> Items { get { return items; } }
        /// <summary>Gets or sets display source.</summary>
        public DisplayGaugeSource DisplaySource
        {
            get { return displaySource; }
            private set
            {
                displaySource = value;
                // Raises the change notification so that views bound to DisplaySource pick up the
                // newly built source.
                RaisePropertyChanged("DisplaySource");
            }
        }

        /// <summary>
        /// Gets or sets gauge source factory.
        /// </summary>
        public DisplayGaugeSourceFactory SourceFactory
        {
            get
            {
                return sourceFactory;
            }
            set
            {
                // Replacing the factory affects only sources built by later Create calls; an
                // existing DisplaySource is kept.
                sourceFactory = value;
            }
        }

        /// <summary>
        /// Update source axis display
        /// </summary>
        public override void UpdateAxes()
        {
            // Reapplies the range from the axis that Create stored. SourceInfo is dereferenced
            // here, so this relies on Create having run first.
            UpdateDisplaySourceAxis(this.DisplaySource, this.SourceInfo.Axis);
        }

        /// <summary>
        /// Gets or sets display priority colors.
        /// </summary>
        public PriorityDisplayColors PriorityColors { get { return priorityColors; } set { priorityColors = value; } }
        #endregion

        #region Method
        /// <summary>
        /// Creates a viewmodel.
        /// </summary>
        public override bool Create(SourceDDInfo sourceddInfo, ChartDDInfo chartddInfo)
        {
            // SourceInfo is stored before the factory call, so UpdateAxes can later reuse its axis
            // even when no source could be built.
            this.SourceInfo = sourceddInfo;
            this.DisplaySource = this.SourceFactory.Create(sourceddInfo, chartddInfo);
            // A chart type without a gauge source gives null here; the items are then not built
            // and Create returns false.
            if (this.DisplaySource != null)
            {
                this.items = new List<DisplayGaugeItemViewModel>();
                foreach (var variable in sourceddInfo.Variables)
                {
                    var itemViewModel = new DisplayGaugeItemViewModel();
                    // Variables whose item Create returns false are skipped. Items and the source
                    // can therefore hold fewer entries than sourceddInfo.Variables, and later
                    // indices shift.
                    if (itemViewModel.Create(variable, sourceddInfo, chartddInfo))
                    {
                        this.items.Add(itemViewModel);
                        this.DisplaySource.AddGaugeItem(itemViewModel.DisplayItem);
                    }
                }

                // Colors are applied only after every item is added, because
                // UpdateDisplayLineStyle walks Items and treats index 0 differently; the axis is
                // applied last.
                this.UpdateDisplayLineStyle(sourceddInfo.Source);
                this.UpdateDisplaySourceAxis(DisplaySource, sourceddInfo.Axis);
            }
            return this.DisplaySource != null;
                
        }

        /// <summary>
        /// Overwrites the line color that the item factory set. The first item takes the source's
        /// line color when it is valid, or else a color from PriorityColors.GetPriorityColor. Every
        /// later item takes a further GetPriorityColor result. With three items and no valid source
        /// color, GetPriorityColor is called three times; with a valid source color, it is called
        /// twice. PriorityColors is read here, so it is expected to be assigned before Create.
        /// </summary>
        private void UpdateDisplayLineStyle(ISource iSource)
        {
            var displayLineStyleColor = DisplayColors.Black.GetColor();
            if (ISourceUtility.HasValidLineColor(iSource))
            {
                displayLineStyleColor = iSource.line_color.ConvertToDisplayColor();
            }
            else
            {
                displayLineStyleColor = PriorityColors.GetPriorityColor().GetColor();
            }
            for(int i = 0; i <  this.Items.Count; i++)
            {
                var d = Items[i];
                // A null entry is skipped but still occupies its index, so a null at index 0 means
                // no item receives the source color.
                if (d == null)
                {
                    continue;
                }
                if (i == 0)
                {
                    d.DisplayItem.LineColor = displayLineStyleColor;
                }
                else
                {
                    d.DisplayItem.LineColor = PriorityColors.GetPriorityColor().GetColor();
                }
            }
        }

        /// <summary>
        /// Update display source
        /// </summary>
        protected virtual void UpdateDisplaySourceAxis(DisplayGaugeSource displaySource, IAxis yAxis)
        {
            // Without a source there is nothing to update, and the call does nothing.
            if (displaySource != null)
            {
                if (yAxis != null)
                {
                    // IsAutoRange starts as false and is turned back on by whichever bound is
                    // missing, so the range is fixed only when both min and max are valid.
                    // Example: an axis with a valid min and no valid max gives the rounded min,
                    // MaxValue 100 and IsAutoRange true.
                    displaySource.Unit = yAxis.constant_unit;
                    displaySource.IsAutoRange = false;
                    if (IAxisUtility.HasValidMinValue(yAxis))
                    {
                        displaySource.MinValue = IAxisUtility.ToRoundValue(yAxis.min_value);
                    }
                    else
                    {
                        displaySource.MinValue = 0.0;
                        displaySource.IsAutoRange = true;
                    }
                    if (IAxisUtility.HasValidMaxValue(yAxis))
                    {
                        displaySource.MaxValue = IAxisUtility.ToRoundValue(yAxis.max_value);
                    }
                    else
                    {
                        displaySource.MaxValue = 100;
                        displaySource.IsAutoRange = true;
                    }
                }
                else
                {
                    // With no axis, the source gets an empty unit and a default 0 to 100 range
                    // with auto-ranging on.
                    displaySource.Unit = "";
                    displaySource.MinValue = 0;
                    displaySource.MaxValue = 100;
                    displaySource.IsAutoRange = true;
                }
            }
            
        }
        #endregion
    }
    /// <summary>
    /// A viewmodel that represents EDD-L gauge item display.
    /// </summary>
    public class DisplayGaugeItemViewModel : DisplayChartItemViewModelBase
    {
        #region Field
        /// <summary>Item factory object.</summary>
        private DisplayGaugeItemFactory itemFactory = new DisplayGaugeItemFactory();
        /// <summary>Display item.</summary>
        private DisplayGaugeItem displayItem;
        #endregion
        #region Prop
        /// <summary>Gets or sets display item.</summary>
        public DisplayGaugeItem DisplayItem
        {
            get
            {
                return this.displayItem;
            }
            set
            {
                this.displayItem = value;
                this.RaisePropertyChanged("DisplayItem");
            }
        }

        /// <summary>
        /// Gets or sets gauge item factory.
        /// </summary>
        public DisplayGaugeItemFactory ItemFactory
        {
            get
            {
                return itemFactory;
            }
            set
            {
                itemFactory = value;
            }
        }
        #endregion
        #region Method
        /// <summary>
        /// Resolves the EDD-L variable first and only then asks ItemFactory for the display item.
        /// It returns true only when both were created. Any exception is swallowed and reported as
        /// false, so a failing variable simply drops out of its source.
        /// </summary>
        public override bool Create(VariableDDInfo variableInfo, SourceDDInfo sourceddInfo, ChartDDInfo chartddInfo)
        {
            this.VariableInfo = variableInfo;
            try
            {
                this.EddlVariable = this.CreateEddlVariable(variableInfo.Variable);
                if (this.EddlVariable != null)
                {
                    this.DisplayItem = this.ItemFactory.Create(variableInfo, sourceddInfo, chartddInfo);
                    if (this.DisplayItem != null)
                    {
                        // The display format and type come from the resolved variable, so the
                        // gauge formats its value the same way the variable displays it.
                        this.DisplayItem.ValueFormat = new VariableValueFormat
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
        /// Refreshes the variable through Upload(true). When its display text parses as a double
        /// under the current culture, that number becomes ItemValue. If the upload fails or the
        /// text does not parse, the gauge keeps its previous value.
        /// </summary>
        public override bool Upload(DateTime time)
        {
            if (this.EddlVariable != null && this.EddlVariable.Upload(true))
            {
                double double_value;
                if (double.TryParse(this.EddlVariable.DisplayValue, out double_value))
                {
                    this.DisplayItem.ItemValue = double_value;
                }                
            }
            return false;
        }

        #endregion
        
    }

    /// <summary>
    /// A factory for gauge creation.
    /// </summary>
    public class DisplayGaugeFactory
    {
        /// <summary>
        /// Create gauge object.
        /// </summary>
        public DisplayGauge Create(ChartDDInfo chartddInfo)
        {
            DisplayGauge display = null;
            // The chart type picks the gauge shape. Any other chart type yields null, property
            // setup is skipped, and the caller receives null.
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
                default:
                    break;
            }

            // updates common proeprties for gauge chart.
            if (display != null)
            {
                // Label and help come through the legend strategy, and cycle time and size come
                // from the chart description; width and height pass through ConvertToEddlSize.
                var legendStrategy = new DisplayGaugeLegendStrategy(chartddInfo);
                display.Label = legendStrategy.GetChartLegend(chartddInfo);
                display.Help = legendStrategy.GetChartHelp(chartddInfo);
                display.CycleTime = chartddInfo.Chart.cycle_time;
                display.Width = chartddInfo.Chart.width.ConvertToEddlSize();
                display.Height = chartddInfo.Chart.height.ConvertToEddlSize();
            }

            return display;
        }
    }

    /// <summary>
    /// A factory for gauge source object.
    /// </summary>
    public class DisplayGaugeSourceFactory
    {
        /// <summary>
        /// Create necessary source object.
        /// </summary>
        public DisplayGaugeSource Create(
            SourceDDInfo sourceddInfo,
            ChartDDInfo chartddInfo)
        {
            DisplayGaugeSource displaySource = null;
            // The chart type picks the source shape. Other types return null, which makes
            // DisplayGaugeSourceViewModel.Create return false.
            switch (chartddInfo.Chart.chart_type)
            {
                case ChartType.GAUGE:
                    displaySource = this.CreateGaugeSource(GaugeSourceType.Circle);
                    break;
                case ChartType.VERTICAL_BAR:
                    displaySource = this.CreateGaugeSource(GaugeSourceType.VerticalBar);
                    break;
                case ChartType.HORIZONTAL_BAR:
                    displaySource = this.CreateGaugeSource(GaugeSourceType.VerticalBar);
                    break;
                default:
                    break;
            }
            if (displaySource != null)
            {
                // The source label and help fall back to the single variable's text when the
                // source has none; see GetChartSourceLegend.
                var legendStrategy = new DisplayGaugeLegendStrategy(chartddInfo);
                displaySource.Label = legendStrategy.GetChartSourceLegend(sourceddInfo);
                displaySource.Help = legendStrategy.GetChartSourceHelp(sourceddInfo);
                displaySource.Width = chartddInfo.Chart.width.ConvertToEddlSize();
                displaySource.Height = chartddInfo.Chart.height.ConvertToEddlSize();
            }
            return displaySource;
        }

        /// <summary>
        /// Maps a shape to its concrete source class; a shape that is not listed gives null.
        /// </summary>
        private DisplayGaugeSource CreateGaugeSource(GaugeSourceType srcType)
        {
            DisplayGaugeSource displaySource = null;
            switch (srcType)
            {
                case GaugeSourceType.Circle:
                    displaySource = new DisplayCircleGaugeSource();
                    break;
                case GaugeSourceType.VerticalBar:
                    displaySource = new DisplayVerticalBarGaugeSource();
                    break;
                default:
                    break;
            }
            return displaySource;
        }
    }
    /// <summary>
    /// A factory for gauge source item creation.
    /// </summary>
    public class DisplayGaugeItemFactory
    {
        /// <summary>
        /// Create necessary display object.
        /// </summary>
        public DisplayGaugeItem Create(
            VariableDDInfo variableInfo,
            SourceDDInfo sourceddInfo, 
            ChartDDInfo chartddInfo)
        {
            DisplayGaugeItem display = null;
            // The item type starts as Circle and is refined only for GAUGE and VERTICAL_BAR
            // charts; any other chart type keeps Circle.
            var itemType = GaugeSourceItemType.Circle;
            if (chartddInfo.Chart.chart_type == ChartType.GAUGE)
            {
                // A line type from 0 to 3 marks the item as a limit line, and any other value
                // gives the plain circle item. Example: line_type 2 maps to CricleLimitLine_High,
                // which creates DisplayCircleLimitLineGaugeItem with HighLimit.
                if (this.IsLimitLine(sourceddInfo.Source.line_type))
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
                // The same rule applies for bars. Example: line_type 0 maps to
                // VerticalBarLimitLine_LowLow, and line_type 7 maps to the plain VerticalBar item.
                if (this.IsLimitLine(sourceddInfo.Source.line_type))
                {
                    itemType = GetBarGaugeSourceItemType(sourceddInfo.Source.line_type);
                }
                else
                {
                    itemType = GaugeSourceItemType.VerticalBar;
                }
            }
            display = this.CreateDisplayGaugeItem(itemType);
            if (display != null)
            {
                var legendStrategy = new DisplayGaugeLegendStrategy(chartddInfo);
                display.Label = legendStrategy.GetChartItemLegend(variableInfo);
                // The item starts with the source's raw line color. DisplayGaugeSourceViewModel
                // later replaces it for every non-null item in UpdateDisplayLineStyle.
                display.LineColor = sourceddInfo.Source.line_color.ConvertToDisplayColor();
                
            }
            return display;
        }

        /// <summary>
        /// Maps each item type to its concrete display class, passing the limit kind to limit-line
        /// items. A type with no case returns null, which makes the item view model's Create fail.
        /// </summary>
        private DisplayGaugeItem CreateDisplayGaugeItem(GaugeSourceItemType itemtype)
        {
            DisplayGaugeItem displayItem = null;
            switch (itemtype)
            {
                case GaugeSourceItemType.Circle:
                    displayItem = new DisplayCircleGaugeItem();
                    break;
                case GaugeSourceItemType.CricleLimitLine_High:
                    displayItem = new DisplayCircleLimitLineGaugeItem(DisplayGaugeLimitTypes.HighLimit);
                    break;
                case GaugeSourceItemType.CricleLimitLine_Low:
                    displayItem = new DisplayCircleLimitLineGaugeItem(DisplayGaugeLimitTypes.LowLimit);
                    break;
                case GaugeSourceItemType.CricleLimitLine_HighHigh:
                    displayItem = new DisplayCircleLimitLineGaugeItem(DisplayGaugeLimitTypes.HighHighLimit);
                    break;
                case GaugeSourceItemType.CricleLimitLine_LowLow:
                    displayItem = new DisplayCircleLimitLineGaugeItem(DisplayGaugeLimitTypes.LowLowLimit);
                    break;
                case GaugeSourceItemType.VerticalBar:                    
                    displayItem = new DisplayVerticalBarGaugeItem();
                    break;
                case GaugeSourceItemType.VerticalBarLimitLine_High:
                    displayItem = new DisplayVerticalBarLimitLineGaugeItem(DisplayGaugeLimitTypes.HighLimit);                    
                    break;
                case GaugeSourceItemType.VerticalBarLimitLine_Low:
                    displayItem = new DisplayVerticalBarLimitLineGaugeItem(DisplayGaugeLimitTypes.LowLimit);
                    break;
                case GaugeSourceItemType.VerticalBarLimitLine_HighHigh:
                    displayItem = new DisplayVerticalBarLimitLineGaugeItem(DisplayGaugeLimitTypes.HighHighLimit);
                    break;
                case GaugeSourceItemType.VerticalBarLimitLine_LowLow:
                    displayItem = new DisplayVerticalBarLimitLineGaugeItem(DisplayGaugeLimitTypes.LowLowLimit);
                    break;
            }
            return displayItem;
        }

        /// <summary>
        /// Accepts exactly the values 0 to 3. The four predicates below split this range as 2 high,
        /// 3 high-high, 1 low and 0 low-low.
        /// </summary>
        private bool IsLimitLine(uint lineType)
        {
            return (lineType == 3 ||
                    lineType == 2 ||
                    lineType == 1 ||
                    lineType == 0);
        }
        private bool IsHighLimitLine(uint lineType)
        {
            return (lineType == 2);
        }
        private bool IsLowLimitLine(uint lineType)
        {
            return (lineType == 1);
        }
        private bool IsHighHighLimitLine(uint lineType)
        {
            return (lineType == 3);
        }
        private bool IsLowLowLimitLine(uint lineType)
        {
            return (lineType == 0);
        }

        /// <summary>
        /// The predicates test distinct values, so their order does not change the result. A value
        /// outside 0 to 3 falls through to the plain bar item.
        /// </summary>
        private GaugeSourceItemType GetBarGaugeSourceItemType(uint lineType)
        {
            if (IsHighLimitLine(lineType))
            {
                return GaugeSourceItemType.VerticalBarLimitLine_High;
            }
            else if (IsHighHighLimitLine(lineType))
            {
                return GaugeSourceItemType.VerticalBarLimitLine_HighHigh;
            }
            else if (IsLowLimitLine(lineType))
            {
                return GaugeSourceItemType.VerticalBarLimitLine_Low;
            }
            else if (IsLowLowLimitLine(lineType))
            {
                return GaugeSourceItemType.VerticalBarLimitLine_LowLow;
            }
            else
            {
                return GaugeSourceItemType.VerticalBar;
            }
        }
        /// <summary>
        /// Uses the same value mapping as the bar version but returns the circle variants, with the
        /// plain circle item as the fallback.
        /// </summary>
        private GaugeSourceItemType GetCircleGaugeSourceItemType(uint lineType)
        {
            if (IsHighLimitLine(lineType))
            {
                return GaugeSourceItemType.CricleLimitLine_High;
            }
            else if (IsHighHighLimitLine(lineType))
            {
                return GaugeSourceItemType.CricleLimitLine_HighHigh;
            }
            else if (IsLowLimitLine(lineType))
            {
                return GaugeSourceItemType.CricleLimitLine_Low;
            }
            else if (IsLowLowLimitLine(lineType))
            {
                return GaugeSourceItemType.CricleLimitLine_LowLow;
            }
            else
            {
                return GaugeSourceItemType.Circle;
            }
        }

    }
    /// <summary>
    /// Class that retrieves gauge legend object refering to ChartDDInfo.
    /// </summary>
    public class DisplayGaugeLegendStrategy : IChartLegendStrategy
    {
        /// <summary>
        /// Keeps the chart description given to the constructor; each getter below reads only its
        /// own argument.
        /// </summary>
        public ChartDDInfo chartDDInfo;

        public DisplayGaugeLegendStrategy(ChartDDInfo ddinfo)
        {
            this.chartDDInfo = ddinfo;
        }

        public string GetChartLegend(ChartDDInfo ddinfo)
        {
            return ddinfo.Label;
        }

        /// <summary>
        /// Returns the source label when it is not blank. Otherwise it returns the only variable's
        /// label when the source has exactly one variable. An unlabeled source with zero or two or
        /// more variables gives null.
        /// </summary>
        public string GetChartSourceLegend(SourceDDInfo srcddinfo)
        {
            if (!string.IsNullOrWhiteSpace(srcddinfo.Label))
            {
                return srcddinfo.Label;
            }
            if (srcddinfo.Variables != null && srcddinfo.Variables.Count == 1)
            {
                return srcddinfo.Variables.First().Label;
            }
            return null;
        }

        public string GetChartItemLegend(VariableDDInfo varddinfo)
        {
            return varddinfo.Label;
        }

        public string GetChartHelp(ChartDDInfo ddinfo)
        {
            return ddinfo.Help;
        }

        /// <summary>
        /// Follows the same fallback as GetChartSourceLegend, using help text instead of labels.
        /// </summary>
        public string GetChartSourceHelp(SourceDDInfo srcddinfo)
        {
            if (!string.IsNullOrWhiteSpace(srcddinfo.Help))
            {
                return srcddinfo.Help;
            }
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
