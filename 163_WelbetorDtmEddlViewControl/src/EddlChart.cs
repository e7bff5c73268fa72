/*
 * Drives an EDDL chart view model: it loads the chart's DD description asynchronously, builds the
 * display, runs device actions and polls values on timers. Load starts a callback chain of
 * PreCreateChart, CreateChart and PostCreateChart, and LoadDDInfo resolves chart members to
 * sources, axes and variables through the main frame adaptor. When init actions and an axis
 * refresh finish, isInitDone is set and two thread-pool timers start: one runs refresh actions,
 * reads variables and redraws, the other only redraws. Both need the page loaded and active;
 * OnDeactive stops them and OnActive restarts them.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Fdt.Dtm.Infrastructure.UserInterface;
using Welbetor.Dds.Hart;
using Welbetor.Dtm.EddlViewControl.Common;
using Welbetor.Dtm.EddlViewControl.ViewModels.Extentions;
using System.Windows.Controls;
using System.Threading.Tasks;
using System.Threading;

namespace Welbetor.Dtm.EddlViewControl
{
    /// <summary>
    /// Represents an EDDL Chart View model.
    /// </summary>
    public abstract class EddlChartViewModelBase : EddlEnhancedViewModelBase, IPageActive
    {
        /// <summary>
        /// Set in Create from BaseItem. Its members feed LoadDDInfo, and its cycle_time sets both
        /// timer periods.
        /// </summary>
        protected IChart chartItem;
        /// <summary>
        /// Holds only attr_avail copied from the chart's masks, or null when the chart has none.
        /// </summary>
        protected MASKS masks;
        /// <summary>
        /// Set by PreCreateChart when LoadDDInfo completes; CreateDisplayChart runs only when it is
        /// non-null.
        /// </summary>
        protected ChartDDInfo chartDDInfo;

        /// <summary>
        /// True between OnActive and OnDeactive. StartTimer and StartRefreshUITimer do nothing
        /// while it is false.
        /// </summary>
        private bool isActvated = false;
        /// <summary>
        /// Volatile because it is set on a background thread at the end of the init chain and read
        /// in OnActive. OnActive starts the device timer only once it is true.
        /// </summary>
        private volatile bool isInitDone = false;
        /// <summary>
        /// Device polling timer. It is null while stopped, which is how StartTimer tells that none
        /// is running.
        /// </summary>
        protected Timer timer = null;
        /// <summary>
        /// Static, so it is shared by every chart instance; StartTimer raises it and StopTimer
        /// lowers it.
        /// </summary>
        private static int refreshTimerCount = 0;

        /// <summary>
        /// UI redraw timer, separate from the device timer. OnActive starts it even before the init
        /// chain has finished.
        /// </summary>
        protected Timer timerRefresh = null;
        
        /// <summary>
        /// Display Chart View Model instance
        /// </summary>
        public abstract DisplayChartViewModelBase Display { get; }

        protected abstract void CreateDisplayChart();

        /// <summary>
        /// Creates this view model.
        /// </summary>
        /// <param name="_mainFrame">A wpf frame of DTM.</param>
        /// <param name="_view">A view of this view model.</param>
        public override void Create(ref IWpfEddlCommunicateFunction _mainFrame, ref ContentControl _view)
        {
            base.Create(ref _mainFrame, ref _view);

            // A base item that is not an IChart is rejected here, so later members can rely on
            // chartItem being non-null.
            chartItem = BaseItem as IChart;
            if (chartItem == null)
            {
                throw new ArgumentNullException("IChart");
            }

            // Only attr_avail is copied, into a new MASKS.
            if (chartItem.masks != null)
            {
                masks = new MASKS();
                masks.attr_avail = chartItem.masks.attr_avail;
            }
            else
            {
                masks = null;
            }
        }

        /// <summary>
        /// Load this view model.
        /// Returns true if view model is loaded successfully, otherwise false.
        /// </summary>
        /// <returns></returns>
        public override bool Load()
        {
            // Each step invokes the next asynchronously, so Load returns true before the DD info,
            // the display or the timers exist. The result flags passed along the chain are not
            // checked.
            PreCreateChart((r1) =>               
            {
                CreateChart((r2) =>
                {
                    PostCreateChart((r3) => { });
                });                
            });

            return true;
        }

        /// <summary>
        /// Fetches unit relations and axis items again for every source's y axis and assigns each
        /// axis to the sources that point at it, then calls onUpdated. With no chart info, or no
        /// source that has a Source, onUpdated runs at once on the calling thread.
        /// </summary>
        protected virtual void UpdateSourceAxis(Action onUpdated)
        {
            if (chartDDInfo != null)
            {
                var axesIds = chartDDInfo.Sources.Where(src => src.Source != null).Select(src => src.Source.y_axis).ToArray();

                if (axesIds != null && axesIds.Length > 0)
                {
                    // Unit relations are refreshed before the axis items are read, the same order
                    // LoadDDInfo uses.
                    RefreshUnitRelation(axesIds, () =>
                    {
                        GetItemBaseInformation(axesIds, (axesItems) =>
                        {
                            foreach (var src in chartDDInfo.Sources)
                            {
                                foreach (var axis in axesItems)
                                {
                                    // Only items that are IAxis are assigned. A source whose axis
                                    // id comes back as another kind of item keeps the axis it
                                    // already had.
                                    if ((axis is IAxis) && src.Source != null && axis.id == src.Source.y_axis)
                                    {
                                        src.Axis = axis as IAxis;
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
        /// Reads item information for itemIds through the main frame adaptor and passes it to
        /// callbackAction. Throws when no main frame is set.
        /// </summary>
        protected virtual void GetItemBaseInformation(uint[] itemIds, Action<IItemBaseInformation[]> callbackAction = null)
        {
            if (MainFrame == null)
            {
                throw new ArgumentNullException("mainFrame");
            }

            MainFrameAdaptor.ReadItemInfoFunc.ReadEddlItemInformation(itemIds, (items) =>
            {
                callbackAction(items);
            });
        }

        /// <summary>
        /// LoadDDInfo's result flag is ignored; onPreCreated always receives true.
        /// </summary>
        protected virtual void PreCreateChart(Action<bool> onPreCreated)
        {
            LoadDDInfo(chartItem, (r, chartinfo) => 
            {
                chartDDInfo = chartinfo;
                
                if (onPreCreated != null)
                {
                    // BeginInvoke queues the next step on a thread-pool thread instead of running
                    // it inside the adaptor's callback.
                    onPreCreated.BeginInvoke(true, null, null);
                }
            });
        }

        /// <summary>
        /// The display is built only when chart info was loaded. onCreated receives whether Display
        /// exists after this step.
        /// </summary>
        protected virtual void CreateChart(Action<bool> onCreated)
        {
            if (chartDDInfo != null)
            {
                CreateDisplayChart();
            }
            
            if (onCreated != null)
            {
                onCreated.BeginInvoke(Display != null, null, null);
            }
        }

        /// <summary>
        /// Without a display, init actions and timers are skipped and only onPostCreated fires.
        /// Otherwise the steps run in order: init actions, then an asynchronous axis refresh, then
        /// Display.UpdateAxes, then isInitDone and the timers.
        /// </summary>
        protected virtual void PostCreateChart(Action<bool> onPostCreated)
        {
            if (Display != null)
            {
                ExecuteInitActions(() => 
                {
                    // Runs the axis refresh on a thread-pool thread rather than inside the init
                    // actions' completion callback.
                    new Action(() =>
                    {
                        UpdateSourceAxis(() =>
                        {
                            if (Display != null)
                            {
                                Display.UpdateAxes(); 
                            }
                            // Set before the timers start. If the page is not active yet,
                            // StartTimer does nothing here, and a later OnActive starts the timer
                            // because it sees the flag.
                            isInitDone = true;
                            StartTimer();
                            StartRefreshUITimer();
                        }); 
                    }).BeginInvoke(null, null);
                });
            }


            // onPostCreated fires at once with true; it does not wait for the init chain above.
            if (onPostCreated != null)
            {
                onPostCreated.BeginInvoke(true, null, null);
            }
        }

        public override bool Upload(bool all_parameter = true)
        {
            return true;
        }

        /// <summary>
        /// The device timer waits for isInitDone, but the UI redraw timer starts regardless, so
        /// redraws can begin before the first device read.
        /// </summary>
        public virtual void OnActive()
        {
            if (Display != null)
            {
                Display.OnActive();
            }

            isActvated = true;

            if (isInitDone)
            {
                StartTimer();
            }
            StartRefreshUITimer();
        }

        public virtual void OnDeactive()
        {
            isActvated = false;

            // Deactivating stops both timers through Dispose. Activating again restarts the UI
            // refresh timer, and the device read timer once the init chain has finished.
            Dispose();

            if (Display != null)
            {
                Display.OnDeactive();
            }
        }

        public override void Dispose()
        {
            StopTimer();
            StopRefreshUITimer();
            base.Dispose();
        }

        /// <summary>
        /// The chart's cycle_time, raised to at least 1000 ms. For example, 500 gives 1000 and 2500
        /// gives 2500. 1000 is also used when there is no chart item.
        /// </summary>
        protected virtual long GetTimerCycleTime()
        {
            long defaultCycle = 1000;

            if (chartItem != null)
            {
                defaultCycle = chartItem.cycle_time;
            }

            if (defaultCycle <= 1000)
            {
                return 1000;
            }

            return defaultCycle;
        }

        /// <summary>
        /// Due time of the first device tick: 1000 ms when any refresh actions exist, otherwise one
        /// full cycle. For example, with cycle_time 5000 and refresh actions, the first tick comes
        /// at 1000 ms and later ones every 5000 ms.
        /// </summary>
        protected virtual long GetTimerDelay()
        {
            long sourceRefreshTime = GetTimerCycleTime();
            if (Display != null && Display.RefreshActions != null && Display.RefreshActions.Length > 0)
            {
                sourceRefreshTime = 1000;
            }
            
            if (sourceRefreshTime <= 1000)
            {
                return 1000;
            }

            return sourceRefreshTime;
        }

        /// <summary>
        /// Creates the timer only when the view model is loaded, active and has no timer running.
        /// Change takes the due time and period in milliseconds.
        /// </summary>
        protected void StartTimer()
        {
            if (IsLoaded && isActvated && timer == null)
            {
                timer = new Timer(TimerCallback);
                timer.Change(GetTimerDelay(), GetTimerCycleTime());
                refreshTimerCount++;
            }   
        }

        protected void StopTimer()
        {            
            if (timer != null)
            {
                refreshTimerCount--;
                timer.Dispose();
            }

            timer = null;
        }
           
        /// <summary>
        /// Same rule as GetTimerCycleTime with a 2000 ms floor. For example, cycle_time 1500 gives
        /// 2000 and 3000 gives 3000.
        /// </summary>
        protected virtual long GetRefreshUITimerCycleTime()
        {
            long defaultCycle = 2000;

            if (chartItem != null)
            {
                defaultCycle = chartItem.cycle_time;
            }

            if (defaultCycle <= 2000)
            {
                return 2000;
            }

            return defaultCycle;
        }

        /// <summary>
        /// The first redraw comes after 2000 ms when refresh actions exist, otherwise after one UI
        /// cycle.
        /// </summary>
        protected virtual long GetRefreshUITimerDelay()
        {
            long sourceRefreshTime = GetRefreshUITimerCycleTime();

            if (Display != null && Display.RefreshActions != null && Display.RefreshActions.Length > 0)
            {
                sourceRefreshTime = 2000;
            }

            if (sourceRefreshTime <= 2000)
            {
                return 2000;
            }

            return sourceRefreshTime;
        }

        protected void StartRefreshUITimer()
        {
            if (IsLoaded && isActvated && timerRefresh == null)
            {
                timerRefresh = new Timer(RefreshChartUITest);
                timerRefresh.Change(GetRefreshUITimerDelay(), GetRefreshUITimerCycleTime());
            }
        }

        protected void StopRefreshUITimer()
        {
            if (timerRefresh != null)
            {
                timerRefresh.Dispose();
            }

            timerRefresh = null;
        }
        
        /// <summary>
        /// This runs on a thread-pool thread and does nothing until Display exists.
        /// </summary>
        private void RefreshChartUITest(object state)
        {
            // Display is read once so the null check and the call use the same instance.
            var display = Display;
            if (display != null)
            {
                display.RefreshUI();
            }
        }

        /// <summary>
        /// On each tick, refresh actions run first, then readable variables are read, then the
        /// display redraws. The timer keeps firing on its period whether or not the previous chain
        /// has finished.
        /// </summary>
        protected virtual void TimerCallback(object state)
        {
            ExecuteRefreshActions(() => 
            {
                ReadValueFromDevice((r) => 
                {
                    if (Display != null)
                    {
                        Display.RefreshUI();
                    }
                });
            });
        }

        /// <summary>
        /// Returns false without reading when there is no display or the view model is not loaded.
        /// Otherwise it returns true once the read is queued, before any value arrives.
        /// </summary>
        protected virtual bool ReadValueFromDevice(Action<bool> OnUploaded)
        {
            if (Display == null || !IsLoaded)
            {
                return false;
            }

            List<EddlVariableViewModelBase> varViewModels = Display.Variables;
            List<string> requests = new List<string>();

            foreach (var var in varViewModels)
            {
                if (var != null)
                {
                    var item = var;

                    // Only variables with the READ handling flag are requested. Their values are
                    // reset first, and their SymName is the request key.
                    if ((item.Handling & Handling.READ) != 0)
                    {
                        item.ResetValues();
                        requests.Add(item.SymName);
                    }
                }               
            }

            // The request is sent from a task. If no variable is readable, nothing is sent and
            // OnUploaded is not called, so that tick does not redraw.
            Task.Factory.StartNew(() =>
            {
                if (requests != null && requests.Count > 0)
                {
                    MainFrameAdaptor.ReadItemValueFunc.GetItemValue(requests, (responses, responseCodes, deviceStatuses, commError) =>
                    {
                        // On a communication error no value is written and Display.Upload is
                        // skipped. OnUploaded is still called, with false, and TimerCallback
                        // redraws either way.
                        if (commError == null || !commError.IsCommunicationError)
                        {
                            // One timestamp, taken after the response arrives, is passed to
                            // Display.Upload for all values of this read.
                            DateTime cur_time = DateTime.Now;
                            foreach (var var in varViewModels)
                            {
                                if (var != null)
                                {
                                    var item = var;

                                    // Variables missing from responses keep the values that were
                                    // reset before the request.
                                    if (responses.ContainsKey(item.SymName))
                                    {
                                        var.ItemValue = responses[item.SymName];
                                    }
                                }
                            }

                            if (Display != null)
                            {
                                Display.Upload(cur_time);
                            }

                        }

                        if (OnUploaded != null)
                        {
                            OnUploaded(commError == null || !commError.IsCommunicationError);
                        }
                    }, false);
                }
            });

            return true;
        }

        /// <summary>
        /// Runs the merged init action ids and then callbackaction. With no display or no init
        /// actions, the callback runs at once.
        /// </summary>
        public void ExecuteInitActions(Action callbackaction)
        {
            if (Display != null && Display.InitActions != null && Display.InitActions.Length > 0)
            {
                List<uint> actionList = new List<uint>();
                CollectActions(Display.InitActions, ref actionList);
                ExcuteActions(actionList.ToArray(), callbackaction);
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
        /// Same pattern for refresh actions, which TimerCallback runs before each device read.
        /// </summary>
        public void ExecuteRefreshActions(Action callback)
        {
            if (Display != null && Display.RefreshActions != null && Display.RefreshActions.Length > 0)
            {
                List<uint> actionList = new List<uint>();
                CollectActions(Display.RefreshActions, ref actionList);
                ExcuteActions(actionList.ToArray(), callback);
            }
            else
            {
                if (callback != null)
                {
                    callback();
                }
            }
        }

        /// <summary>
        /// Runs the merged exit action ids with no completion callback, and does nothing when there
        /// are none.
        /// </summary>
        public void ExecuteExitActions()
        {
            if (Display != null && Display.ExitActions != null && Display.ExitActions.Length > 0)
            {
                List<uint> actionList = new List<uint>();
                CollectActions(Display.ExitActions, ref actionList);
                ExcuteActions(actionList.ToArray(), null);
            }
        }

        #region DD Information

        /// <summary>
        /// Resolves the chart in two adaptor reads. The first reads the chart members and keeps
        /// those that are ISource. The second reads the axis and variable items those sources
        /// reference, after the unit relations of their y axes are refreshed. The local chartDDInfo
        /// shadows the field; PreCreateChart sets the field from the callback.
        /// </summary>
        protected virtual void LoadDDInfo(IChart chart, Action<bool, ChartDDInfo> onLoaded)
        {
            List<uint> sourceItemIds = new List<uint>();
            ChartDDInfo chartDDInfo = new ChartDDInfo(chart) { Sources = new List<SourceDDInfo>() };
            List<uint> memberItemIds = new List<uint>();

            if (chart.members != null && chart.members.Length > 0)
            {
                foreach (var member in chart.members)
                {
                    // Both lists get the same ids: sourceItemIds sets the order of the matching
                    // pass, and memberItemIds is sent to the adaptor.
                    sourceItemIds.Add(member.@ref.id);
                    memberItemIds.Add(member.@ref.id);
                }
            }


            GetItemBaseInformation(memberItemIds.ToArray(), (baseItems) =>
            {
                List<uint> sourceRequests = new List<uint>();
                List<uint> yAxisRequests = new List<uint>();
                List<ISource> sourceItems = new List<ISource>();

                foreach (var id in sourceItemIds)
                {
                    foreach (var item in baseItems)
                    {
                        if (item.id == id)
                        {
                            ISource srcItem = item as ISource;
                            if (srcItem != null)
                            {
                                sourceItems.Add(srcItem);
                                // The y axis id goes into both lists: sourceRequests fetches the
                                // axis item, and yAxisRequests drives the unit relation refresh.
                                sourceRequests.Add(srcItem.y_axis);
                                yAxisRequests.Add(srcItem.y_axis);

                                foreach (var op_member in srcItem.members)
                                {
                                    sourceRequests.Add(op_member.@ref.op_id);
                                }
                            }
                        }
                    }
                }

                RefreshUnitRelation(yAxisRequests.ToArray(), () =>
                {
                    GetItemBaseInformation(sourceRequests.ToArray(), (childItems) =>
                    {
                        foreach (var srcItem in sourceItems)
                        {
                            // Pairs the source with the chart member that references it; that
                            // member's desc and help take precedence over the source's own.
                            MEMBER member = chart.members.First((m) => m.@ref.id == srcItem.id);

                            if (member != null)
                            {
                                SourceDDInfo srcinfo = new SourceDDInfo(srcItem, member) { Variables = new List<VariableDDInfo>() };
                                chartDDInfo.Sources.Add(srcinfo);

                                foreach (var axis in childItems)
                                {
                                    // The first child item whose id matches the y axis is cast to
                                    // IAxis. A non-axis item with that id leaves Axis null.
                                    if (axis.id == srcItem.y_axis)
                                    {
                                        srcinfo.Axis = axis as IAxis;

                                        break;
                                    }
                                }

                                foreach (var op_member in srcItem.members)
                                {
                                    foreach (var item in childItems)
                                    {
                                        // Only IVariable items become VariableDDInfo entries. Each
                                        // keeps its operand member for label and help, in the
                                        // order of the source's members.
                                        if (item.id == op_member.@ref.op_id && item is IVariable)
                                        {
                                            srcinfo.Variables.Add(new VariableDDInfo(item as IVariable, op_member));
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

        /// <summary>
        /// Refreshes unit relations for itemIds through the adaptor, then runs callbackAction. With
        /// null or empty ids, the callback runs immediately and the main frame is not checked.
        /// </summary>
        protected virtual void RefreshUnitRelation(uint[] itemIds = null, Action callbackAction = null)
        {
            if (itemIds == null || itemIds.Length == 0)
            {
                callbackAction();
                return;
            }

            if (MainFrame == null)
            {
                throw new ArgumentNullException("mainFrame");
            }

            MainFrameAdaptor.RefreshUnitRelationFunc.RefreshUnitRelation(itemIds, ()=>{callbackAction();});
        }
        #endregion
    }

    /// <summary>
    /// Chart DD Info
    /// </summary>
    public class ChartDDInfo
    {
        public MEMBER MemberInfo { get; private set; }
        public IChart Chart { get; private set; }
        public List<SourceDDInfo> Sources { get; set; }

        /// <summary>
        /// Throws on a null chart so Label and Help can read Chart without checks; the member is
        /// optional. LoadDDInfo builds it without a member, so the chart's own label and help are
        /// used there.
        /// </summary>
        public ChartDDInfo(IChart chart, MEMBER memberInfo = null)
        {
            if (chart == null)
            {
                throw new ArgumentNullException("chart");
            }

            Chart = chart;
            MemberInfo = memberInfo;
        }

        /// <summary>
        /// The member's desc wins unless the member is null or the desc is null or whitespace;
        /// otherwise the chart label is returned.
        /// </summary>
        public string Label
        {
            get
            {
                if (MemberInfo == null || string.IsNullOrWhiteSpace(MemberInfo.desc))
                {
                    return Chart.label;
                }
                else
                {
                    return MemberInfo.desc;
                }
            }
        }

        public string Help
        {
            get
            {
                if (MemberInfo == null || string.IsNullOrWhiteSpace(MemberInfo.help))
                {
                    return Chart.help;
                }
                else
                {
                    return MemberInfo.help;
                }
            }
        }
    }


    /// <summary>
    /// Source DD Info
    /// </summary>
    public class SourceDDInfo
    {
        public MEMBER MemberInfo { get; set; }
        public ISource Source { get; set; }
        /// <summary>
        /// Set in LoadDDInfo and replaced by UpdateSourceAxis. Stays null when no IAxis with the
        /// source's y_axis id is returned.
        /// </summary>
        public IAxis Axis { get; set; }

        /// <summary>
        /// Filled by LoadDDInfo with one entry per IVariable that the source's members reference.
        /// </summary>
        public List<VariableDDInfo> Variables { get; set; }

        /// <summary>
        /// Source is required. The member, when given, supplies desc and help that replace the
        /// source's label and help unless blank.
        /// </summary>
        public SourceDDInfo(ISource source, MEMBER memberInfo = null)
        {
            if (source == null)
            {
                throw new ArgumentNullException("source");
            }

            Source = source;
            MemberInfo = memberInfo;
        }

        public string Label
        {
            get
            {
                if (MemberInfo == null || string.IsNullOrWhiteSpace(MemberInfo.desc))
                {
                    return Source.label;
                }
                else
                {
                    return MemberInfo.desc;
                }
            }
        }

        public string Help
        {
            get
            {
                if (MemberInfo == null || string.IsNullOrWhiteSpace(MemberInfo.help))
                {
                    return Source.help;
                }
                else
                {
                    return MemberInfo.help;
                }
            }
        }        
    }


    /// <summary>
    /// Variable DD Info
    /// </summary>
    public class VariableDDInfo
    {
        public OP_MEMBER MemberInfo { get; set; }
        public IVariable Variable { get; set; }

        /// <summary>
        /// Variable is required. The operand member, when given, supplies desc and help that
        /// replace the variable's label and help unless blank.
        /// </summary>
        public VariableDDInfo(IVariable variable, OP_MEMBER memberInfo = null)
        {
            if (variable == null)
            {
                throw new ArgumentNullException("variable");
            }

            Variable = variable;
            MemberInfo = memberInfo;
        }

        public string Label
        {
            get
            {
                if (MemberInfo == null || string.IsNullOrWhiteSpace(MemberInfo.desc))
                {
                    return Variable.label;
                }
                else
                {
                    return MemberInfo.desc;
                }
            }
        }

        public string Help
        {
            get
            {
                if (MemberInfo == null || string.IsNullOrWhiteSpace(MemberInfo.help))
                {
                    return Variable.help;
                }
                else
                {
                    return MemberInfo.help;
                }
            }
        }
    }    
}
