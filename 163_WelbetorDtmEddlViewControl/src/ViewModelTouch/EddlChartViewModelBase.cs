namespace Welbetor.Dtm.EddlViewControl.ViewModelTouch
{
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using Fdt.Dtm.Infrastructure.UserInterface;
    using Welbetor.Dds.Hart;
    using System.Windows.Controls;
    using System.Threading;
    using System.Threading.Tasks;
    using Welbetor.Dtm.EddlViewControl.Common;
    using Welbetor.Dtm.EddlViewControl.ViewModels;
    using Welbetor.Dtm.EddlViewControl.ViewModels.Extentions;
    using Welbetor.Dtm.EddlViewControl.Views;
    using Fdt.Dtm.Infrastructure.DtmMessages;
    using System.Windows;

    /// <summary>
    /// Drives a chart page: it loads the chart's device-description tree, has a subclass build the
    /// display, runs the sources' init, refresh and exit actions, and polls the device on timers.
    /// Load chains PreCreateChart, CreateChart and PostCreateChart through callbacks started with
    /// BeginInvoke. PreCreateChart stores the tree that LoadDDInfo builds into the chartDDInfo
    /// field. After the init actions, the axes are bound and two timers start: one runs refresh
    /// actions, reads the device and uploads to Display, and the other only redraws. OnActive
    /// starts both timers; OnDeactive stops them and runs exit actions through Dispose.
    /// </summary>
    public abstract class EddlChartViewModelBase : EddlEnhancedViewModelBase, IPageActive
    {
        /// <summary>
        /// Null until PreCreateChart's callback assigns the tree built by LoadDDInfo; CreateChart
        /// builds no display while it is null.
        /// </summary>
        protected ChartDDInfo chartDDInfo;

        /// <summary>
        /// Returns true at once. The three creation steps finish later on other threads, so the
        /// result does not mean the display exists yet.
        /// </summary>
        public override bool Load()
        {
            PreCreateChart((bool r1) =>
            {
                CreateChart((bool r2) =>
                {
                    PostCreateChart((bool r3) => { return; });
                    return;
                });
                return;
            });

            return true;
        }

        protected virtual void UpdateSourceAxis(Action onUpdated)
        {
            // Get all Y-axes
            if (chartDDInfo != null)
            {
                // Collects the y_axis id of every source that has a source item; sources whose
                // Source is null are skipped. When there are no ids, or no chartDDInfo, onUpdated
                // runs immediately without any device read.
                var axesIds = chartDDInfo.Sources.Where(src => src.Source != null).Select(src => src.Source.y_axis).ToArray();
                if ((axesIds != null) && (axesIds.Length > 0))
                {
                    RefreshUnitRelation(axesIds,
                        () =>
                        {
                            this.GetItemBaseInformation(axesIds,
                                (axesItems) =>
                                {
                                    // Each source takes the axis whose id equals its y_axis. Items
                                    // that are not IAxis are ignored, and a source with no
                                    // matching item keeps its previous Axis.
                                    foreach (var chsrc in this.chartDDInfo.Sources)
                                    {
                                        foreach (var ax in axesItems)
                                        {
                                            if (ax is IAxis)
                                            {
                                                if ((chsrc.Source != null) && (ax.id == chsrc.Source.y_axis))
                                                {
                                                    chsrc.Axis = ax as IAxis;
                                                }
                                            }
                                        }
                                    }

                                    if (onUpdated != null)
                                    {
                                        onUpdated();
                                    }
                                });
                        });
                }
                else
                {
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
        /// Requires MainFrame and throws ArgumentNullException otherwise. The item information read
        /// through MainFrameAdaptor is handed to callbackAction when the read completes.
        /// </summary>
        protected virtual void GetItemBaseInformation(uint[] itemIds, Action<IItemBaseInformation[]> callbackAction = null)
        {
            if (this.MainFrame == null)
            {
                throw new ArgumentNullException("mainFrame");
            }

            MainFrameAdaptor.ReadItemInfoFunc.ReadEddlItemInformation(itemIds, (items) =>
            {
                callbackAction(items);
            });
        }

        #region Create Charts

        protected virtual void PreCreateChart(Action<bool> onPreCreated)
        {
            // Builds the tree from chartItem, which Create(ref, ref) set, and stores it in the
            // field before signalling; the signal always passes true.
            LoadDDInfo(chartItem, (r, chartinfo) =>
            {
                chartDDInfo = chartinfo;

                // Execute callback action
                if (onPreCreated != null)
                {
                    // BeginInvoke runs the next step on a thread-pool thread, so CreateChart does
                    // not run inside the loader's callback.
                    onPreCreated.BeginInvoke(true, null, null);
                }
            });
        }

        protected virtual void CreateChart(Action<bool> onCreated)
        {
            // CreateDisplayChart is called only when the tree has loaded, and onCreated is told
            // whether Display now exists.
            if (chartDDInfo != null)
            {
                CreateDisplayChart();
            }

            if (onCreated != null)
            {
                onCreated.BeginInvoke((this.Display != null), null, null);
            }
        }

        protected virtual void PostCreateChart(Action<bool> onPostCreated)
        {
            // Nothing is started when no display was created. Otherwise the init actions run
            // first, and only after they complete are the axes bound, UpdateAxes called and both
            // timers started.
            if (this.Display != null)
            {
                ExecuteInitActions(() =>
                 {
                     // The axis work runs on a separate asynchronous delegate instead of inside
                     // the action callback.
                     new Action(() =>
                     {
                         UpdateSourceAxis(() =>
                         {
                             if (this.Display != null)
                             {
                                 this.Display.UpdateAxes();
                             }

                             StartTimer();
                             StartRefreshUITimer();
                         });

                         return;
                     }).BeginInvoke(null, null);

                     return;
                 });
            }

            // onPostCreated is signalled right away and does not wait for the init actions or the
            // timers.
            if (onPostCreated != null)
            {
                onPostCreated.BeginInvoke(true, null, null);
            }
        }

        #endregion

        /// <summary>
        /// Values reach the chart through the timer path in TimerCallback; this override does
        /// nothing and reports success.
        /// </summary>
        public override bool Upload(bool all_parameter = true)
        {
            return true;
        }

        #region IPageActive

        /// <summary>
        /// The flag is set before the timers are started, because StartTimer and
        /// StartRefreshUITimer do nothing while isActvated is false. Both also check for an
        /// existing timer, so calling OnActive twice does not start a second pair.
        /// </summary>
        public virtual void OnActive()
        {
            if (this.Display != null)
            {
                this.Display.OnActive();
            }

            this.isActvated = true;
            StartTimer();
            StartRefreshUITimer();
        }

        /// <summary>
        /// The flag is cleared first so the timers are not restarted. Dispose then stops both
        /// timers and runs the exit actions before the display is told it is inactive.
        /// </summary>
        public virtual void OnDeactive()
        {
            this.isActvated = false;
            Dispose();

            if (this.Display != null)
            {
                this.Display.OnDeactive();
            }
        }

        #endregion

        #region IDisposable

        /// <summary>
        /// Both timers are stopped before the exit actions so no new refresh cycle starts after
        /// them; base.Dispose runs last.
        /// </summary>
        public override void Dispose()
        {
            StopTimer();
            StopRefreshUITimer();
            ExecuteExitActions();

            base.Dispose();
        }

        #endregion

        #region Refresh UI timer

        /// <summary>
        /// Poll period in milliseconds, taken from the chart's cycle_time with a floor of 1000. A
        /// cycle_time of 500 gives 1000, 2500 gives 2500, and no chart item gives 1000.
        /// </summary>
        protected virtual long GetTimerCycleTime()
        {
            long cycletm = 1000;
            if (chartItem != null)
            {
                cycletm = chartItem.cycle_time;
            }

            if (cycletm <= 1000)
            {
                return 1000;
            }
            return cycletm;
        }

        protected virtual long GetTimerDelay()
        {
            // if refresh actions exist, delay for 1s
            long delay = GetTimerCycleTime();
            // With refresh actions the first tick comes after 1000 ms, whatever the period;
            // without them it waits one full period. For example, a cycle_time of 3000 with
            // refresh actions fires first after 1 s and then every 3 s.
            if ((this.Display != null) && (this.Display.RefreshActions != null) && (this.Display.RefreshActions.Length > 0))
            {
                delay = 1000;
            }

            if (delay <= 1000)
            {
                return 1000;
            }
            return delay;
        }

        protected void StartTimer()
        {
            // Creates the poll timer only when the page is loaded and active and no timer is
            // running; otherwise the call does nothing.
            if (this.IsLoaded && this.isActvated && (this.timer == null))
            {
                this.timer = new Timer(TimerCallback);
                this.timer.Change(GetTimerDelay(), GetTimerCycleTime());
                refreshTimerCount++;
            }
        }

        protected void StopTimer()
        {
            if (this.timer != null)
            {
                // The count is decremented only when a timer existed. The field is cleared in
                // either case so StartTimer can create a new one.
                refreshTimerCount--;
                this.timer.Dispose();
            }

            this.timer = null;
        }

        /// <summary>
        /// Same scheme as the poll period but with a floor of 2000 ms: a cycle_time of 1500 gives
        /// 2000, and 4000 gives 4000.
        /// </summary>
        protected virtual long GetRefreshUITimerCycleTime()
        {
            long cycletm = 2000;
            if (chartItem != null)
            {
                cycletm = chartItem.cycle_time;
            }

            if (cycletm <= 2000)
            {
                return 2000;
            }
            return cycletm;
        }

        protected virtual long GetRefreshUITimerDelay()
        {
            // if refresh actions exist, delay for 2s
            long delay = GetRefreshUITimerCycleTime();
            // With refresh actions the first redraw comes after 2000 ms; otherwise it comes after
            // one redraw period.
            if ((this.Display != null) && (this.Display.RefreshActions != null) && (this.Display.RefreshActions.Length > 0))
            {
                delay = 2000;
            }

            if (delay <= 2000)
            {
                return 2000;
            }

            return delay;
        }

        protected void StartRefreshUITimer()
        {
            // Uses the same guards as StartTimer: loaded, active and no redraw timer running.
            if (this.IsLoaded && this.isActvated && (this.timerRefresh == null))
            {
                this.timerRefresh = new Timer(RefreshChartUITest);
                this.timerRefresh.Change(GetRefreshUITimerDelay(), GetRefreshUITimerCycleTime());
            }
        }

        protected void StopRefreshUITimer()
        {
            if (this.timerRefresh != null)
            {
                this.timerRefresh.Dispose();
            }

            this.timerRefresh = null;
        }

        #endregion

        private void RefreshChartUITest(object state)
        {
            // This runs on a timer thread, so Display is read once and checked for null.
            var display = this.Display;
            if (display != null)
            {
                display.RefreshUI();
            }
        }

        /// <summary>
        /// Shared by all instances; it is raised when a poll timer starts and lowered when one is
        /// stopped.
        /// </summary>
        private static int refreshTimerCount;

        #region Refresh from device

        /// <summary>
        /// Runs one poll cycle: the refresh actions, then the device read, then a redraw. The
        /// redraw happens only when ReadValueFromDevice calls back, which it does only if it sent a
        /// request.
        /// </summary>
        protected virtual void TimerCallback(object state)
        {
            this.ExecuteRefreshActions(() =>
            {
                ReadValueFromDevice((r) =>
                {
                    if (this.Display != null)
                    {
                        this.Display.RefreshUI();
                    }
                });
            });
        }

        // if all-read return true, else return false
        protected virtual bool ReadValueFromDevice(Action<bool> OnUploaded)
        {
            // Returns false without calling OnUploaded when there is no display or the page is not
            // loaded.
            if ((this.Display == null) || (!this.IsLoaded))
            {
                return false;
            }

            var varViewModels = this.Display.Variables;
            var requests = new List<string>();

            foreach (var varViewModel in varViewModels)
            {
                if (varViewModel != null)  // for null property
                {
                    var tViewModel = varViewModel;
                    // Only variables whose Handling includes the Read flag are requested. Their
                    // values are reset first, and their SymName is the key used by both the
                    // request and the response map.
                    if ((tViewModel.Handling & Welbetor.Dds.Hart.Handling.Read) == Welbetor.Dds.Hart.Handling.Read)
                    {
                        tViewModel.ResetValues();
                        requests.Add(tViewModel.SymName);
                    }
                }
            }

            // The device read runs on a task, so this method returns true as soon as it is queued,
            // before any value arrives. If no variable was readable, the task sends nothing and
            // OnUploaded is not called.
            Task.Factory.StartNew(() =>
            {
                if ((requests != null) && (requests.Count > 0))
                {
                    this.MainFrameAdaptor.ReadItemValueFunc.GetItemValue(requests, 
                        (responses, responseCodes, deviceStatuses, commError) =>
                    {
                        // The read counts as successful when there is no error object or the error
                        // is not a communication error.
                        var success = ((commError == null) || !commError.IsCommunicationError);

                        // record uploading time
                        DateTime updateTime = DateTime.Now;

                        if (success)
                        {
                            foreach (var varViewModel in varViewModels)
                            {
                                if (varViewModel != null)  // for null property
                                {
                                    var tViewModel = varViewModel;

                                    // Variables missing from the responses keep the value reset
                                    // before the request. All values from one read share the same
                                    // updateTime passed to Display.Upload.
                                    if (responses.ContainsKey(tViewModel.SymName))
                                    {
                                        varViewModel.ItemValue = responses[tViewModel.SymName];
                                    }
                                }
                            }

                            if (this.Display != null)
                            {
                                this.Display.Upload(updateTime);
                            }
                        }

                        // Also called on failure, with false, so TimerCallback redraws even when
                        // the read failed.
                        if (OnUploaded != null)
                        {
                            OnUploaded(success);
                        }
                    }, false);
                }
            });

            return true;
        }

        #endregion

        #region Do Actions

        public void ExecuteInitActions(Action callbackaction)
        {
            // The display's init actions are copied through CollectActions, which drops repeated
            // ids, and ExcuteActions then runs them with callbackaction. Without init actions the
            // callback runs straight away. The refresh and exit variants below follow the same
            // pattern.
            if ((this.Display != null) && (this.Display.InitActions != null) && (this.Display.InitActions.Length > 0))
            {
                var actions = new List<uint>();
                CollectActions(this.Display.InitActions, ref actions);
                ExcuteActions(actions.ToArray(), callbackaction);
            }
            else
            {
                if (callbackaction != null)
                {
                    callbackaction();
                }
            }
        }

        public void ExecuteRefreshActions(Action callback)
        {
            if ((this.Display != null) && (this.Display.RefreshActions != null) && (this.Display.RefreshActions.Length > 0))
            {
                var actions = new List<uint>();
                CollectActions(this.Display.RefreshActions, ref actions);
                ExcuteActions(actions.ToArray(), callback);
            }
            else
            {
                if (callback != null)
                {
                    callback();
                }
            }
        }

        public void ExecuteExitActions()
        {
            if ((this.Display != null) && (this.Display.ExitActions != null) && (this.Display.ExitActions.Length > 0))
            {
                var actions = new List<uint>();
                CollectActions(this.Display.ExitActions, ref actions);
                // Exit actions are started with no callback, so Dispose does not wait for them to
                // finish.
                ExcuteActions(actions.ToArray(), null);
            }
        }

        #endregion

        #region Refresh DD info

        /// <summary>
        /// Resolves the chart in two device reads. The first reads the items the chart's members
        /// refer to and keeps the sources, gathering each y_axis id and each variable op_id. After
        /// the y-axes' unit relation is refreshed, the second read fetches those axes and
        /// variables, and one SourceDDInfo per source is built with its axis and variables. The
        /// finished tree goes to onLoaded with true. The local chartDDInfo here is separate from
        /// the field of the same name.
        /// </summary>
        protected virtual void LoadDDInfo(IChart chart, Action<bool, ChartDDInfo> onLoaded)
        {
            var sourceItemIds = new List<uint>();

            // get Chart objects
            var chartDDInfo = new ChartDDInfo(chart, null);
            chartDDInfo.Sources = new List<SourceDDInfo>();
            var requests = new List<uint>();
            if ((chart.members != null) && (chart.members.Length > 0))
            {
                foreach (var mem in chart.members)
                {
                    sourceItemIds.Add(mem.@ref.id);
                    requests.Add(mem.@ref.id);
                }
            }

            GetItemBaseInformation(requests.ToArray(), (baseItems) =>
            {
                var sourceRequests = new List<uint>();
                var yAxesIds = new List<uint>();

                // get Source objects
                var sourceItems = new List<ISource>();
                // The chart's member ids drive the outer loop, which keeps sources in member
                // order; read items that are not ISource are dropped.
                foreach (var sid in sourceItemIds)
                {
                    foreach (var bi in baseItems)
                    {
                        if (bi.id == sid)
                        {
                            var sc = bi as ISource;
                            if (sc != null)
                            {
                                sourceItems.Add(sc);
                                sourceRequests.Add(sc.y_axis);
                                yAxesIds.Add(sc.y_axis);

                                // get variable sets
                                foreach (var vm in sc.members)
                                {
                                    sourceRequests.Add(vm.@ref.op_id);
                                }
                            }
                        }
                    }
                }

                RefreshUnitRelation(yAxesIds.ToArray(), () =>
                {
                    GetItemBaseInformation(sourceRequests.ToArray(), (childItems) =>
                    {
                        foreach (var srcItem in sourceItems)
                        {
                            // The MEMBER that referenced this source supplies its desc and help.
                            // The source id came from chart.members, so a matching entry exists.
                            var memberInfo = chart.members.First<MEMBER>(m => m.@ref.id == srcItem.id);

                            if (memberInfo != null)
                            {
                                // Get the Source
                                var srcInfo = new SourceDDInfo(srcItem, memberInfo);

                                // Get variable list
                                srcInfo.Variables = new List<VariableDDInfo>();

                                // Add the source
                                chartDDInfo.Sources.Add(srcInfo);

                                // Only the first item whose id equals the source's y_axis is taken
                                // as its axis; the axis is null if that item is not an IAxis.
                                foreach (var info in childItems)
                                {
                                    if (info.id == srcItem.y_axis)
                                    {
                                        // Get the axis
                                        srcInfo.Axis = info as IAxis;
                                        break;
                                    }
                                }

                                // Variables are added in the source's member order, each with the
                                // OP_MEMBER that referenced it; read items that are not IVariable
                                // are skipped.
                                foreach (var vm in srcItem.members)
                                {
                                    foreach (var bi in childItems)
                                    {
                                        if ((bi.id == vm.@ref.op_id) && (bi is IVariable))
                                        {
                                            // Get the VAR
                                            var varInfo = new VariableDDInfo(bi as IVariable, vm);

                                            // Add the variables
                                            srcInfo.Variables.Add(varInfo);
                                        }
                                    }
                                }
                            }
                        }

                        if (onLoaded != null)
                        {
                            onLoaded(true, chartDDInfo);
                        }
                    });
                });
            });
        }

        protected virtual void RefreshUnitRelation(uint[] itemIds = null, Action callbackAction = null)
        {
            // With no ids, the callback runs at once and no request is sent. MainFrame is checked
            // only when there is something to refresh.
            if ((itemIds == null) || (itemIds.Length == 0))
            {
                callbackAction();
                return;
            }

            if (this.MainFrame == null)
            {
                throw new ArgumentNullException("mainFrame");
            }

            // update units
            MainFrameAdaptor.RefreshUnitRelationFunc.RefreshUnitRelation(itemIds, () =>
            {
                callbackAction();
            });
        }

        #endregion

        public abstract DisplayChartViewModelBase Display { get; }

        protected abstract void CreateDisplayChart();

        protected IChart chartItem;
        protected MASKS masks;

        public override void Create(ref IWpfEddlCommunicateFunction _mainFrame, ref ContentControl _view)
        {
            base.Create(ref _mainFrame, ref _view);

            // The item behind this view model must be an IChart and anything else throws, so later
            // code can rely on chartItem.
            this.chartItem = BaseItem as IChart;
            if (this.chartItem == null)
            {
                throw new ArgumentNullException("IChart");
            }

            // masks information
            if (this.chartItem.masks != null)
            {
                // Only attr_avail is copied into a new MASKS; a chart without masks leaves masks
                // null.
                this.masks = new MASKS();
                this.masks.attr_avail = this.chartItem.masks.attr_avail;
            }
            else
            {
                this.masks = null;
            }
        }

        protected Timer timer;
        /// <summary>
        /// Set by OnActive and cleared by OnDeactive; both timers start only while it is true.
        /// </summary>
        private bool isActvated = false;

        protected Timer timerRefresh;
    }// end EddlChartViewModelBase class
}
