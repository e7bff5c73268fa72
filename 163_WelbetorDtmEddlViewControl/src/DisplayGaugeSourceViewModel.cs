/*
 * View model for one source of a gauge chart. Create asks the factory for a drawing source and
 * builds an item view model for each variable. It keeps the items that succeed and adds their
 * drawing items to the source, then sets the item colours and the source's range from the EDDL
 * axis. PriorityColors must be assigned before Create whenever the source lacks a valid line
 * colour or has more than one item, because the colour step reads it in those cases. UpdateAxes
 * can be called later to apply the current axis again.
 */
using System.Collections.Generic;
using Welbetor.Dds.Hart;
using Welbetor.Dtm.EddlViewControl.Common;
using Welbetor.Dtm.EddlViewControl.ViewModels.Extentions;

namespace Welbetor.Dtm.EddlViewControl
{
    /// <summary>
    /// Gauge用の表示ソースViewModel
    /// </summary>
    public class DisplayGaugeSourceViewModel : DisplayChartSourceViewModelBase
    {
        private List<DisplayGaugeItemViewModel> items;

        /// <summary>
        /// 各ソースに格納するItem情報の参照を返却する
        /// </summary>
        public List<DisplayGaugeItemViewModel> Items
        {
            // Null until Create has produced a drawing source.
            get { return this.items; }
        }

        // 描画用のソース
        private DisplayGaugeSource displaySource = null;

        /// <summary>
        /// 描画用のソース
        /// </summary>
        public DisplayGaugeSource DisplaySource
        {
            get { return this.displaySource; }
            private set
            {
                this.displaySource = value;
                this.RaisePropertyChanged("DisplaySource");
            }
        }

        // 表示ソースのファクトリー
        private DisplayGaugeSourceFactory sourceFactory = new DisplayGaugeSourceFactory();

        /// <summary>
        /// 表示ソースのファクトリー
        /// </summary>
        public DisplayGaugeSourceFactory SourceFactory
        {
            get { return this.sourceFactory; }
            set { this.sourceFactory = value; }
        }

        /// <summary>
        /// ソースのYAxisが更新されたときに更新する
        /// </summary>
        public override void UpdateAxes()
        {
            // Reads the axis that Create stored in SourceInfo, so it must run after Create.
            this.UpdateDisplaySourceAxis(this.DisplaySource, this.SourceInfo.Axis);
        }

        #region Priority Colors
        // PriorityColorsの具象クラスを以下へ定義
        private PriorityDisplayColors priorityColors = null;

        public PriorityDisplayColors PriorityColors
        {
            get { return this.priorityColors; }
            set { this.priorityColors = value; }
        }

        #endregion

        public override bool Create(SourceDDInfo sourceddInfo, ChartDDInfo chartddInfo)
        {
            this.SourceInfo = sourceddInfo;
            this.DisplaySource = this.SourceFactory.Create(sourceddInfo, chartddInfo);
            // When the factory returns null, Items stays null, no colour or axis work is done, and
            // Create returns false.
            if (this.DisplaySource != null)
            {
                this.items = new List<DisplayGaugeItemViewModel>();
                foreach (var item in sourceddInfo.Variables)
                {
                    var dddItem = new DisplayGaugeItemViewModel();
                    // Variables whose item fails to build are skipped, so Items can hold fewer
                    // entries than Variables and their indexes need not match.
                    if (dddItem.Create(item, sourceddInfo, chartddInfo))
                    {
                        this.items.Add(dddItem);
                        DisplaySource.AddGaugeItem(dddItem.DisplayItem);
                    }
                }
                // ソースのライン色は描画アイテムへ設定され描画される
                this.UpdateDisplayLineStyle(sourceddInfo.Source);
                // Gaugeのソース軸情報を更新する
                this.UpdateDisplaySourceAxis(this.DisplaySource, sourceddInfo.Axis);
            }
            return (this.DisplaySource != null);
        }

        #region Private Methods
        /// <summary>
        /// The first kept item gets the source's line colour when that colour is valid, and
        /// otherwise a colour from GetPriorityColor. Each later item takes its colour from a
        /// separate GetPriorityColor call. Example: with three items and a valid source colour, the
        /// first item gets the source colour and the other two get the results of two further
        /// calls.
        /// </summary>
        private void UpdateDisplayLineStyle(ISource iSource)
        {
            // defaultColor is only the starting value, because both branches below overwrite it.
            var defaultColor = Welbetor.Dtm.EddlViewControl.ViewModels.Extentions.DisplayColors.Black.GetColor();
            var lineColor = defaultColor;
            if (iSource.HasValidLineColor())
            {
                lineColor = iSource.line_color.ConvertToDisplayColor();
            }
            else
            {
                lineColor = PriorityColors.GetPriorityColor().GetColor();
            }
            for (int i = 0; i < this.Items.Count; i++)
            {
                var item = this.Items[i];
                if (item != null)
                {
                    if (i == 0)
                    {
                        // 1つ目のアイテムはソースの色をそのまま使用する
                        item.DisplayItem.LineColor = lineColor;
                    }
                    else
                    {
                        // 2つ目以降のアイテムには、規定の色リストから色を割り当てる
                        item.DisplayItem.LineColor = PriorityColors.GetPriorityColor().GetColor();
                    }
                }
            }
        }

        /// <summary>
        /// 表示ソースの軸情報を更新する<br/>
        /// EDDLの軸の情報から、表示ソースの軸情報を更新する
        /// </summary>
        /// <param name="displaySource"></param>
        /// <param name="yAxis"></param>
        protected virtual void UpdateDisplaySourceAxis(DisplayGaugeSource displaySource, IAxis yAxis)
        {
            // 要素が指定されていない場合には、静的な情報で送るようにする
            if (displaySource != null)
            {
                // With an axis, IsAutoRange starts false and becomes true when either bound is
                // missing. A missing min defaults to 0 and a missing max to 100. Example: a valid
                // min of 10 and no max gives MinValue from 10 via ToRoundValue, MaxValue 100 and
                // IsAutoRange true.
                if (yAxis != null)
                {
                    displaySource.Unit = yAxis.constant_unit;
                    displaySource.IsAutoRange = false;
                    if (yAxis.HasValidMinValue())
                    {
                        displaySource.MinValue = yAxis.min_value.ToRoundValue();
                    }
                    else
                    {
                        displaySource.MinValue = 0;
                        displaySource.IsAutoRange = true;
                    }
                    if (yAxis.HasValidMaxValue())
                    {
                        displaySource.MaxValue = yAxis.max_value.ToRoundValue();
                    }
                    else
                    {
                        displaySource.MaxValue = 100;
                        displaySource.IsAutoRange = true;
                    }
                }
                else
                {
                    // Without an axis, the source falls back to an empty unit and an automatic 0
                    // to 100 range.
                    displaySource.Unit = "";
                    displaySource.MinValue = 0;
                    displaySource.MaxValue = 100;
                    displaySource.IsAutoRange = true;
                }
            }
        }

        #endregion
    }
}
