/*
 * Holds one variable of a gauge source. Create builds its EDDL variable and drawing item, and
 * Upload refreshes the item's value from the variable's uploaded display value.
 */
using System;
using Welbetor.Dds.Hart;
using Welbetor.Dtm.EddlViewControl.ViewModels.Extentions;

namespace Welbetor.Dtm.EddlViewControl
{
    /// <summary>
    /// Gauge用の表示アイテムViewModel
    /// </summary>
    public class DisplayGaugeItemViewModel : DisplayChartItemViewModelBase
    {
        private DisplayGaugeItem displayItem;
        public DisplayGaugeItem DisplayItem
        {
            get { return this.displayItem; }
            set
            {
                this.displayItem = value;
                RaisePropertyChanged("DisplayItem");
            }
        }

        private DisplayGaugeItemFactory itemFactory = new DisplayGaugeItemFactory();
        /// <summary>
        /// GUAGE図形描画のファクトリーオブジェクト
        /// </summary>
        public DisplayGaugeItemFactory ItemFactory
        {
            get { return this.itemFactory; }
            set { this.itemFactory = value; }
        }

        public override bool Create(VariableDDInfo variableInfo, SourceDDInfo sourceddInfo, ChartDDInfo chartddInfo)
        {
            this.VariableInfo = variableInfo;
            // Any exception while building the variable or the item is swallowed and reported as
            // false, so the owning source skips this variable.
            try
            {
                this.EddlVariable = CreateEddlVariable(variableInfo.Variable);
                if (this.EddlVariable != null)
                {
                    this.DisplayItem = this.ItemFactory.Create(variableInfo, sourceddInfo, chartddInfo);
                    if (this.DisplayItem != null)
                    {
                        // The variable's display format and type are attached so the drawing item
                        // can format its value.
                        this.DisplayItem.ValueFormat = new VariableValueFormat()
                        {
                            ValueFormat = this.EddlVariable.Display,
                            ValueType = this.EddlVariable.Type_size.type
                        };
                    }
                    return (this.DisplayItem != null);
                }
            }
            catch { }

            return false;
        }

        public override bool Upload(DateTime time)
        {
            // GaugeViewModelでは、自身のPropertyのみを更新する
            double value;
            // The value is parsed from DisplayValue using the current culture. If the text does
            // not parse or the upload fails, the previous ItemValue stays on screen. The method
            // returns false on every path.
            if (this.EddlVariable != null && this.EddlVariable.Upload(true))
            {
                // DisplayValueを取り出し、Double
                if (double.TryParse(this.EddlVariable.DisplayValue, out value))
                {
                    this.DisplayItem.ItemValue = value;
                }
            }
            return false;
        }
    }
}
