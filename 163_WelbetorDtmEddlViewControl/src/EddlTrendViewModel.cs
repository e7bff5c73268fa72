/*
 * Hosts a trend chart inside the EDDL view. CreateDisplayChart builds a DisplayTrendViewModel from
 * the inherited chartDDInfo and publishes it through DisplayTrend and the base Display property.
 * On each timer tick the device is read; when a chart exists, its start time is reset and, if the
 * read succeeded, its values are stored.
 */
#region using

using System;
using System.Diagnostics;
using Fdt.Dtm.Infrastructure;
using Welbetor.Dds.Hart;
using Welbetor.Dtm.EddlViewControl.ViewModels.Extentions;

#endregion

namespace Welbetor.Dtm.EddlViewControl
{
    /// <summary>
    ///     グラフインタフェースViewModel
    /// </summary>
    public class EddlTrendViewModel : EddlChartViewModelBase
    {
        #region field

        private DisplayTrendViewModel _displayTrend;

        #endregion

        /// <summary>
        /// Initializes a new instance of the <see cref="EddlTrendViewModel" /> class.
        /// </summary>
        public EddlTrendViewModel()
        {
        }

        #region プロパティ

        /// <summary>
        ///     現在表示のグラフViewModelクラスを取得する
        /// </summary>
        public override DisplayChartViewModelBase Display
        {
            get
            {
                // Display is DisplayTrend seen through the base type, which is why each change
                // raises both names.
                return this.DisplayTrend;
            }
        }

        /// <summary>
        ///     Trend図のEddlデータ取得
        /// </summary>
        public DisplayTrendViewModel DisplayTrend
        {
            get
            {
                return this._displayTrend;
            }
            set
            {
                this._displayTrend = value;
                this.RaiseDisplayChanged();
            }
        }

        /// <summary>
        ///     通知
        /// </summary>
        private void RaiseDisplayChanged()
        {
            this.OnPropertyChanged("Display");
            this.OnPropertyChanged("DisplayTrend");
        }

        #endregion
        private PriorityDisplayColors priorityColorsInstance = new PriorityDisplayColors();
        private DATALineTypes dataLineTypes = new DATALineTypes();

        #region メソッド

        /// <summary>
        ///     クラスのインスタンスを生成します。
        /// </summary>
        /// <param name="_item">IItemBaseInformation</param>
        /// <returns>EddlViewModel</returns>
        public static IEddlBaseItem CreateInstance(IItemBaseInformation _item)
        {
            // Only BaseItem is set here; the chart is not built until CreateDisplayChart runs.
            EddlTrendViewModel chartVM = new EddlTrendViewModel();

            chartVM.BaseItem = _item;
            return chartVM;
        }


        #region オーバーライド

        /// <summary>
        ///     グラフの初期化
        /// </summary>
        protected override void CreateDisplayChart()
        {
            DisplayTrendViewModel displayVM = new DisplayTrendViewModel();

            //現在選択のグラフ初期化
            if (displayVM.Create(this.chartDDInfo))
            {
                // On success the chart is published and IsLoaded is set; on failure DisplayTrend
                // is cleared and IsLoaded keeps its previous value.
                this.DisplayTrend = displayVM;
                this.IsLoaded = true;
                this.RaiseDisplayChanged();
            }
            else
            {
                this.DisplayTrend = null;
            }
        }

        #endregion

        /// <summary>
        ///     リフレッシュ用タイミング
        /// </summary>
        /// <param name="state">state</param>
        protected override void TimerCallback(object state)
        {
            Stopwatch sw = new Stopwatch();
            sw.Start();

            // The stopwatch restarts inside the refresh action and stops when the device read
            // reports back, so it times only the read.
            this.ExecuteRefreshActions(() =>
            {
                sw.Stop();
                sw.Reset();
                sw.Start();
                this.ReadValueFromDevice((r) =>
                {
                    sw.Stop();
                    // The start time moves to now on every completed read, but values are stored
                    // only when the read result r is true.
                    if (this.Display != null)
                    {
                        this.DisplayTrend.InitializeStartTime(DateTime.Now);
                        if (r == true)
                        {
                            this.DisplayTrend.StoreValues();
                        }
                    }
                });
            });
        }

        #endregion
    }
}
