/*
 * Builds a graph display from a device-description graph item and keeps its waveforms refreshed
 * from the device. Create casts the base item to IGraph and copies its mask. Load then requests
 * the graph's members and X axis, and after that the waveforms' axes and data references. From
 * these it builds an EddlWaveformViewModel per waveform, assembles the DisplayGraph, runs the
 * waveforms' init actions, refreshes the Y axis ranges and starts a timer. Each timer tick runs
 * the refresh actions, reads every readable variable from the device and redraws the display.
 * Dispose, also reached from OnDeactive, stops the timer and runs the exit actions, while Upload
 * restarts the timer.
 */
using Welbetor.Dds.Hart;
using System.Collections.Generic;
using System.Linq;
using Welbetor.Dtm.EddlViewControl.Common;
using Welbetor.Dtm.EddlViewControl.ViewModels.Extentions;
using System.Threading;
using System.Threading.Tasks;
using System;
using Fdt.Dtm.Infrastructure;

namespace Welbetor.Dtm.EddlViewControl.ViewModelTouch
{
    /// <summary>
    /// GraphのViewModelクラスです。
    /// </summary>
    public class EddlGraphViewModel : EddlEnhancedViewModelBase, IPageActive
    {
        #region 生成メソッド

        /// <summary>
        /// 指定した基本DD情報からViewModelを生成します。
        /// </summary>
        /// <param name="_item">基本DD情報。</param>
        /// <returns>引数で指定した基本DD情報に対するViewModel。</returns>
        public static IEddlBaseItem CreateInstance(IItemBaseInformation _item)
        {
            // Only stores the item; the cast to IGraph and all loading happen later in Create and
            // Load.
            EddlGraphViewModel graphVM = new EddlGraphViewModel();
            graphVM.BaseItem = _item;
            return graphVM;
        }

        #endregion

        #region 公開プロパティ

        private DisplayGraph display = null;
        /// <summary>
        /// Displayを取得します。
        /// </summary>
        public DisplayGraph Display
        {
            // The setter raises no change notification; CreateDisplayGraph writes the field and
            // then calls RaiseDisplayChanged so bindings pick up the new graph.
            get { return display; }
            set { display = value; }
        }

        /// <summary>
        /// DisplayのプロパティのPropertyChangedイベントを発生させます。
        /// </summary>
        private void RaiseDisplayChanged()
        {
            OnPropertyChanged("Display");
        }

        #endregion

        #region Graph関連

        /// <summary>
        /// State shared by Load and the timer path: waveformItemIds keeps the graph's member order,
        /// waveformItems holds the members that turned out to be waveforms, and waveformViewModels
        /// holds those for which a view model could be created.
        /// </summary>
        private IGraph graphItem = null;
        private IAxis XAxis = null;
        private MASKS masks = null;
        private List<uint> waveformItemIds = null;
        private List<IWaveform> waveformItems = null;
        private List<EddlWaveformViewModel> waveformViewModels = null;

        /// <summary>
        /// Createを行います。
        /// </summary>
        /// <param name="_mainFrame">メインフレーム。</param>
        /// <param name="_view">このViewModelにバインディングされたView。</param>
        public override void Create(ref Fdt.Dtm.Infrastructure.UserInterface.IWpfEddlCommunicateFunction _mainFrame, ref System.Windows.Controls.ContentControl _view)
        {
            base.Create(ref _mainFrame, ref _view);

            // Create requires the base item to be an IGraph; any other item type fails here,
            // before Load can use graphItem.
            this.graphItem = this.BaseItem as IGraph;
            if (this.graphItem == null)
            {
                throw new ArgumentNullException("IGraph");
            }
            if (this.graphItem.masks != null)
            {
                // Only attr_avail is copied into a new MASKS; when the graph has no mask the field
                // is reset to null.
                this.masks = new MASKS();
                this.masks.attr_avail = this.graphItem.masks.attr_avail;
            }
            else
            {
                this.masks = null;
            }
        }

        /// <summary>
        /// DisplayとViewModelの初期化を行います。
        /// </summary>
        /// <returns>読み込みに成功した場合はtrue、それ以外はfalse</returns>
        public override bool Load()
        {
            // Waveformの参照先を取得する
            this.waveformItemIds = new List<uint>();
            this.waveformItems = new List<IWaveform>();
            this.waveformViewModels = new List<EddlWaveformViewModel>();

            // ids is the request list: every member reference in graph order, then the X axis id
            // last, so one request covers both.
            List<uint> ids = new List<uint>();
            foreach (MEMBER member in this.graphItem.members)
            {
                this.waveformItemIds.Add(member.@ref.id);
                ids.Add(member.@ref.id);
            }
            ids.Add(this.graphItem.x_axis);

            // グラフの参照先アイテム情報を取得する
            this.GetItemBaseInformation(ids.ToArray(), new Action<IItemBaseInformation[]>((baseItems) =>
                {
                    // X軸を取得する
                    foreach (var item in baseItems)
                    {
                        // The first returned item with the X axis id wins; if it is not an IAxis,
                        // XAxis stays null and the display later gets an empty linear axis.
                        if (item.id == this.graphItem.x_axis)
                        {
                            this.XAxis = item as IAxis;
                            break;
                        }
                    }

                    // Waveformの一覧を取得する
                    foreach (uint id in this.waveformItemIds)
                    {
                        // Walking waveformItemIds outside and the returned items inside keeps the
                        // waveforms in the graph's member order, whatever order the results come
                        // in; members that are not IWaveform are dropped.
                        foreach (var item in baseItems)
                        {
                            if (item.id == id)
                            {
                                var waveform = item as IWaveform;
                                if (waveform != null)
                                {
                                    this.waveformItems.Add(waveform);
                                }
                            }
                        }
                    }

                    var waveformChildItemIds = new List<uint>(); ;
                    foreach (var item in this.waveformItems)
                    {
                        // Each waveform's id list is de-duplicated on its own, so an axis or
                        // variable shared by two waveforms appears twice in the combined request.
                        waveformChildItemIds.AddRange(this.GetWaveformChildItemsIds(item));
                    }
                    // Second round: all child items of all waveforms are fetched at once and then
                    // split per waveform in CreateWaveformViewModel.
                    this.GetItemBaseInformation(waveformChildItemIds.ToArray(), new Action<IItemBaseInformation[]>((childItems) =>
                    {
                        foreach (var item in this.waveformItems)
                        {
                            var viewModel = this.CreateWaveformViewModel(this.graphItem, item, childItems);
                            if (viewModel != null)
                            {
                                // A waveform whose view model could not be created is left out, so
                                // it is neither drawn nor polled.
                                this.waveformViewModels.Add(viewModel);
                            }
                        }

                        // Displayを作成する
                        this.CreateDisplayGraph();

                        // Init処理の実行
                        this.ExecuteInitActions(() =>
                        {
                            // The Y axis update and the timer start are handed to BeginInvoke, so
                            // they run on a thread-pool thread instead of inside the init-action
                            // callback.
                            new Action(() => {
                                // Yの軸範囲を更新する
                                this.UpdateSourceAxis(() =>
                                    {
                                        // タイマーをスタート
                                        this.StartTimer();
                                    });
                            }).BeginInvoke(null, null);
                        });
                    }));
                }));

            // The return value does not reflect the item reads; everything after the first request
            // runs in the callbacks above.
            return true;
        }

        /// <summary>
        /// YAxisを取得して、範囲を更新します。
        /// </summary>
        /// <param name="onUpdated">コールバックメソッド。</param>
        private void UpdateSourceAxis(System.Action onUpdated)
        {
            // Rereads the Y axis items so each waveform's range reflects current values, then
            // calls onUpdated in every branch, so the timer starts even when there is nothing to
            // update.
            if (this.waveformViewModels.Count > 0)
            {
                // 参照しないと、コールバック呼び出す時に動的で範囲変わる
                var yAxisIds =
                    (from src in this.waveformViewModels
                     where src.YAxis != null
                     select src.YAxis.id).ToArray();
                if (yAxisIds != null && yAxisIds.Length > 0)
                {
                    this.GetItemBaseInformation(yAxisIds, new Action<IItemBaseInformation[]>((axesItems) =>
                                        {
                                            foreach (var viewModel in this.waveformViewModels)
                                            {
                                                foreach (var item in axesItems)
                                                {
                                                    // Waveforms without a Y axis, or whose axis is not
                                                    // returned as an IAxis, are not updated in this
                                                    // branch.
                                                    if (item is IAxis && viewModel.YAxis != null && item.id == viewModel.YAxis.id)
                                                    {
                                                        viewModel.UpdateYAxis(item as IAxis);
                                                    }
                                                }
                                            }
                                            if (onUpdated != null)
                                            {
                                                onUpdated();
                                            }
                                        }));
                }
                else
                {
                    //更新するItemが存在しない場合、コールバック
                    foreach (var viewModel in this.waveformViewModels)
                    {
                        // When no waveform has a Y axis, each one is updated with null before the
                        // callback runs.
                        viewModel.UpdateYAxis(null);
                    }
                    if (onUpdated != null)
                    {
                        onUpdated();
                    }
                }
            }
            else
            {
                if (onUpdated != null)
                {
                    onUpdated();
                }
            }
        }

        /// <summary>
        /// Waveformのプロパティを参照しているアイテムの一覧を取得します。
        /// </summary>
        /// <param name="waveform">Waveformアイテム。</param>
        /// <returns>参照しているアイテムのID一覧。</returns>
        private List<uint> GetWaveformChildItemsIds(IWaveform waveform)
        {
            // The Y axis id goes in first without a check because the list is still empty; later
            // ids are added only if not present. Example: y_axis 10, members 20 and 21, and
            // x_values referencing 20 and 30 give [10, 20, 21, 30].
            List<uint> ids = new List<uint>();
            ids.Add(waveform.y_axis);
            foreach (MEMBER member in waveform.members)
            {
                if (!ids.Contains(member.@ref.id))
                {
                    ids.Add(member.@ref.id);
                }
            }
            this.GetDataItemId(waveform.x_values, ids);
            this.GetDataItemId(waveform.y_values, ids);
            this.GetDataItemId(waveform.key_x_values, ids);
            this.GetDataItemId(waveform.key_y_values, ids);
            return ids;
        }

        /// <summary>
        /// データアイテムリストから参照するアイテムのIDを取得します。
        /// </summary>
        /// <param name="items">データアイテム一覧。</param>
        /// <param name="ids">取得したアイテムIDを追加するリスト。</param>
        private void GetDataItemId(DATA_ITEM[] items, List<uint> ids)
        {
            if (items != null && items.Length > 0)
            {
                foreach (DATA_ITEM item in items)
                {
                    // Only REFERENCE entries name another item, and their data field holds that
                    // item's id, cast to uint; other entry types are skipped.
                    if (item.type == DataItemType.REFERENCE && !ids.Contains((uint)item.data))
                    {
                        ids.Add((uint)item.data);
                    }
                }
            }
        }

        /// <summary>
        /// Waveformの情報からViewModelを作成します。
        /// </summary>
        /// <param name="graph">Graph。</param>
        /// <param name="waveform">Waveform。</param>
        /// <param name="childItems">Waveformの参照先を含む、Graph以下のアイテム一覧。</param>
        /// <returns>WaveformのViewModel。</returns>
        private EddlWaveformViewModel CreateWaveformViewModel(IGraph graph, IWaveform waveform, IItemBaseInformation[] childItems)
        {
            // Yの時軸を取得
            IAxis axis = null;
            // The Y axis is the first child with the waveform's y_axis id; axis stays null if none
            // is found or the match is not an IAxis.
            foreach (IItemBaseInformation child in childItems)
            {
                if (child.id == waveform.y_axis)
                {
                    axis = child as IAxis;
                    break;
                }
            }
            // Memberの情報を取得
            List<IVariable> members = new List<IVariable>();
            List<IVariable> x_values = new List<IVariable>();
            List<IVariable> y_values = new List<IVariable>();
            List<IVariable> key_x_values = new List<IVariable>();
            List<IVariable> key_y_values = new List<IVariable>();
            foreach (MEMBER member in waveform.members)
            {
                foreach (IItemBaseInformation child in childItems)
                {
                    if (child.id == member.@ref.id)
                    {
                        // A matching child that is not an IVariable is added as null, keeping one
                        // entry per match.
                        members.Add(child as IVariable);
                    }
                }
            }
            // 各Waveform.Valuesから値を取得する
            this.GetWaveformVariables(waveform.x_values, childItems, x_values, waveform.number_of_points);
            // X and Y values are passed number_of_points; the key value lists pass 0, which never
            // stops a scan early.
            this.GetWaveformVariables(waveform.y_values, childItems, y_values, waveform.number_of_points);
            this.GetWaveformVariables(waveform.key_x_values, childItems, key_x_values,0);
            this.GetWaveformVariables(waveform.key_y_values, childItems, key_y_values,0);

            EddlWaveformViewModel viewModel = new EddlWaveformViewModel();
            // Returns null when EddlWaveformViewModel.Create reports failure, and Load then skips
            // this waveform.
            if (viewModel.Create(graph, waveform, axis, members, x_values,y_values, key_x_values,key_y_values))
            {
                return viewModel;
            }
            return null;
        }

        /// <summary>
        /// Waveformのプロパティ情報から、変数を取得する。
        /// </summary>
        /// <param name="items">変数で検索する要素一覧。</param>
        /// <param name="childItems">変数一覧を格納する項目。</param>
        /// <param name="values">取得した変数を追加するリスト。</param>
        private void GetWaveformVariables(DATA_ITEM[] items, IItemBaseInformation[] childItems, List<IVariable> values, uint number_of_points)
        {
            // items is null when the waveform defines no such values.
            if (items == null)
            {
                return;
            }
            foreach (DATA_ITEM item in items)
            {
                if (item.type == DataItemType.REFERENCE)
                {
                    foreach (IItemBaseInformation child in childItems)
                    {
                        if (child.id == (uint)item.data)
                        {
                            values.Add(child as IVariable);
                            // The break ends only the scan of childItems for the current
                            // reference; the outer loop still adds later references. Example with
                            // number_of_points 2 and references A, B, C each matching one child: A
                            // gives count 1, B gives 2 and stops its scan, C still gives 3.
                            if (0 < number_of_points && number_of_points <= values.Count)
                            {
                                break;
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// 指定したアイテム情報を取得します。
        /// </summary>
        /// <param name="itemIds">アイテムIDの一覧。</param>
        /// <param name="callbackAction">IItemBaseInformation取得時に実行するメソッド。</param>
        private void GetItemBaseInformation(uint[] itemIds, Action<IItemBaseInformation[]> callbackAction = null)
        {
            // nullチェック
            if (this.MainFrame == null)
            {
                // Only MainFrame is checked, yet the request goes through MainFrameAdaptor; a view
                // model without a main frame fails here.
                throw new ArgumentNullException("mainFrame");
            }
            
            //　IDからアイテム情報を要求する。
            this.MainFrameAdaptor.ReadItemInfoFunc.ReadEddlItemInformation(itemIds,(items)=>{
                // callbackAction receives the items exactly as the reader delivers them.
                callbackAction(items);
            });
        }

        /// <summary>
        /// Display(グラフ)に必要な情報を作成します。
        /// </summary>
        private void CreateDisplayGraph()
        {
            // 波形情報がない場合は、Displayを表示しない
            if (this.waveformViewModels == null || this.waveformViewModels.Count() <= 0)
            {
                // With no waveform view models nothing is shown: IsLoaded is not set here, so
                // StartTimer creates no timer, and no change is raised.
                this.display = null;
                return;
            }

            this.display = new DisplayGraph();
            this.display.Label = this.graphItem.label;
            // Width and height come from the graph item through ConvertToEddlSize; CycleTime below
            // is fixed and separate from the graph's cycle_time, which drives the polling timer.
            this.display.Width = ChartDisplayExtention.ConvertToEddlSize(this.graphItem.width);
            this.display.Height = ChartDisplayExtention.ConvertToEddlSize(this.graphItem.height);
            this.display.CycleTime = 1000; // 値は1000/60未満にならないようにする

            // Axis
            this.display.EedllXAxis = new DisplayEeddlAxis();
            if (this.XAxis != null)
            {
                this.display.EedllXAxis.Label = this.XAxis.label;
                // The max value is shown only when HasValidMaxValue holds, and the min value only
                // when HasValidMinValue holds; NaN means no value is set.
                this.display.EedllXAxis.MaxValue = IAxisUtility.HasValidMaxValue(XAxis)?IAxisUtility.ToRoundValue(this.XAxis.max_value):double.NaN;
                this.display.EedllXAxis.MinValue = IAxisUtility.HasValidMinValue(XAxis) ? IAxisUtility.ToRoundValue(this.XAxis.min_value) : double.NaN;
                // scaling is cast straight to AxisScaling, so the numeric values of both must line
                // up.
                this.display.EedllXAxis.Scaling = (AxisScaling)this.XAxis.scaling;
                this.display.EedllXAxis.Unit = this.XAxis.constant_unit;
            }
            else
            {
                // Without an X axis the display gets an empty, unitless linear axis with NaN
                // bounds.
                this.display.EedllXAxis.Label = "";
                this.display.EedllXAxis.MaxValue = double.NaN;
                this.display.EedllXAxis.MinValue = double.NaN;
                this.display.EedllXAxis.Scaling = AxisScaling.LINEAR;
                this.display.EedllXAxis.Unit = "";
            }

            // Waveform
            foreach (var item in this.waveformViewModels)
           {
               // Each waveform adds its prepared DisplayWaveform, in the same order as
               // waveformViewModels.
               this.display.EeddlWaveSources.Add(item.DisplayWaveform);
           }

            // Setting IsLoaded is what lets StartTimer create the timer.
            IsLoaded = true;
            (this.MainFrame as Fdt.Dtm.Infrastructure.UserInterface.IWpfUiBaseFunction).LocatedKeyWordParameter(false);

            // Because the Display setter does not notify, this raise is what makes the view bind
            // to the new graph.
            this.RaiseDisplayChanged();
        }

        /// <summary>
        /// 指定したメンバー情報のコピーを作成します。
        /// </summary>
        /// <param name="member">コピーするメンバー情報。</param>
        private MEMBER CopyChartMember(MEMBER member)
        {
            // Returns null when the member or its reference is null; otherwise the reference is a
            // new DESC_REF, so changing the copy's ref leaves the original alone.
            if (member != null && member.@ref != null)
            {
                MEMBER result = new MEMBER();
                result.desc = member.desc;
                result.evaled = member.evaled;
                result.help = member.help;
                result.name = member.name;
                result.@ref = new DESC_REF()
                {
                    id = member.@ref.id,
                    type = member.@ref.type
                };
                return result;
            }
            return null;
        }

        #endregion

        #region |--IPageActive

        /// <summary>
        /// アクティブ時に呼び出します。
        /// </summary>
        public virtual void OnActive()
        {
            if (this.display != null)
            {
                this.display.OnActive();
            }
        }

        /// <summary>
        /// 非アクティブ時に呼び出します。
        /// </summary>
        public virtual void OnDeactive()
        {
            // Deactivation disposes first: the timer stops and exit actions run before the display
            // is told.
            this.Dispose();
            if (this.display != null)
            {
                this.display.OnDeactive();
            }
        }

        #endregion

        /// <summary>
        /// StartTimer does nothing until the display has been built or while a timer is already
        /// running; the return value is true in every case.
        /// </summary>
        public override bool Upload(bool all_parameter = true)
        {
            /* When view re-showing, timer stops where view hide. Start timer again.
             * */
            this.StartTimer();
            return true;
        }

        #region 更新処理

        /// <summary>
        /// A null field means polling is off; StopTimer clears it so a later StartTimer builds a
        /// fresh timer.
        /// </summary>
        protected Timer timer = null;

        private void StartTimer()
        {
            if(IsLoaded && this.timer == null)
            {
                this.timer = new Timer(this.TimerCallback);
                // First tick after 1000 ms, then every cycle_time ms; System.Threading.Timer
                // treats a period of 0 as a single tick.
                this.timer.Change(1000, this.graphItem.cycle_time);
            }
        }

        private void StopTimer()
        {
            if(this.timer != null)
            {
                // Disposing stops further ticks from being scheduled.
                this.timer.Dispose();
            }
            this.timer = null;
        }

        /// <summary>
        /// Runs on a thread-pool thread for each tick: refresh actions first, then the device read,
        /// then Display.OnRefresh once the read has been applied.
        /// </summary>
        protected void TimerCallback(Object state)
        {
            this.ExecuteRefreshActions(() =>
            {
                // 値を更新
                UploadVariablesFromDevice((r) =>
                {
                    if (Display != null) Display.OnRefresh();
                });
            });
        }

        /// <summary>
        /// Collects the variable view models of all five item lists of every waveform, requests the
        /// readable ones by symbol name, writes the returned values back, refreshes each item and
        /// then calls OnUploaded.
        /// </summary>
        private bool UploadVariablesFromDevice(Action<bool> OnUploaded)
        {
            List<EddlNumericVariableViewModel> varViewModels = new List<EddlNumericVariableViewModel>();
            if (this.waveformViewModels != null && this.waveformViewModels.Count > 0)
            {
                foreach (var waveform in this.waveformViewModels)
                {
                    if (waveform != null)
                    {
                        Action<List<EddlWaveformItemViewModel>, List<EddlNumericVariableViewModel>> add = (src, target) =>
                        {
                            if (src != null && src.Count > 0)
                            {
                                foreach (var item in src)
                                {
                                    if (item.Variable != null) target.Add(item.Variable);
                                }
                            }
                        };
                        // Entries are not de-duplicated, so a variable view model appearing in
                        // several lists is reset and requested once per appearance.
                        add(waveform.Items, varViewModels);
                        add(waveform.XItems, varViewModels);
                        add(waveform.YItems, varViewModels);
                        add(waveform.KeyXItems, varViewModels);
                        add(waveform.KeyYItems, varViewModels);
                    }
                }
            }

            List<string> requests = new List<string>();
            foreach (var varViewModel in varViewModels)
            {
                if (varViewModel != null)
                {
                    var vVM = (EddlVariableViewModelBase)varViewModel;
                    // Only variables whose Handling includes the Read flag are polled; their
                    // values are reset before the request goes out.
                    if ((vVM.Handling & Welbetor.Dds.Hart.Handling.Read) != 0)
                    {
                        vVM.ResetValues();
                        requests.Add(vVM.SymName);
                    }
                }
            }
            // The read is started on a task and this method returns true at once; if no variable
            // is readable, no request is sent and OnUploaded, and with it Display.OnRefresh, is
            // not called.
            Task.Factory.StartNew(() =>
            {
                if (requests != null && requests.Count > 0)
                {
                    this.MainFrameAdaptor.ReadItemValueFunc.GetItemValue(requests, (responses, responseCodes, deviceStatuses, commError) =>
                    {
                        foreach (var varViewModel in varViewModels)
                        {
                            if (varViewModel != null)
                            {
                                var vVM = (EddlVariableViewModelBase)varViewModel;
                                // Variables missing from responses keep whatever ResetValues left
                                // in them.
                                if (responses.ContainsKey(vVM.SymName))
                                {
                                    varViewModel.ItemValue = responses[vVM.SymName];
                                }
                            }
                        }

                        // マスク・内容更新
                        if (this.waveformViewModels != null && this.waveformViewModels.Count > 0)
                        {
                            foreach(var waveform in this.waveformViewModels)
                            {
                                if (waveform != null)
                                {
                                    Action<List<EddlWaveformItemViewModel>> update = items =>
                                    {
                                        // Item Upload calls run only after every returned value
                                        // has been written.
                                        if (items != null && items.Count > 0) foreach (var item in items) item.Upload();
                                    };
                                    update(waveform.Items);
                                    update(waveform.XItems);
                                    update(waveform.YItems);
                                    update(waveform.KeyXItems);
                                    update(waveform.KeyYItems);
                                }
                            }
                        }

                        // OnUploaded is passed true in this path.
                        if (OnUploaded != null) OnUploaded(true);

                    }, false);
                }
            });
            return true;
        }

        #endregion

        #region IDisposable メンバー

        /// <summary>
        /// リソースの解放を行います。
        /// </summary>
        public override void Dispose()
        {
            // The timer is stopped before the exit actions run, so no new ticks are scheduled;
            // before Load the waveform list is null and no exit actions run.
            this.StopTimer();
            this.ExecuteExitActions();

            base.Dispose();
        }

        #endregion

        #region アクション定義をまとめて実施

        /// <summary>
        /// 各Waveformで定義された初期化アクションをまとめて実行する。
        /// </summary>
        /// <param name="callbackaction">上記アクションがDeviceとの通信が必要な場合、コールバックメソッドとして
        /// 意図した順序で実行される</param>
        public void ExecuteInitActions(Action callbackaction)
        {
            // Action ids from all waveforms are merged by CollectActions and run in one
            // ExcuteActions call; with no waveforms the callback runs at once, so Load's chain
            // still continues.
            if (this.waveformViewModels != null && this.waveformViewModels.Count > 0)
            {
                List<uint> actions = new List<uint>();
                foreach (var waveform in this.waveformViewModels)
                {
                    this.CollectActions(waveform.InitActions, ref actions);
                }
                this.ExcuteActions(actions.ToArray(), callbackaction);
            }
            else
            {
                if (callbackaction != null)
                {
                    callbackaction();
                }
            }
        }

        /// <summary>
        /// 各Waveformで定義された更新アクションをまとめて実行する。
        /// </summary>
        /// <param name="callBack">上記アクションなどが全て実行された際に呼ばれる処理</param>
        public void ExecuteRefreshActions(Action callBack)
        {
            if (this.waveformViewModels != null && this.waveformViewModels.Count > 0)
            {
                List<uint> actions = new List<uint>();
                foreach (var waveform in this.waveformViewModels)
                {
                    // Same scheme for refresh actions; callBack continues with the device read in
                    // TimerCallback.
                    this.CollectActions(waveform.RefreshActions, ref actions);
                }
                this.ExcuteActions(actions.ToArray(), callBack);
            }
            else
            {
                if (callBack != null)
                {
                    callBack();
                }
            }
        }

        /// <summary>
        /// 各Waveformで定義されたExitアクションをまとめて実行する。
        /// </summary>
        public void ExecuteExitActions()
        {
            if (this.waveformViewModels != null && this.waveformViewModels.Count > 0)
            {
                List<uint> actions = new List<uint>();
                foreach (var waveform in this.waveformViewModels)
                {
                    this.CollectActions(waveform.ExitActions, ref actions);
                }
                // No callback is passed because nothing follows the exit actions.
                this.ExcuteActions(actions.ToArray(), null);
            }
        }

        #endregion
    }
}
