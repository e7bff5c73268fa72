/*
 * View model for a whole gauge chart. Create builds a source view model for each EDDL source, and
 * all of them share one PriorityDisplayColors instance, so every colour request goes to the same
 * object. It then splits the sources: items of limit-line sources are added to every ordinary
 * drawing source, and only the ordinary sources become the gauge's Sources. The rest of the class
 * walks Sources to pass activation, refresh, axis updates and value uploads to the drawing gauge
 * and to every item, limit-line items included.
 */
using System.Collections.Generic;
using System.Linq;
using Welbetor.Dds.Hart;
using Welbetor.Dtm.EddlViewControl.ViewModels.Extentions;

namespace Welbetor.Dtm.EddlViewControl
{
    /// <summary>
    /// 表示Gauge図形のためのViewModel
    /// </summary>
    public class DisplayGaugeViewModel : DisplayChartViewModelBase
    {
        // Gauge図形の表示
        private DisplayGauge displayGauge = null;
        /// <summary>
        /// Gauge図形の表示
        /// </summary>
        public DisplayGauge DisplayGauge
        {
            get { return this.displayGauge; }
            set
            {
                this.displayGauge = value;
                this.RaisePropertyChanged("DisplayGauge");
            }
        }

        // Gaugeのソース表示ファクトリー
        private DisplayGaugeFactory gaugeFactory = new DisplayGaugeFactory();
        /// <summary>
        /// GUAGE図形描画のファクトリーオブジェクト
        /// </summary>
        public DisplayGaugeFactory GaugeFactory
        {
            get { return this.gaugeFactory; }
            set { this.gaugeFactory = value; }
        }

        // ソースプロパティ
        /// <summary>
        /// EDDL由来のGaugeのソースViewModelプロパティ
        /// </summary>
        public List<DisplayGaugeSourceViewModel> Sources { get; private set; }

        // Gaugeの描画に使われているソースの一覧
        public override List<ISource> ActiveSources
        {
            // Includes limit-line sources as well as the drawn ones. The value is null before
            // Create.
            get { return this.Sources != null ? this.Sources.Select(src => src.SourceInfo.Source).ToList() : null; }
        }

        // Gaugeの描画に使われている変数の一覧
        public override List<EddlVariableViewModelBase> Variables
        {
            get
            {
                // Collects the EDDL variables of every item in every source, skipping items that
                // have none. The list is empty, not null, before Create.
                var vars = new List<EddlVariableViewModelBase>();
                // 各ソースListが無ければ、空のリストが返される
                if (this.Sources != null && 0 < this.Sources.Count)
                {
                    foreach (var src in this.Sources)
                    {
                        if (src != null && src.Items != null && 0 < src.Items.Count)
                        {
                            foreach (var itm in src.Items)
                            {
                                if (itm.EddlVariable != null)
                                {
                                    vars.Add(itm.EddlVariable);
                                }
                            }
                        }
                    }
                }
                return vars;
            }
        }

        /// <summary>
        /// 以下は具体化処置
        /// </summary>
        private PriorityDisplayColors priorityColorsInstance = new PriorityDisplayColors();

        public override bool Create(ChartDDInfo chartddInfo)
        {
            this.ChartInfo = chartddInfo;
            this.Sources = new List<DisplayGaugeSourceViewModel>();

            // Limit-line items and drawing sources are gathered first and combined only after the
            // loop. This lets a limit-line source reach ordinary sources listed both before and
            // after it.
            var limitLineItems = new List<DisplayGaugeItemViewModel>();
            var dispSources = new List<DisplayGaugeSource>();
            // 各ソース
            foreach (var src in chartddInfo.Sources)
            {
                var source = new DisplayGaugeSourceViewModel();
                source.PriorityColors = this.priorityColorsInstance;
                if (source.Create(src, chartddInfo))
                {
                    this.Sources.Add(source);
                    // A limit-line source is kept in Sources so its items are uploaded, but its
                    // own drawing source is not put on the gauge.
                    if (source.IsLimitLineSource)
                    {
                        // 表示プロパティのLimitLine Itemは他のSource Itemへ追加する必要があるので、列挙体の内容を確保しておく
                        limitLineItems.AddRange(source.Items);
                    }
                    else
                    {
                        dispSources.Add(source.DisplaySource);
                    }
                }
            }


            // この段階で、各描画オブジェクトへは登録されてない
            // それぞれの描画ソースへLimitLineソースへのGaugeItem追加
            foreach (var dispSrc in dispSources)
            {
                // The same drawing item object is added to each ordinary source. For example, with
                // two ordinary sources and one high-limit item, both sources hold that single
                // item.
                foreach (var limitItem in limitLineItems)
                {
                    dispSrc.AddGaugeItem(limitItem.DisplayItem);
                }
            }

            // If the chart type yields no gauge, Create returns false even though Sources has
            // already been filled.
            this.DisplayGauge = this.GaugeFactory.Create(chartddInfo);
            // Gauge図形へソースを登録する
            if (this.DisplayGauge != null)
            {
                // The gauge receives a new collection copied from the list, so later changes to
                // dispSources do not reach it.
                this.DisplayGauge.Sources = new System.Collections.ObjectModel.ObservableCollection<DisplayGaugeSource>(dispSources);
            }

            return (this.DisplayGauge != null);
        }

        /// <summary>
        /// アクティブされたときの各処理を定義する
        /// </summary>
        public override void OnActive()
        {
            // Calls made before Create succeeds are ignored, as in OnDeactive and RefreshUI.
            if (this.DisplayGauge != null)
            {
                this.DisplayGauge.OnActive();
            }
        }

        /// <summary>
        /// 非アクティブにされたときの各処理を定義する
        /// </summary>
        public override void OnDeactive()
        {
            if (this.DisplayGauge != null)
            {
                this.DisplayGauge.OnDeactive();
            }
        }

        /// <summary>
        /// 描画中の各ソースの軸情報を更新する
        /// </summary>
        public override void UpdateAxes()
        {
            // 各ソースViewModelの軸情報を更新する
            if (this.Sources != null && 0 < this.Sources.Count)
            {
                foreach (var source in this.Sources)
                {
                    source.UpdateAxes();
                }
            }
        }

        public override void RefreshUI()
        {
            if (this.DisplayGauge != null)
            {
                this.DisplayGauge.OnRefresh();
            }
        }

        public override void Upload(System.DateTime time)
        {
            // この段階で、各描画オブジェクトへは登録されている
            // 各ソース内のItem情報をUploadする
            if (this.Sources != null && 0 < this.Sources.Count)
            {
                // Limit-line items are uploaded once, through their own source, even though they
                // are drawn in several sources.
                foreach (var source in this.Sources)
                {
                    if (source != null && source.Items != null && 0 < source.Items.Count)
                    {
                        foreach (var item in source.Items)
                        {
                            item.Upload(time);
                        }
                    }
                }
            }
        }
    }
}
