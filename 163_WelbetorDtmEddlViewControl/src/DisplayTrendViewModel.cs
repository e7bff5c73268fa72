/*
 * Builds and drives a whole trend chart. Create resets one color provider and one line-type
 * provider, hands both to a DisplayTrendSourceViewModel for every chart source, and keeps the
 * sources that build. It then asks ChartFactory for the DisplayChart and attaches each kept
 * source's display record with a running index. After that, the lifecycle methods forward
 * activation, refresh, start time and value storage to the DisplayChart, while Upload and
 * UpdateAxes walk the sources and their items. Every forwarding method does nothing while
 * DisplayChart is null.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Welbetor.Dds.Hart;

namespace Welbetor.Dtm.EddlViewControl
{
    public class DisplayTrendViewModel : DisplayChartViewModelBase
    {
        #region field

        /// <summary>
        ///     コントロール表示用のEddl図
        /// </summary>
        private Welbetor.Dtm.EddlViewControl.ViewModels.Extentions.DisplayChart _displayChart;

        /// <summary>
        ///     図Factory
        /// </summary>
        private DisplayTrendFactory chartFactory = new DisplayTrendFactory();


        #endregion

        #region プロパティ

        /// <summary>
        ///     コントロール表示用のEddl図
        /// </summary>
        public Welbetor.Dtm.EddlViewControl.ViewModels.Extentions.DisplayChart DisplayChart
        {
            get
            {
                return this._displayChart;
            }
            // Setting the chart raises the DisplayChart change notification so the bound control
            // rebinds.
            set
            {
                this._displayChart = value;
                this.RaisePropertyChanged("DisplayChart");
            }
        }

        /// <summary>
        ///     図Factory
        /// </summary>
        public DisplayTrendFactory ChartFactory
        {
            get
            {
                return this.chartFactory;
            }
            set
            {
                this.chartFactory = value;
            }
        }

        /// <summary>
        ///     表示系統リスト
        /// </summary>
        public List<DisplayTrendSourceViewModel> Sources { get; private set; }

        /// <summary>
        ///     Eddlリスト
        /// </summary>
        public override List<EddlVariableViewModelBase> Variables
        {
            get
            {
                // A new list is built on each read by flattening every item's EddlVariable across
                // all sources in order. Items without a variable are skipped, and the explicit
                // cast throws InvalidCastException for a variable of another type.
                List<EddlVariableViewModelBase> vars = new List<EddlVariableViewModelBase>();
                if (this.Sources != null && this.Sources.Count > 0)
                {
                    foreach (DisplayTrendSourceViewModel src in this.Sources)
                    {
                        if (src != null && src.Items != null && src.Items.Count > 0)
                        {
                            foreach (DisplayTrendItemViewModel item in src.Items)
                            {
                                if (item.EddlVariable != null)
                                {
                                    vars.Add((EddlVariableViewModelBase)item.EddlVariable);
                                }
                            }
                        }
                    }
                }

                return vars;
            }
        }


        #endregion
        /// <summary>
        /// Each trend view model has one color provider and one line-type provider. Every source of
        /// the chart shares them, and Create resets both before building any source.
        /// </summary>
        private Welbetor.Dtm.EddlViewControl.ViewModels.Extentions.PriorityDisplayColors priorityColorsInstance
 = new Welbetor.Dtm.EddlViewControl.ViewModels.Extentions.PriorityDisplayColors();

        private Welbetor.Dtm.EddlViewControl.ViewModels.Extentions.DATALineTypes dataLineTypes =
            new Welbetor.Dtm.EddlViewControl.ViewModels.Extentions.DATALineTypes();

        #region メソッド

        /// <summary>
        ///     生成
        /// </summary>
        /// <param name="chartddInfo">図DD情報</param>
        /// <returns>成功時はtrue</returns>
        public override bool Create(ChartDDInfo chartddInfo)
        {
            priorityColorsInstance.Reset();
            dataLineTypes.Reset();

            this.ChartInfo = chartddInfo;
            this.Sources = new List<DisplayTrendSourceViewModel>();
            int index = 0;
            // Each source gets the shared providers in its initializer because its Create draws
            // styles from them; sources that fail are left out of Sources.
            foreach (SourceDDInfo srcInfo in chartddInfo.Sources)
            {
                DisplayTrendSourceViewModel src = new DisplayTrendSourceViewModel()
                {
                    PriorityColors = priorityColorsInstance,
                    DataLineTypes = dataLineTypes
                };
                if (src.Create(srcInfo, chartddInfo))
                {
                    this.Sources.Add(src);
                }
            }

            // The chart is built after the sources, so the sources stay in Sources even if the
            // factory returns null and Create reports false.
            this.DisplayChart = this.ChartFactory.Create(chartddInfo);
            if (this.DisplayChart != null)
            {
                foreach (DisplayTrendSourceViewModel src in this.Sources)
                {
                    // Indexes count only kept sources, so they run 0, 1, 2 without gaps. Example:
                    // if the second of three sources fails, the remaining two get 0 and 1.
                    src.DisplaySource.SourcIndex = index++;
                    this.DisplayChart.EeddlWaveSources.Add(src.DisplaySource);
                }
            }

            return this.DisplayChart != null;
        }

        /// <summary>
        ///     アクティブ
        /// </summary>
        public override void OnActive()
        {
            if (this.DisplayChart != null)
            {
                this.DisplayChart.OnActive();
            }
        }

        /// <summary>
        ///     非アクティブ
        /// </summary>
        public override void OnDeactive()
        {
            if (this.DisplayChart != null)
            {
                this.DisplayChart.OnDeactive();
            }
        }

        /// <summary>
        ///     リフレッシュ
        /// </summary>
        public override void RefreshUI()
        {
            if (this.DisplayChart != null)
            {
                this.DisplayChart.OnRefresh();
            }
        }

        /// <summary>
        ///     タイミング到達後実行、更新
        /// </summary>
        public override void UpdateAxes()
        {
            // Reapplies each source's axis, which sets min, max and auto-range again from its axis
            // data.
            if (this.Sources != null && this.Sources.Count > 0)
            {
                foreach (DisplayTrendSourceViewModel src in Sources)
                {
                    src.UpdateAxes();
                }
            }
        }

        /// <summary>
        ///     更新
        /// </summary>
        /// <param name="time">更新時間</param>
        public override void Upload(DateTime time)
        {
            // Every item is stamped with the same time. An item whose read or parse fails returns
            // false and keeps its previous value, and the loop carries on with the rest.
            if (this.Sources != null && this.Sources.Count > 0)
            {
                foreach (DisplayTrendSourceViewModel src in this.Sources)
                {
                    if (src != null && src.Items != null && src.Items.Count > 0)
                    {
                        foreach (DisplayTrendItemViewModel item in src.Items)
                        {
                            item.Upload(time);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Gets the active sources.
        /// </summary>
        public override List<ISource> ActiveSources
        {
            get
            {
                if (this.Sources != null)
                {
                    // Null before Create; afterwards it holds the raw source definitions of the
                    // kept sources, in order.
                    return this.Sources.Select(src => src.SourceInfo.Source).ToList();
                }

                return null;
            }
        }

        /// <summary>
        /// Initializes the start time.
        /// </summary>
        /// <param name="dateTime">The date time.</param>
        public virtual void InitializeStartTime(DateTime dateTime)
        {
            // Forwards to the chart; EddlTrendViewModel calls this with the current time after
            // each device read.
            if (DisplayChart != null)
            {
                this.DisplayChart.InitializeStartTime(dateTime);
            }
        }

        /// <summary>
        /// Stores the values.
        /// </summary>
        public virtual void StoreValues()
        {
            // EddlTrendViewModel calls this only when the device read succeeded.
            if (this.DisplayChart != null)
            {
                this.DisplayChart.StoreValues();
            }
        }

        #endregion
    }
}
