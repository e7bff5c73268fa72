using Welbetor.Dds.Hart;
using Welbetor.Dtm.EddlViewControl.ViewModels.Extentions;

namespace Welbetor.Dtm.EddlViewControl
{
    /// <summary>
    ///     グラフ用変数OnViewModel
    /// </summary>
    public class DisplayTrendItemViewModel : DisplayChartItemViewModelBase
    {
        #region field

        /// <summary>
        /// The priority colors
        /// </summary>
        private Welbetor.Dtm.EddlViewControl.ViewModels.Extentions.PriorityDisplayColors priorityColors;

        /// <summary>
        /// The data line types
        /// </summary>
        private Welbetor.Dtm.EddlViewControl.ViewModels.Extentions.DATALineTypes dataLineTypes;

        /// <summary>
        /// Gets or sets the priority colors.
        /// </summary>
        /// <value>
        /// The priority colors.
        /// </value>
        public Welbetor.Dtm.EddlViewControl.ViewModels.Extentions.PriorityDisplayColors PriorityColors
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
        public Welbetor.Dtm.EddlViewControl.ViewModels.Extentions.DATALineTypes DataLineTypes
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
        ///     表示図コントロールに表示させるデータ
        /// </summary>
        public Welbetor.Dtm.EddlViewControl.ViewModels.Extentions.DisplayChartItem DisplayItem { get; private set; }
        #endregion

        #region method

        /// <summary>
        ///     更新
        /// </summary>
        /// <param name="time">更新時間</param>
        /// <returns>成功時は、true。</returns>
        public override bool Upload(System.DateTime time)
        {
            double checkValue;
            // Only values that parse as double are plotted; the last plotted point stays when the
            // text is empty or not numeric.
            if (this.EddlVariable != null && this.EddlVariable.Upload(true) && double.TryParse(this.EddlVariable.DisplayValue, out checkValue)) //主にEnum等が取れてくる。
            {
                this.DisplayItem.ItemValue = new EDDLChartDataValue(checkValue, time);
                return true;
            }

            // This method returns false when no value was stored.
            return false;
        }

        /// <summary>
        /// The item factory
        /// </summary>
        private DisplayTrendItemFactory itemFactory = new DisplayTrendItemFactory();

        /// <summary>
        /// Gets or sets the item factory.
        /// </summary>
        /// <value>
        /// The item factory.
        /// </value>
        public DisplayTrendItemFactory ItemFactory
        {
            get
            {
                return this.itemFactory;
            }
            set
            {
                this.itemFactory = value;
            }
        }

        /// <summary>
        ///     生成
        /// </summary>
        /// <param name="variableInfo">EDDL情報</param>
        /// <param name="sourceddInfo">EDDL系統詳細</param>
        /// <param name="chartddInfo">EDDL図詳細</param>
        /// <returns>成功時は、true。</returns>
        public override bool Create(VariableDDInfo variableInfo, SourceDDInfo sourceddInfo, ChartDDInfo chartddInfo)
        {
            this.VariableInfo = variableInfo;
            // Any exception while creating the variable or the display item is swallowed and
            // reported as a false return.
            try
            {
                this.EddlVariable = this.CreateEddlVariable(variableInfo.Variable);
                if (this.EddlVariable != null)
                {
                    this.DisplayItem = this.ItemFactory.Create(variableInfo, sourceddInfo, chartddInfo);
                    if (this.DisplayItem != null)
                    {
                        // The format and type are copied from the variable so that the chart
                        // formats values the same way the parameter view does.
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

        #endregion
    }
}
