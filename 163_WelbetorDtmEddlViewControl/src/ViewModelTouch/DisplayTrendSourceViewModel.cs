/*
 * Builds one source of a trend chart from source DD information. The factory creates the
 * DisplayChartSource, and each variable of the source becomes a DisplayTrendItemViewModel whose
 * display item is added to the source's ChartItems. After that, line colors and line types are
 * assigned and the y axis is configured. PriorityColors and DataLineTypes must be set before
 * Create. The owning trend gives every one of its sources the same two objects and resets them
 * before a build. UpdateAxes can be called later to reapply the axis stored in SourceInfo.
 */
using System.Collections.Generic;
using System.Linq;
using Welbetor.Dds.Hart;
using Welbetor.Dtm.EddlViewControl.Common;
using Welbetor.Dtm.EddlViewControl.ViewModels.Extentions;

namespace Welbetor.Dtm.EddlViewControl.ViewModelTouch
{
    /// <summary>
    /// DisplayTrendSourceViewModel 
    /// </summary>
    public class DisplayTrendSourceViewModel : DisplayChartSourceViewModelBase
    {
        /// <summary>
        /// Stays null until a Create call gets a non-null source from the factory. After that it
        /// holds only the items whose own Create returned true, so its indices can differ from the
        /// indices of sourceddInfo.Variables.
        /// </summary>
        private List<DisplayTrendItemViewModel> items;
        private DisplayChartSource displaySource;

        /// <summary>
        /// Can be replaced through SourceFactory, but the replacement must happen before Create to
        /// have any effect.
        /// </summary>
        private DisplayTrendSourceFactory sourceFactory = new DisplayTrendSourceFactory();

        public List<DisplayTrendItemViewModel> Items
        {
            get { return items; }
        }

        public DisplayChartSource DisplaySource
        {
            get { return displaySource; }
            // The setter raises change notification so that bound chart views pick up the new
            // source object.
            private set { displaySource = value; RaisePropertyChanged("DisplaySource"); }
        }

        public DisplayTrendSourceFactory SourceFactory
        {
            get { return sourceFactory; }
            set { sourceFactory = value; }
        }

        /// <summary>
        /// Update Axes for DisplaySource 
        /// </summary>
        public override void UpdateAxes()
        {
            // Reads the axis from the SourceInfo stored by Create. While DisplaySource is still
            // null, the helper changes nothing.
            UpdateDisplaySourceAxis(DisplaySource, SourceInfo.Axis);
        }

        /// <summary>
        /// Both objects are shared with the other sources of the same trend. They are used whenever
        /// the DD gives no valid line color or line type, and for every item after the first.
        /// </summary>
        PriorityDisplayColors priorityColors;
        DATALineTypes dataLineTypes;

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
        /// Create DisplaySourceViewModel from Source Information.
        /// </summary>
        /// <param name="sourceddInfo">The Source Dictionary Descriptor(DD) information.</param>
        /// <param name="chartddInfo">The Chart Dictionary Descriptor(DD) information.</param>
        /// <returns>Flag = true: Success, Flag = false: failed</returns>
        public override bool Create(SourceDDInfo sourceddInfo, ChartDDInfo chartddInfo)
        {
            SourceInfo = sourceddInfo;
            // SourceInfo is stored before the factory call, so it is kept even when the factory
            // returns null.
            DisplaySource = SourceFactory.Create(sourceddInfo, chartddInfo);

            if (DisplaySource != null)
            {
                this.items = new List<DisplayTrendItemViewModel>();
                foreach (VariableDDInfo item in sourceddInfo.Variables)
                {
                    DisplayTrendItemViewModel displayTrendItem = new DisplayTrendItemViewModel();
                    // A variable whose item fails to create is skipped. It appears neither in
                    // Items nor in the chart.
                    if (displayTrendItem.Create(item, sourceddInfo, chartddInfo))
                    {
                        Items.Add(displayTrendItem);
                        DisplaySource.ChartItems.Add(displayTrendItem.DisplayItem);
                    }
                }
                // Line style must come after the items are added, because it also styles those
                // items. Axis setup comes last.
                UpdateDisplayLineStyle(sourceddInfo.Source);
                UpdateDisplaySourceAxis(DisplaySource, sourceddInfo.Axis);
            }
            // Returns false only when the factory returned null. In that case Items is left as it
            // was.
            return DisplaySource != null;
        }

        /// <summary>
        /// Update Display Line Style for the Source
        /// </summary>
        /// <param name="iSource">Source information</param>
        private void UpdateDisplayLineStyle(ISource iSource)
        {
            // An explicit line color from the DD takes precedence. Otherwise a color is taken from
            // the shared PriorityColors.
            if (ISourceUtility.HasValidLineColor(iSource))
            {
                DisplaySource.LineColor = ChartDisplayExtention.ConvertToDisplayColor(iSource.line_color);
            }
            else
            {
                DisplaySource.LineColor = (PriorityColors.GetPriorityColor()).GetColor();
            }

            if (ISourceUtility.HasValidLineType(iSource))
            {
                DisplaySource.LineType = iSource.line_type;
            }
            else
            {
                DisplaySource.LineType = (DataLineTypes.GetLineType());
            }

            // The first item reuses the source's color and line type. Every later item draws its
            // own color and line type from the shared objects. Example: a source with a valid DD
            // color and three items gives item 0 the DD color, while items 1 and 2 each call
            // GetPriorityColor and GetLineType once.
            for (int i = 0; i < Items.Count; i++)
            {
                DisplayTrendItemViewModel item = Items[i];
                if (item != null)
                {
                    if (i == 0)
                    {
                        item.DisplayItem.LineColor = DisplaySource.LineColor;
                        item.DisplayItem.LineType = DisplaySource.LineType;
                    }
                    else
                    {
                        item.DisplayItem.LineColor = (PriorityColors.GetPriorityColor()).GetColor();
                        item.DisplayItem.LineType = (DataLineTypes.GetLineType());
                    }
                }
            }
        }

        /// <summary>
        /// Update Axes 
        /// </summary>
        /// <param name="displaySrc">Input data display Source</param>
        /// <param name="yAxis">Input data Axis</param>

        private void UpdateDisplaySourceAxis(DisplayChartSource displaySrc, IAxis yAxis)
        {
            // A null source is ignored, so the method can be called before Create has succeeded.
            if (displaySrc != null)
            {
                if (yAxis != null)
                {
                    displaySrc.Unit = yAxis.constant_unit;
                    displaySrc.Scaling = (AxisScaling)yAxis.scaling;
                    displaySrc.YAxisLabel = yAxis.label;
                    displaySrc.YAxisHelp = yAxis.help;
                    // Auto range starts off and is switched on if either bound is missing.
                    // Example: a valid min of 2.345 with no valid max gives MinValue = 2.345
                    // rounded by ToRoundValue, MaxValue = 100 and IsAutoRange = true.
                    displaySrc.IsAutoRange = false;

                    if (yAxis.HasValidMinValue())
                    {
                        displaySrc.MinValue = (yAxis.min_value).ToRoundValue();
                    }
                    else
                    {
                        displaySrc.MinValue = 0;
                        displaySrc.IsAutoRange = true;
                    }

                    if (yAxis.HasValidMaxValue())
                    {
                        displaySrc.MaxValue = (yAxis.max_value).ToRoundValue();
                    }
                    else
                    {
                        displaySrc.MaxValue = 100;
                        displaySrc.IsAutoRange = true;
                    }
                }
                else
                {
                    // With no axis the source falls back to a linear, auto-ranged 0 to 100 scale
                    // with a fixed label.
                    displaySrc.Unit = "";
                    displaySrc.Scaling = AxisScaling.LINEAR;
                    displaySrc.YAxisLabel = "Default Y Axis";
                    displaySrc.YAxisHelp = "";
                    displaySrc.MinValue = 0;
                    displaySrc.MaxValue = 100;
                    displaySrc.IsAutoRange = true;
                }
            }
        }
    }// end DisplayTrendSourceViewModel class
}// end namespace
