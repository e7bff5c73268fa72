/*
 * Turns one chart source into a view model. Create builds the DisplayChartSource through
 * SourceFactory, wraps each variable of the source in a DisplayTrendItemViewModel, and then
 * assigns line styles and the y-axis. Colors and line types for the source and its items come from
 * PriorityColors and DataLineTypes. The owning trend view model shares these two objects across
 * all of its sources, so the order in which sources and items are created decides which style each
 * one gets. UpdateAxes can later reapply the axis from the stored SourceInfo.
 */
using System.Collections.Generic;
using Welbetor.Dds.Hart;
using Welbetor.Dtm.EddlViewControl.Common;
using Welbetor.Dtm.EddlViewControl.ViewModels.Extentions;

namespace Welbetor.Dtm.EddlViewControl
{
    /// <summary>
    ///     図系統ViewModel
    /// </summary>
    public class DisplayTrendSourceViewModel : DisplayChartSourceViewModelBase
    {
        #region field

        /// <summary>
        ///     EDDL系統情報Factoryインスタンス
        /// </summary>
        private DisplayTrendSourceFactory sourceFactory = new DisplayTrendSourceFactory();

        /// <summary>
        /// The items
        /// </summary>
        private List<DisplayTrendItemViewModel> items;

        /// <summary>
        /// The display source
        /// </summary>
        private Welbetor.Dtm.EddlViewControl.ViewModels.Extentions.DisplayChartSource displaySource;

        /// <summary>
        /// The priority colors
        /// </summary>
        private PriorityDisplayColors priorityColors;

        /// <summary>
        /// The data line types
        /// </summary>
        private DATALineTypes dataLineTypes;
        #endregion

        #region prop

        /// <summary>
        ///     変数リスト（系統が持つ変数を全て取得）
        /// </summary>
        public List<DisplayTrendItemViewModel> Items
        {
            // Null until Create runs; afterwards it holds only the items whose own Create
            // succeeded.
            get
            {
                return this.items;
            }
        }

        /// <summary>
        ///         Eddl系統情報
        /// </summary>
        public Welbetor.Dtm.EddlViewControl.ViewModels.Extentions.DisplayChartSource DisplaySource
        {
            get
            {
                return this.displaySource;
            }
            // Raising DisplaySource lets bound views pick up the record that Create replaces.
            private set
            {
                this.displaySource = value;
                this.RaisePropertyChanged("DisplaySource");
            }
        }

        /// <summary>
        ///     EDDL系統情報Factoryインスタンス
        /// </summary>
        public DisplayTrendSourceFactory SourceFactory
        {
            get
            {
                return this.sourceFactory;
            }
            set
            {
                this.sourceFactory = value;
            }
        }


        #endregion

        #region method

        /// <summary>
        ///     軸更新
        /// </summary>
        public override void UpdateAxes()
        {
            // Reapplies the axis rules of UpdateDisplaySourceAxis to the current DisplaySource, so
            // it relies on Create having stored SourceInfo first.
            this.UpdateDisplaySourceAxis(this.DisplaySource, this.SourceInfo.Axis);
        }

        /// <summary>
        /// Gets or sets the priority colors.
        /// </summary>
        /// <value>
        /// The priority colors.
        /// </value>
        public PriorityDisplayColors PriorityColors
        {
            get
            {
                return this.priorityColors;
            }
            set
            {
                this.priorityColors = value;
            }
        }

        /// <summary>
        /// Gets or sets the data line types.
        /// </summary>
        /// <value>
        /// The data line types.
        /// </value>
        public DATALineTypes DataLineTypes
        {
            get
            {
                return this.dataLineTypes;
            }
            set
            {
                this.dataLineTypes = value;
            }
        }

        /// <summary>
        ///         生成
        /// </summary>
        /// <param name="sourceddInfo">EDDL系統詳細</param>
        /// <param name="chartddInfo">EDDL図詳細</param>
        /// <returns>
        ///         生成成功なら、trueを返す。
        /// </returns>
        public override bool Create(SourceDDInfo sourceddInfo, ChartDDInfo chartddInfo)
        {
            // SourceInfo is stored first so that UpdateAxes can find the axis again later.
            this.SourceInfo = sourceddInfo;
            this.DisplaySource = this.SourceFactory.Create(sourceddInfo, chartddInfo);
            if (this.DisplaySource != null)
            {
                this.items = new List<DisplayTrendItemViewModel>();

                // A variable whose view model fails to build is dropped without notice, so Items
                // and ChartItems hold the same successful items in the same order.
                foreach (VariableDDInfo src in sourceddInfo.Variables)
                {
                    DisplayTrendItemViewModel item = new DisplayTrendItemViewModel();
                    if (item.Create(src, sourceddInfo, chartddInfo))
                    {
                        this.items.Add(item);
                        DisplaySource.ChartItems.Add(item.DisplayItem);
                    }
                }

                // This runs after the loop because it walks Items to style each item.
                UpdateDisplayLineStyle(sourceddInfo.Source);
                UpdateDisplaySourceAxis(this.DisplaySource, sourceddInfo.Axis);
            }

            // Succeeds whenever the factory produced a record, even if no variable could be built.
            return this.DisplaySource != null;
        }

        /// <summary>
        /// Updates the display line style.
        /// </summary>
        /// <param name="iSource">The i source.</param>
        private void UpdateDisplayLineStyle(ISource iSource)
        {
            // The source's own color wins when HasValidLineColor accepts it. Otherwise a color is
            // taken from the shared PriorityColors, which throws NullReferenceException if that
            // property was never set.
            if (iSource.HasValidLineColor())
            {
                DisplaySource.LineColor = ChartDisplayExtention.ConvertToDisplayColor(iSource.line_color);
            }
            else
            {
                DisplaySource.LineColor = this.PriorityColors.GetPriorityColor().GetColor();
            }

            if (iSource.HasValidLineType())
            {
                DisplaySource.LineType = iSource.line_type;
            }
            else
            {
                DisplaySource.LineType = this.DataLineTypes.GetLineType();
            }

            // The first item shares the source's color and line type; each later item asks the
            // shared providers again. Example: with three items, item 0 gets the source style, and
            // GetPriorityColor and GetLineType are each called two more times.
            for (var i = 0; i < Items.Count; i++)
            {
                var item = Items[i];
                if (item != null)
                {
                    if (i == 0)
                    {
                        item.DisplayItem.LineColor = DisplaySource.LineColor;
                        item.DisplayItem.LineType = DisplaySource.LineType;
                    }
                    else
                    {
                        item.DisplayItem.LineColor = this.PriorityColors.GetPriorityColor().GetColor();
                        item.DisplayItem.LineType = this.DataLineTypes.GetLineType();
                    }
                }
            }
        }

        /// <summary>
        /// Updates the display source axis.
        /// </summary>
        /// <param name="displaySrc">The display source.</param>
        /// <param name="yAxis">The y-axis.</param>
        private void UpdateDisplaySourceAxis(Welbetor.Dtm.EddlViewControl.ViewModels.Extentions.DisplayChartSource displaySrc, IAxis yAxis)
        {
            // A null display record makes this method do nothing.
            if (displaySrc != null)
            {
                if (yAxis != null)
                {
                    displaySrc.Unit = yAxis.constant_unit;
                    // The axis scaling number is cast directly to AxisScaling, so its values must
                    // match that enum's members.
                    displaySrc.Scaling = (AxisScaling) yAxis.scaling;
                    displaySrc.YAxisLabel = yAxis.label;
                    displaySrc.YAxisHelp = yAxis.help;
                    // Auto-range starts off and is switched on by whichever bound is missing.
                    // Example: a valid min of -10 with no valid max gives MinValue -10 after
                    // ToRoundValue, MaxValue 100 and IsAutoRange true.
                    displaySrc.IsAutoRange = false;

                    if (yAxis.HasValidMinValue())
                    {
                        displaySrc.MinValue = yAxis.min_value.ToRoundValue();
                    }
                    else
                    {
                        displaySrc.MinValue = 0;
                        displaySrc.IsAutoRange = true;
                    }

                    if (yAxis.HasValidMaxValue())
                    {
                        displaySrc.MaxValue = yAxis.max_value.ToRoundValue();
                    }
                    else
                    {
                        displaySrc.MaxValue = 100;
                        displaySrc.IsAutoRange = true;
                    }
                }
                else
                {
                    // Without an axis, the source gets a linear 0 to 100 range with auto-range on
                    // and a placeholder label.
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

        #endregion
    }
}
