/*
 * Chart view model that shows an EDDL item as a gauge. CreateDisplayChart builds a
 * DisplayGaugeViewModel from chartDDInfo and publishes it as both DisplayGauge and the base
 * class's Display.
 */
using Fdt.Dtm.Infrastructure;
using Welbetor.Dds.Hart;

namespace Welbetor.Dtm.EddlViewControl
{
    /// <summary>
    /// Gauge図形のための表示ViewModel
    /// </summary>
    public class EddlGaugeViewModel : EddlChartViewModelBase
    {
        private DisplayGaugeViewModel displayGauge = null;

        public static IEddlBaseItem CreateInstance(IItemBaseInformation _item)
        {
            var model = new EddlGaugeViewModel();
            model.BaseItem = _item;
            return model;
        }

        /// <summary>
        /// 画面に表示する対象
        /// </summary>
        public override DisplayChartViewModelBase Display
        {
            get { return this.DisplayGauge; }
        }

        /// <summary>
        /// Gaugeの表示対象
        /// </summary>
        public DisplayGaugeViewModel DisplayGauge
        {
            get { return this.displayGauge; }
            set
            {
                this.displayGauge = value;
                this.RaiseDisplayChanged();
            }
        }

        #region Private Methods

        /// <summary>
        /// 画面表示のために参照しているメンバーの通知を行う
        /// </summary>
        private void RaiseDisplayChanged()
        {
            // Display returns DisplayGauge, so both names are raised whenever the gauge changes.
            this.OnPropertyChanged("Display");
            this.OnPropertyChanged("DisplayGauge");
        }

        /// <summary>
        /// 表示のためのグラフ作成
        /// </summary>
        protected override void CreateDisplayChart()
        {
            var displayGauge = new DisplayGaugeViewModel();
            if (displayGauge.Create(this.chartDDInfo))
            {
                // The setter already raises both names, and the second raise after IsLoaded is set
                // lets bindings see the loaded state.
                this.DisplayGauge = displayGauge;
                // 表示Viewの更新
                this.IsLoaded = true;
                this.RaiseDisplayChanged();
            }
            else
            {
                // On failure the gauge is cleared and IsLoaded keeps its previous value.
                this.DisplayGauge = null;
            }
        }
        #endregion
    }
}
