/*
 * Builds a chart view model for a graph item. It resolves the graph's x axis and waveforms from
 * item IDs, builds one EddlWaveformViewModel per waveform, assembles a DisplayGraph and then polls
 * the device on a timer. Loading is a chain of asynchronous callbacks. A first item-information
 * read yields the axis and waveform items, and a second read yields each waveform's axes and
 * variables. Init actions then run and the y axes are refreshed before the timer starts. Each
 * timer tick runs refresh actions, reads the readable variables by symbolic name and pushes their
 * values into the waveform items before redrawing. Create must run before Load, since Load reads
 * graphItem.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using Welbetor.Dds.Hart;
using Welbetor.Dtm.EddlViewControl.ViewModels.Extentions;

namespace Welbetor.Dtm.EddlViewControl
{
    /// <summary>
    /// Implements IPageActive so page activation reaches the display; deactivation also disposes
    /// the model, which stops polling.
    /// </summary>
    public class EddlGraphViewModel : EddlEnhancedViewModelBase, IPageActive
    {
        private IGraph graphItem;
        private IAxis XAxis = null;
        /// <summary>
        /// Holds a new MASKS carrying only attr_avail from the graph's masks, or null when the
        /// graph has none.
        /// </summary>
        private MASKS masks;
        /// <summary>
        /// Member IDs of the graph, in member order; results of the first read are matched against
        /// these to find the waveform items.
        /// </summary>
        private List<uint> waveformItemIds;
        /// <summary>
        /// Waveform items found by the first read, in waveformItemIds order; each one becomes the
        /// input for one waveform view model.
        /// </summary>
        private List<IWaveform> waveformItems;
        /// <summary>
        /// Holds only the view models whose Create succeeded; the display, the timer callback and
        /// the action runners all read this list.
        /// </summary>
        private List<EddlWaveformViewModel> waveformViewModels;

        /// <summary>
        /// Only attaches the item; Create must still run before Load.
        /// </summary>
        public static Fdt.Dtm.Infrastructure.IEddlBaseItem CreateInstance(Welbetor.Dds.Hart.IItemBaseInformation _item)
        {
            EddlGraphViewModel viewModel =  new EddlGraphViewModel();
            viewModel.BaseItem = _item;
            return viewModel;
        }

        private DisplayGraph display;
        public DisplayGraph Display
        {
            get
            {
                return display;
            }
            set
            {
                display = value;
            }
        }

        private void RaiseDisplayChanged()
        {
            this.OnPropertyChanged("Display");
        }

        public override void Create(ref Fdt.Dtm.Infrastructure.UserInterface.IWpfEddlCommunicateFunction _mainFrame, ref System.Windows.Controls.ContentControl _view)
        {
            base.Create(ref _mainFrame, ref _view);

            // Throws when the item is not a graph, because Load and the timer use graphItem
            // without further checks.
            graphItem = BaseItem as IGraph;
            if (graphItem == null)
            {
                throw new ArgumentNullException("IGraph");
            }

            if (graphItem.masks != null)
            {
                masks = new MASKS();
                masks.attr_avail = graphItem.masks.attr_avail;
            }
            else
                masks = null;            
        }

        /// <summary>
        /// Returns true at once. The view models, the display and the timer are produced later by
        /// the nested callbacks, so Display may still be null when this returns.
        /// </summary>
        public override bool Load()
        {
            waveformItemIds = new List<uint>();
            waveformItems = new List<IWaveform>();
            waveformViewModels = new List<EddlWaveformViewModel>();
            List<uint> itemIds = new List<uint>();
            foreach (MEMBER member in graphItem.members)
            {
                waveformItemIds.Add(member.@ref.id);
                itemIds.Add(member.@ref.id);
            }
            // The x-axis ID goes out in the same request as the members, so a single read covers
            // both.
            itemIds.Add(graphItem.x_axis);
            
            GetItemBaseInformation(itemIds.ToArray(), (baseItems)=>{
                // Takes the first result whose ID equals x_axis; XAxis stays null if that item is
                // not an IAxis, and CreateDisplayGraph then falls back to an unlabelled linear
                // axis.
                foreach (IItemBaseInformation child in baseItems)
                {
                    if (child.id == graphItem.x_axis)
                    {
                        XAxis = child as IAxis;
                        break;
                    }
                }

                List<uint> childitemsIds = new List<uint>();
                // Walks in member order, so waveforms keep the graph's member order; results that
                // are not IWaveform, such as the x axis, are ignored. Child IDs are concatenated
                // per waveform, so an ID shared by two waveforms is requested twice.
                foreach (uint waveformItemId in waveformItemIds)
                {
                    foreach (IItemBaseInformation child in baseItems)
                    {
                        if (child.id == waveformItemId && child is IWaveform)
                        {
                            IWaveform waveformItem = child as IWaveform;
                            waveformItems.Add(waveformItem);
                            childitemsIds.AddRange(GetWaveformChildItemsIds(waveformItem));
                        }
                    }
                }
                // The second read fetches the y axis and referenced variables of every waveform at
                // once; each view model then picks its own items out of the combined result.
                GetItemBaseInformation(childitemsIds.ToArray(), (childItems) =>
                {
                    foreach (IWaveform waveformItem in waveformItems)
                    {
                        EddlWaveformViewModel waveformViewModel = CreateWaveformViewModel(graphItem, waveformItem, childItems);
                        if (waveformViewModel != null)
                        {
                            waveformViewModels.Add(waveformViewModel);
                        }
                    }

                    // The display is built before the init actions run, so IsLoaded is already
                    // true when StartTimer runs at the end of the chain.
                    CreateDisplayGraph();
                    ExecuteInitActions(() =>
                    {
                        // The axis refresh and the timer start run through the delegate's
                        // BeginInvoke on a thread-pool thread, so this callback returns without
                        // waiting for the axis read.
                        new Action(() =>
                        {
                            this.UpdateSourceAxis(() =>
                            {
                                StartTimer();
                            });

                        }).BeginInvoke(null,null);
                    });
                    
                });
            });

            return true;
        }

        /// <summary>
        /// Re-reads each waveform's y axis and hands the fresh IAxis to its view model, then calls
        /// onUpdated. When no waveform has a y axis, every view model gets null instead; with no
        /// waveforms, onUpdated runs directly. For example, y axes 10, 10 and 12 give the request
        /// [10, 10, 12], and both waveforms on axis 10 receive the same returned item.
        /// </summary>
        private void UpdateSourceAxis(Action onUpdated)
        {
            if (waveformViewModels.Count > 0)
            {
                uint[] axisIds = waveformViewModels.Where(src => src.YAxis != null).Select(src => src.YAxis.id).ToArray();
                if (axisIds != null && axisIds.Length > 0)
                {
                    GetItemBaseInformation(axisIds, (IItemBaseInformation[] axesItems) =>
                    {
                        foreach (EddlWaveformViewModel waveformViewModel in waveformViewModels)
                        {
                            foreach (IItemBaseInformation axisBase in axesItems)
                            {
                                if (waveformViewModel.YAxis != null && axisBase is IAxis && axisBase.id == waveformViewModel.YAxis.id)
                                {
                                    waveformViewModel.UpdateYAxis(axisBase as IAxis);
                                }
                            }
                        }

                        if (onUpdated != null)
                        {
                            onUpdated();
                        }
                    });
                }
                else
                {
                    foreach (EddlWaveformViewModel waveformViewModel in waveformViewModels)
                    {
                        waveformViewModel.UpdateYAxis(null);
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
        /// Collects, without duplicates, the IDs a waveform needs: its y axis first, then its
        /// member references, then the references in its x, y, key-x and key-y values. For example,
        /// y_axis 10, members 20 and 21, x_values referencing 30 and y_values referencing 20 give
        /// [10, 20, 21, 30].
        /// </summary>
        private List<uint> GetWaveformChildItemsIds(IWaveform waveform)
        {            
            List<uint> itemIds = new List<uint>();
            itemIds.Add(waveform.y_axis);

            foreach (MEMBER member in waveform.members)
            {
                if (!itemIds.Contains(member.@ref.id))
                {
                    itemIds.Add(member.@ref.id);
                }
            }

            GetDataItemId(waveform.x_values, itemIds);
            GetDataItemId(waveform.y_values, itemIds);
            GetDataItemId(waveform.key_x_values, itemIds);
            GetDataItemId(waveform.key_y_values, itemIds);
            return itemIds;
        }

        /// <summary>
        /// Appends only REFERENCE data items, whose data holds an item ID; other types carry no ID
        /// and are skipped. A null or empty array adds nothing.
        /// </summary>
        private void GetDataItemId(DATA_ITEM[] items,List<uint> ids)
        {
            if (items != null && items.Length > 0)
            {
                foreach (DATA_ITEM item in items)
                {
                    if (item.type == DataItemType.REFERENCE && !ids.Contains((uint)item.data))
                    {
                        ids.Add((uint)item.data);
                    }
                }
            }
        }

        /// <summary>
        /// Sorts the combined child items into the waveform's y axis and five variable lists by
        /// matching IDs. Returns null when EddlWaveformViewModel.Create rejects them, so Load
        /// leaves that waveform out.
        /// </summary>
        private EddlWaveformViewModel CreateWaveformViewModel(IGraph graph, IWaveform waveform, IItemBaseInformation[] childItems)
        {
            IAxis yAxis = null;
            // yAxis stays null when no child has the waveform's y_axis ID.
            foreach(IItemBaseInformation itemBase in childItems)
            {
                if(itemBase.id == waveform.y_axis)
                {
                    yAxis = itemBase as IAxis;
                    break;
                }
            }

            List<IVariable> memberVariables = new List<IVariable>();
            List<IVariable> xAxisConstVariables = new List<IVariable>();
            List<IVariable> yAxisConstVariables = new List<IVariable>();
            List<IVariable> keyXAxisConstVariables = new List<IVariable>();
            List<IVariable> keyYAxisConstVariables = new List<IVariable>();

            foreach (MEMBER member in waveform.members)
            {
                foreach (IItemBaseInformation itemBase in childItems)
                {
                    if (itemBase.id == member.@ref.id)
                    {
                        memberVariables.Add(itemBase as IVariable);
                    }
                }
            }

            // Only the x and y value lists pass number_of_points; the key lists use the default of
            // zero.
            GetWaveformVariables(waveform.x_values, childItems, xAxisConstVariables, waveform.number_of_points);
            GetWaveformVariables(waveform.y_values, childItems, yAxisConstVariables, waveform.number_of_points);
            GetWaveformVariables(waveform.key_x_values, childItems, keyXAxisConstVariables);
            GetWaveformVariables(waveform.key_y_values, childItems, keyYAxisConstVariables);

            EddlWaveformViewModel viewModel = new EddlWaveformViewModel();
            if (viewModel.Create(graph, waveform, yAxis, memberVariables, xAxisConstVariables, yAxisConstVariables, keyXAxisConstVariables, keyYAxisConstVariables))
            {
                return viewModel;
            }

            return null;
        }

        /// <summary>
        /// Appends, in item order, the child whose ID matches each REFERENCE data item. A
        /// number_of_points of zero means no cap; when it is positive, the scan of childItems for
        /// the current item stops once values holds that many entries.
        /// </summary>
        private void GetWaveformVariables(DATA_ITEM[] items, IItemBaseInformation[] childItems, List<IVariable> values, uint number_of_points = 0)
        {
            // items is null when the waveform defines no such values.
            if (items == null)
            {
                return;
            }
            foreach(DATA_ITEM item in items)
            {
                if (item.type == DataItemType.REFERENCE)
                {
                    foreach (IItemBaseInformation child in childItems)
                    {
                        if (child.id == (uint)item.data)
                        {
                            values.Add(child as IVariable);

                            if(number_of_points > 0 && values.Count >= number_of_points)
                            {
                                break;
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Every item-information read goes through the main frame adaptor, and the callback
        /// receives the items asynchronously. Throws when no main frame is set.
        /// </summary>
        private void GetItemBaseInformation(uint[] itemIds, Action<IItemBaseInformation[]> callbackAction = null)
        {
            if (this.MainFrame == null)
            {
                throw new ArgumentNullException("mainFrame");
            }

            this.MainFrameAdaptor.ReadItemInfoFunc.ReadEddlItemInformation(itemIds, (items) =>
            {
                callbackAction(items);
            });
        }

        /// <summary>
        /// Leaves Display null and IsLoaded untouched when no waveform view model was built, so
        /// StartTimer never creates the timer. Otherwise it sizes the chart from the graph's width
        /// and height, adds each waveform's DisplayWaveform in order, marks the model loaded and
        /// notifies the view.
        /// </summary>
        private void CreateDisplayGraph()
        {
            if (waveformViewModels == null || waveformViewModels.Count() <= 0)
            {
                this.display = null;
                return;
            }
            this.display = new DisplayGraph();
            this.display.Label = graphItem.label;

            display.Width = ChartDisplayExtention.ConvertToEddlSize(graphItem.width);
            display.Height = ChartDisplayExtention.ConvertToEddlSize(graphItem.height);
            // The display's cycle time is fixed at 1000 ms; polling uses graphItem.cycle_time
            // separately in StartTimer.
            display.CycleTime = 1000;

            this.display.EedllXAxis = new DisplayEeddlAxis();

            if (XAxis != null)
            {
                display.EedllXAxis.Label = XAxis.label;
                // MaxValue is guarded by HasValidMaxValue and MinValue by HasValidMinValue. Each
                // bound is NaN when its guard fails.
                display.EedllXAxis.MaxValue = (Common.IAxisUtility.HasValidMaxValue(XAxis))? Common.IAxisUtility.ToRoundValue(XAxis.max_value) : double.NaN;
                display.EedllXAxis.MinValue = (Common.IAxisUtility.HasValidMinValue(XAxis)) ? Common.IAxisUtility.ToRoundValue(XAxis.min_value) : double.NaN;
                // Cast directly, so each scaling code maps to the AxisScaling member with the same
                // numeric value.
                display.EedllXAxis.Scaling = (AxisScaling)XAxis.scaling;
                display.EedllXAxis.Unit = XAxis.constant_unit;
            }
            else
            {
                // Without an x axis the chart gets empty text, NaN bounds and linear scaling.
                display.EedllXAxis.Label = "";
                display.EedllXAxis.MaxValue = double.NaN;
                display.EedllXAxis.MinValue = double.NaN;
                display.EedllXAxis.Scaling = AxisScaling.LINEAR;
                display.EedllXAxis.Unit = "";
            }

            foreach (EddlWaveformViewModel wavefom in waveformViewModels)
            {
                this.display.EeddlWaveSources.Add(wavefom.DisplayWaveform);
            }
            // IsLoaded is set only here, after the sources are added, so StartTimer cannot start
            // polling an empty chart.
            IsLoaded = true;
            this.RaiseDisplayChanged();
        }
        
        private MEMBER CopyChartMember(MEMBER member)
        {
            if (member != null && member.@ref != null)
            {
                MEMBER temp = new MEMBER();
                temp.desc = member.desc;
                temp.evaled = member.evaled;
                temp.help = member.help;
                temp.name = member.name;
                temp.@ref = new DESC_REF()
                {
                    id = member.@ref.id,
                    type = member.@ref.type
                };

                return temp;
            }

            return null;
        }

        /// <summary>
        /// Forwards activation to the display only; it does not restart a timer that OnDeactive
        /// stopped.
        /// </summary>
        public virtual void OnActive()
        {
            if (display != null)
            {
                display.OnActive();
            }
        }

        /// <summary>
        /// Disposes before notifying the display, so the timer is stopped and the exit actions are
        /// sent before the display hears of deactivation.
        /// </summary>
        public virtual void OnDeactive()
        {
            this.Dispose();
            if (display != null)
            {
                display.OnDeactive();
            }
        }

        /// <summary>
        /// Uploading means starting the poll, and values arrive on timer ticks. This does nothing
        /// before loading has finished or while a timer is already running.
        /// </summary>
        public override bool Upload(bool all_parameter = true)
        {
            this.StartTimer();
            return true;
        }

        #region Timer

        /// <summary>
        /// Null when not polling; StartTimer and StopTimer use null as the running flag.
        /// </summary>
        protected System.Threading.Timer timer = null;

        private void StartTimer()
        {
            if (IsLoaded && timer == null)
            {
                timer = new System.Threading.Timer(TimerCallback);
                // The first tick comes after 1000 ms, then one every graphItem.cycle_time ms. For
                // example, a cycle_time of 500 gives ticks at 1.0 s, 1.5 s and 2.0 s.
                timer.Change(1000, this.graphItem.cycle_time);
            }
        }

        private void StopTimer()
        {
            if (timer != null)
            {
                timer.Dispose();
            }
            timer = null;
        }

        /// <summary>
        /// Runs on a timer thread each cycle: refresh actions first, then the device read, then
        /// Display.OnRefresh once the values have been applied.
        /// </summary>
        protected void TimerCallback(object state)
        {
            this.ExecuteRefreshActions(() =>
            {
                this.UploadVariablesFromDevice((r) =>
                    {
                        if (this.Display != null)
                        {
                            this.Display.OnRefresh();
                        }
                    });
            });
        }
        #endregion

        /// <summary>
        /// Gathers the numeric variables from each waveform's five item lists, resets and requests
        /// only those with the READ handling flag, and sends the request on a new task. Returns
        /// true at once, and OnUploaded runs from the response callback. When no variable is
        /// readable, no request is sent and OnUploaded is never called, so that tick does not
        /// refresh the display.
        /// </summary>
        private bool UploadVariablesFromDevice(Action<bool> OnUploaded)
        {
            List<EddlNumericVariableViewModel> varViewModels = new List<EddlNumericVariableViewModel>();

            if (waveformViewModels != null && waveformViewModels.Count > 0)
            {
                foreach (EddlWaveformViewModel waveform in waveformViewModels)
                {
                    if (waveform != null)
                    {
                        Action<List<EddlWaveformItemViewModel>,List<EddlNumericVariableViewModel>> ReadFromWaveformItem = (srcItems, targetItems) =>
                        {
                            if (srcItems != null && srcItems.Count > 0)
                            {
                                foreach (EddlWaveformItemViewModel item in srcItems)
                                {
                                    if (item.Variable != null)
                                    {
                                        targetItems.Add(item.Variable);
                                    }
                                }
                            }
                        };

                        ReadFromWaveformItem(waveform.Items, varViewModels);
                        ReadFromWaveformItem(waveform.XItems, varViewModels);
                        ReadFromWaveformItem(waveform.YItems, varViewModels);
                        ReadFromWaveformItem(waveform.KeyXItems, varViewModels);
                        ReadFromWaveformItem(waveform.KeyYItems, varViewModels);
                    }
                }
            }

            List<string> requests = new List<string>();
            foreach (EddlNumericVariableViewModel varViewModel in varViewModels)
            {
                if (varViewModel != null)
                {
                    var var = varViewModel as EddlVariableViewModelBase;
                    if ((var.Handling & Handling.READ) == Handling.READ)
                    {
                        var.ResetValues();
                        // Requests go by symbolic name, and the responses are matched back to the
                        // variables by that same name.
                        requests.Add(var.SymName);
                    }
                }
            }

            Task task = Task.Factory.StartNew(() =>
                {
                    if (requests != null && requests.Count > 0)
                    {
                        this.MainFrameAdaptor.ReadItemValueFunc.GetItemValue(
                            requests,
                            (responses, responseCodes, deviceStatuses, commError) =>
                            {
                                // Only variables whose SymName came back get a new ItemValue; the
                                // others keep their current value.
                                foreach (EddlNumericVariableViewModel varViewModel in varViewModels)
                                {
                                    if (varViewModel != null)
                                    {
                                        var var = varViewModel as EddlVariableViewModelBase;
                                        if (responses.ContainsKey(var.SymName))
                                        {
                                            varViewModel.ItemValue = responses[var.SymName];
                                        }
                                    }
                                }

                                // Upload runs on every item only after every returned value has
                                // been assigned.
                                if (waveformViewModels != null && waveformViewModels.Count > 0)
                                {
                                    foreach (EddlWaveformViewModel waveform in waveformViewModels)
                                    {
                                        if (waveform != null)
                                        {
                                            Action<List<EddlWaveformItemViewModel>> UpdateItems = (items) =>
                                            {
                                                if (items != null && items.Count > 0)
                                                {
                                                    foreach (EddlWaveformItemViewModel item in items)
                                                    {
                                                        item.Upload();
                                                    }
                                                }
                                            };

                                            UpdateItems(waveform.Items);
                                            UpdateItems(waveform.XItems);
                                            UpdateItems(waveform.YItems);
                                            UpdateItems(waveform.KeyXItems);
                                            UpdateItems(waveform.KeyYItems);
                                        }
                                    }
                                }

                                if (OnUploaded != null)
                                {
                                    OnUploaded(true);
                                }
                            }, false);
                    }
                });
            return true;
        }

        /// <summary>
        /// Stops the timer before sending the exit actions, so no new tick starts after them, then
        /// lets the base class release its resources.
        /// </summary>
        public override void Dispose()
        {
            this.StopTimer();
            this.ExecuteExitActions();
            base.Dispose();
        }

        /// <summary>
        /// Collects the init action IDs of every waveform into one list and runs them together,
        /// calling callbackaction when they are done; with no waveforms the callback runs at once.
        /// Load relies on this callback to go on to the axis refresh and the timer start.
        /// </summary>
        public void ExecuteInitActions(Action callbackaction)
        {
            if (waveformViewModels != null && waveformViewModels.Count > 0)
            {
                List<uint> actionitemIds = new List<uint>();
                foreach (EddlWaveformViewModel variable in waveformViewModels)
                {
                    this.CollectActions(variable.InitActions, ref actionitemIds);
                }
                this.ExcuteActions(actionitemIds.ToArray(), callbackaction);
            }
            else
            {
                if (callbackaction != null)
                    callbackaction();
            }
        }

        /// <summary>
        /// Follows the same pattern for refresh actions; each timer tick waits for callBack before
        /// reading the device.
        /// </summary>
        public void ExecuteRefreshActions(Action callBack)
        {
            if (waveformViewModels != null && waveformViewModels.Count > 0)
            {
                List<uint> actionitemIds = new List<uint>();
                foreach (EddlWaveformViewModel variable in waveformViewModels)
                {
                    this.CollectActions(variable.RefreshActions, ref actionitemIds);
                }

                this.ExcuteActions(actionitemIds.ToArray(), callBack);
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
        /// Runs the exit actions without a callback, so Dispose continues without waiting for them.
        /// </summary>
        public void ExecuteExitActions()
        {
            if (waveformViewModels != null && waveformViewModels.Count > 0)
            {
                List<uint> actionitemIds = new List<uint>();
                foreach (EddlWaveformViewModel variable in waveformViewModels)
                {
                    this.CollectActions(variable.ExitActions, ref actionitemIds);
                }

                this.ExcuteActions(actionitemIds.ToArray(), null);
            }
        }
    }
}
