/*
 * Backs a WPF view that sorts device status bits into the StatusMap values keyed in
 * convertNameToStatusMap and shows their live alarm state; it also lets the user remap, simulate,
 * reset, export and import those bits. The constructor wraps a CondensedStatusModel, builds the
 * command objects, starts two DispatcherTimers and calls Initialize, which turns the model's used
 * entries into top-level rows with copied child rows under their parents. Drag-and-drop, the
 * commands and the timers all change state through the model, then rebuild or recheck the rows
 * with RefreshMapping, CheckEdit and CheckDependency. Long operations run on Task.Factory threads
 * and set LoadingVisibility. Its mirrored IsUserRequestOperating flag makes both timer handlers
 * skip their ticks while an operation runs. The alarmFlg field lets device reads set
 * SimulationMode without the confirmation prompt that a user change gets.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.ComponentModel;
using CondensedStatus.BL;
using Welbetor.Dtm.CondensedStatus.Infrastructure;
using Microsoft.Win32;
using System.Windows.Threading;
using System.IO;
using System.Threading.Tasks;
using System.Threading;
using Constants = CondensedStatus.Infrastructure.Constants;
using CsvReader = CondensedStatus.Infrastructure.CsvReader;

namespace CondensedStatus.UI
{
    // implement the INotifyPropertyChanged interface to support two-way binding
    public class CondensedStatusViewModel : INotifyPropertyChanged, IDisposable
    {
        /// <summary>
        /// Defines the event for property changed event.
        /// </summary>
        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// defines the method that it be invoked if a property changes
        /// </summary>
        /// <param name="propertyName"></param>
        protected virtual void OnPropertyChanged(string propertyName)
        {
            // The handler is copied to a local before the null check, so an unsubscribe on another
            // thread between check and call cannot leave a null delegate to invoke.
            PropertyChangedEventHandler handler = PropertyChanged;
            if (handler != null)
            {
                handler(this, new PropertyChangedEventArgs(propertyName));
            }
        }

        /// <summary>
        /// Maps the Name of the DataGrid a row is dropped on to the StatusMap that DataDrop
        /// assigns. For example, a drop on "CheckFunctionDataGrid" yields StatusMap.C. Grid names
        /// that are not keys here make DataDrop's indexer throw.
        /// </summary>
        private Dictionary<string, StatusMap> convertNameToStatusMap = new Dictionary<string,StatusMap>()
        {
                { "FailureDataGrid", StatusMap.F },
                { "OutOfSpecificationDataGrid", StatusMap.S },
                { "CheckFunctionDataGrid", StatusMap.C },
                { "MaintenanceRequiredDataGrid", StatusMap.M },
                { "NoEffectDataGrid", StatusMap.NoEffect },
        };


        private CondensedStatusModel condensedStatusModel;
        private bool isHideDependentAlarm = false;
        private bool isApplyColorchanged = false;
        private SimulationStatusEnum simulationMode;
        /// <summary>
        /// Set true only around the SimulationMode assignments in RefreshAlarm and
        /// InitializeSimulationMode. The setter then stores the value read from the device
        /// directly, instead of prompting and writing it back.
        /// </summary>
        private bool alarmFlg = false;

        /// <summary>
        /// IsStatusViewChanged
        /// </summary>
        private bool isStatusViewChanged = false;

        /// <summary>
        /// Starts true, so the busy indicator shows from construction on. Only the finally blocks
        /// of the background operations set it false.
        /// </summary>
        private bool loadingVisibility = true;

        /// <summary>
        /// Ticks every 20 seconds and drives RefreshAlarm through AlarmUpdateTimer. Dispose stops
        /// it.
        /// </summary>
        public DispatcherTimer alarmUpdateTimer;

        /// <summary>
        /// Ticks every 5 minutes and rewrites the simulation bit when the communication setting
        /// asks for it.
        /// </summary>
        public DispatcherTimer simulateUpdateTimer;

        /// <summary>
        /// <para>StatusTreeList is a collection type implementing ICollection and INotifyCollectionChanged. </para>
        /// <para>It can well support data binding especially in C# when we need to rending DataGrid.</para>
        /// </summary>
        public ObservableCollection<CondensedStatusComposite> StatusTreeList { get; set; }

        /// <summary>
        /// The command objects each hold this view model. Apply, DefaultSetting, Export and Import
        /// report CanExecute false while SimulationMode is not OFF.
        /// </summary>
        public ICommand DefaultSettingCommand { get; private set; }

        public ICommand ApplyCommand { get; private set; }

        public ICommand ChangeSimulationBit { get; private set; }

        public ICommand SimulationBitCommand { get; private set; }

        public ICommand ExportConfigData { get; private set; }

        public ICommand ImportConfigData { get; private set; }

        /// <summary>
        /// Creates its own model and nothing else: no row collection, commands or timers are built,
        /// and Initialize is not called.
        /// </summary>
        public CondensedStatusViewModel()
        {
            condensedStatusModel = new CondensedStatusModel();
        }

        public CondensedStatusViewModel(CondensedStatusModel model)
        {
            // Created before Initialize runs, because Initialize clears and fills this collection.
            StatusTreeList = new ObservableCollection<CondensedStatusComposite>();
            condensedStatusModel = model;
            ApplyCommand = new ApplyCommandImpl(this);
            DefaultSettingCommand = new DefaultSettingCommandImpl(this);
            ChangeSimulationBit = new ChangeSimulationBitImpl(this);
            ExportConfigData = new ExportConfigDataImpl(this);
            ImportConfigData = new ImportConfigDataImpl(this);

            alarmUpdateTimer = new DispatcherTimer();
            // 20000 ms gives one alarm poll every 20 seconds, raised on the dispatcher thread.
            alarmUpdateTimer.Interval = TimeSpan.FromMilliseconds(20000);
            alarmUpdateTimer.Tick += new EventHandler(AlarmUpdateTimer);
            alarmUpdateTimer.Start();

            simulateUpdateTimer = new DispatcherTimer();
            // 300000 ms gives one simulation rewrite every 5 minutes.
            simulateUpdateTimer.Interval = TimeSpan.FromMilliseconds(300000);
            simulateUpdateTimer.Tick += new System.EventHandler(SimulateUpdateTimer);
            simulateUpdateTimer.Start();

            // Runs last, after the model and collection are in place, to build the first set of
            // rows.
            Initialize();
        }

        private void Initialize()
        {
            // Clears the same ObservableCollection instance in place. Bindings to StatusList
            // therefore keep their collection when RefreshMapping rebuilds the rows.
            StatusList.Clear();
            foreach (var cs in condensedStatusModel.CondensedStatusList)
            {
                // Model entries marked Use.NotUsed get no row at all.
                if (cs.Utilization == Use.NotUsed)
                {
                    continue;
                }
                CondensedStatusComposite component = new CondensedStatusComposite(cs);
                // When a row's simulation check box changes, the component is forwarded to
                // CondensedStatusModel.SimulateStatusBit.
                Action<CondensedStatusComponent> handle = (CondensedStatusComponent target) =>
                    CondensedStatusModel.SimulateStatusBit(target);
                component.SimulationCheckChanged += handle.Invoke;
                StatusTreeList.Add(component);
            }

            // The second pass attaches child copies under each row. It uses rows from the first
            // pass, so both passes must run in this order.
            foreach (var item in StatusTreeList)
            {
                // By default, a child is any row whose ParentByte and ParentBit equal this row's
                // StatusByte and StatusBit.
                var items = from child in StatusTreeList
                            where item.StatusByte == child.ParentByte && item.StatusBit == child.ParentBit
                            select child;

                // When this row carries ParentInfo, the query is replaced: children are then rows
                // whose ParentInfo list holds an entry matching this row's byte and bit.
                if (item.ParentInfo != null)
                {
                    var hasInfo = from child in StatusTreeList
                                  where child.ParentInfo != null
                                  from info in child.ParentInfo
                                  select new { child, info };
                    items = from e in hasInfo
                            where item.StatusByte == e.info.ParentByte && item.StatusBit == e.info.ParentBit
                            select e.child;
                }

                // Copies are added to the row itself, not to StatusTreeList, so the enumeration
                // over StatusTreeList is not modified. The matched rows also stay as top-level
                // rows. For example, a row with ParentByte 1 and ParentBit 4 also appears as "|--"
                // plus its label under the row with StatusByte 1 and StatusBit 4.
                foreach (var child in items)
                {
                    CondensedStatusComposite component = new CondensedStatusComposite(child);
                    component.isChild = true;
                    component.Label = "|--" + component.Label;
                    item.Add(component);
                }
            }

            // Assigning the property raises both IsHideDependentAlarm and StatusList
            // notifications.
            IsHideDependentAlarm = true;
            OnPropertyChanged("StatusList");
        }

        /// <summary>
        /// Another name for StatusTreeList. The setter swaps the whole collection but raises only
        /// the StatusList notification.
        /// </summary>
        public ObservableCollection<CondensedStatusComposite> StatusList
        {
            get
            {
                return StatusTreeList;
            }

            set
            {
                StatusTreeList = value;
                OnPropertyChanged("StatusList");
            }
        }

        /// <summary>
        /// get/set property whose value equals to IsHideDependentAlarm field
        /// </summary>
        public bool IsHideDependentAlarm
        {
            get
            {
                return isHideDependentAlarm;
            }

            set
            {
                isHideDependentAlarm = value;
                OnPropertyChanged("IsHideDependentAlarm");
                // Raises StatusList as well as its own name, so bindings on the row list
                // re-evaluate when the flag changes.
                OnPropertyChanged("StatusList");
            }
        }

        /// <summary>
        /// get/set property whose value equals to isApplyColorchanged field
        /// </summary>
        public bool IsApplyColorchanged
        {
            get
            {
                return isApplyColorchanged;
            }

            set
            {
                isApplyColorchanged = value;
                OnPropertyChanged("IsApplyColorchanged");
            }
        }

        /// <summary>
        /// get property whose value be equals to condensedStatusModel field
        /// </summary>
        public CondensedStatusModel CondensedStatusModel
        {
            get
            {
                return condensedStatusModel;
            }

            private set
            {
                condensedStatusModel = value;
            }
        }

        public SimulationStatusEnum SimulationMode
        {
            get
            {
                return simulationMode;
            }

            set
            {
                // Assigning the current value does nothing: no prompt, write or notification.
                if (simulationMode != value)
                {
                    // A value read from the device is stored and announced without asking the user
                    // and without writing it back.
                    if (alarmFlg)
                    {
                        simulationMode = value;
                        OnPropertyChanged("SimulationMode");
                        return;
                    }
                    // The prompt runs on a worker task, so the setter returns before the user
                    // answers. simulationMode changes only after OK.
                    Task.Factory.StartNew(() =>
                    {
                        try
                        {
                            CondensedStatusModel model = this.CondensedStatusModel;
                            string message = "Change Simulation Mode?";
                            string caption = "Simulation Mode";

                            if (model.ShowMessageOKCancel(message, caption))
                            {
                                simulationMode = value;
                                OnPropertyChanged("SimulationMode");
                                // On OK, the new mode is written to the device on a further task.
                                // An exception from the dialog is absorbed by the empty catch and
                                // leaves the mode unchanged.
                                this.ChangeSimulationMode(this.simulationMode);
                            }
                        }
                        catch (Exception)
                        {
                        }
                    });
                }
            }
        }

        private void ChangeSimulationMode(SimulationStatusEnum simulationMode)
        {
            Task.Factory.StartNew(() =>
            {
                try
                {
                    // Setting this also sets IsUserRequestOperating, so both timer handlers skip
                    // their ticks during the write and rebuild.
                    this.LoadingVisibility = true;

                    // Writes the SimulationMode property's current value, which the setter has
                    // already stored.
                    condensedStatusModel.WriteStatusSimulationBit(this.SimulationMode);

                    // Re-reads the mapping and rebuilds the rows. The dependency and edit flags
                    // are then computed on the rebuilt rows.
                    RefreshMapping(CondensedStatusMapTriggerType.ChangeSimulationMode);
                    CheckDependency();
                    CheckEdit();
                }
                catch (Exception)
                {
                }
                finally
                {
                    // Clearing the flag in finally lets the timers resume even after a failed
                    // write.
                    this.LoadingVisibility = false;
                }
            });
        }

        private void CheckEdit()
        {
            // Check Edit States
            foreach (var item in StatusList)
            {
                // Each row and each of its child copies recalculates its own edit state before the
                // summary flag is taken.
                item.RefreshEditState();

                foreach (var child in item)
                {
                    child.RefreshEditState();
                }
            }

            // Must follow the per-row refresh, because it reads the IsEdit values set there.
            CheckEditMap();
        }

        private void CheckEditMap()
        {
            // Only top-level rows count. One edited row makes IsApplyColorchanged true; none makes
            // it false.
            IsApplyColorchanged = StatusList.Any(item => item.IsEdit);
        }

        /// <summary>
        /// Returns the Alarm of the first row with the given byte and bit, or false when no row
        /// matches.
        /// </summary>
        private Boolean GetAlarm(uint statusByte, uint statusBit)
        {
            bool Alarm = false;

            var items =
            from data in StatusTreeList
            where data.StatusByte == statusByte && data.StatusBit == statusBit
            select data;

            if (items.Count() > 0)
            {
                return items.First().Alarm;
            }

            return Alarm;
        }

        internal void DataDrop(DataGrid dataGridData, CondensedStatusComposite dragData)
        {
            // The match is made on nested children and on the top-level rows, so the dragged
            // status is remapped wherever it appears.
            var items =
            from item in StatusList
            from compornent in item
            where compornent.StatusByte == dragData.StatusByte && compornent.StatusBit == dragData.StatusBit
            select compornent;

            // The query walks only the children of each row. A status that appears nowhere as a
            // child returns here, before any change and without the checks and notifications
            // below.
            if (items == null || items.Count() == 0)
            {
                return;
            }
            try
            {
                foreach (var item in items)
                {
                    // Without this key check, an unknown grid name would throw while updating the
                    // view copies.
                    if (convertNameToStatusMap.ContainsKey(dataGridData.Name))
                    {
                        item.Status = convertNameToStatusMap[dataGridData.Name];
                    }
                }

                // Selects the model entries for the dragged status, so the new map is recorded in
                // the model as well as on the view rows.
                var dataCollection =
                from item in condensedStatusModel.CondensedStatusList
                where dragData.StatusByte == item.StatusByte && dragData.StatusBit == item.StatusBit
                select item;

                foreach (var item in dataCollection)
                {
                    // This lookup has no key check. An unknown grid name throws
                    // KeyNotFoundException, which the empty catch absorbs, and CheckEdit and the
                    // later steps still run. Entries already on the target map are left alone.
                    if (item.Map != convertNameToStatusMap[dataGridData.Name])
                        item.ChangeStatusMap(convertNameToStatusMap[dataGridData.Name], CondensedStatusMapTriggerType.DragDrop);
                }
            }
            catch (Exception)
            {
            }
            // Check Edit States
            CheckEdit();
            // Recomputed after the remap, because a moved child may now differ from, or match, its
            // parent row's map.
            CheckDependency();
            // Both names are raised because the same collection is exposed as StatusTreeList and
            // StatusList.
            OnPropertyChanged("StatusTreeList");
            OnPropertyChanged("StatusList");
        }

        public bool LoadingVisibility
        {
            get
            {
                return loadingVisibility;
            }

            set
            {
                loadingVisibility = value;
                OnPropertyChanged("LoadingVisibility");
                // Mirrors the busy state into the model. AlarmUpdateTimer and SimulateUpdateTimer
                // test this flag and return early while it is true.
                CondensedStatusModel.IsUserRequestOperating = loadingVisibility;
            }
        }

        public bool IsStatusViewChanged
        {
            get { return isStatusViewChanged; }
            set 
            { 
                isStatusViewChanged = value;
                OnPropertyChanged("IsStatusViewChanged");
            }
        }

        /// <summary>
        /// Alarms the update timer.
        /// </summary>
        /// <param name="sender">The sender.</param>
        /// <param name="e">The <see cref="System.EventArgs"/> instance containing the event data.</param>
        public void AlarmUpdateTimer(object sender, EventArgs e)
        {
            // Skips the poll while a user operation owns the device.
            if (CondensedStatusModel.IsUserRequestOperating)
            {
                return;
            }

            // The poll runs off the dispatcher thread, so the timer tick returns at once.
            Task.Factory.StartNew(() =>
            {
                RefreshAlarm();
            });
        }

        public void RefreshAlarm()
        {
            // Reads the device status first, so StatusMapArray holds current values before the
            // rows are compared against it.
            condensedStatusModel.ReadAdditionalDeviceStatus();

            foreach (CondensedStatusComposite item in StatusTreeList)
            {
                uint byteData = item.StatusByte;

                byte[] statusMap = condensedStatusModel.StatusMapArray;
                // StatusByte is used as an index into the array. A byte number at or past the
                // array length throws here.
                byte data = statusMap[byteData];


                // StatusBit is a mask, not a bit position. For example, with StatusByte 2,
                // StatusBit 0x10 and statusMap[2] = 0x30, the test 0x30 & 0x10 = 0x10 is non-zero,
                // so Alarm is true. Only top-level rows are visited; the child copies are not.
                item.Alarm = ((data & item.StatusBit) != 0) ? true : false;

                // Fill simulationBits with the same values of status bits for displaying 
                item.SimulationBit = item.Alarm;
            }

            // Set Alarm Value and Display = match with alm.
            alarmFlg = true;
            // The flag makes the setter accept the device's active simulation state without
            // prompting or writing it back.
            SimulationMode = condensedStatusModel.GetStatusSimulationActive();
            alarmFlg = false;
        }

        /// <summary>
        /// Periodically writes the simulation bits when configured to do so.
        /// </summary>
        /// <param name="sender">The sender.</param>
        /// <param name="e">The <see cref="System.EventArgs"/> instance containing the event data.</param>
        public void SimulateUpdateTimer(object sender, EventArgs e)
        {
            if (CondensedStatusModel.IsUserRequestOperating)
            {
                return;
            }

            Task.Factory.StartNew(() =>
            {
                // The simulation mode is rewritten only when IsSendCmd526Constantly is set;
                // otherwise the tick does nothing.
                if (condensedStatusModel.CommunicationSetting.IsSendCmd526Constantly)
                {
                    condensedStatusModel.WriteStatusSimulationBit(this.SimulationMode);
                }
            });
        }


        /// <summary>
        /// Refreshes the mapping.
        /// </summary>
        public void RefreshMapping(CondensedStatusMapTriggerType trigger)
        {
            // Reads the mapping from the device, updates the current rows from it, and then
            // rebuilds the whole tree from the model list. The steps must run in this order.
            condensedStatusModel.ReadCondensedStatusMappingArray(trigger);
            // Applied to the existing rows before Initialize replaces them with new ones.
            RefreshStatusMap(trigger);
            Initialize();
            OnPropertyChanged("StatusList");
        }

        public void RefreshStatusMap(CondensedStatusMapTriggerType trigger)
        {
            bool changed = false;

            foreach (CondensedStatusComposite item in StatusList)
            {
                changed = false;
                // Each row and each child copy refreshes its own map for the trigger. The changed
                // result is overwritten each time and not read.
                item.RefreshStatusMap(trigger, out changed);

                foreach (CondensedStatusComponent child in item)
                {
                    child.RefreshStatusMap(trigger, out changed);
                }
            }
        }

        public void InitializeSimulationMode()
        {
            // Uses the same flag as RefreshAlarm, so the startup read of the device's simulation
            // state does not prompt the user.
            alarmFlg = true;
            this.SimulationMode = condensedStatusModel.GetStatusSimulationActive();
            alarmFlg = false;
        }

        public void CheckDependency()
        {
            foreach (var item in StatusList)
            {
                StatusMap status = item.Status;

                foreach (var child in item)
                {
                    // A child is a dependency when its map differs from its parent row's. For
                    // example, a row on F with children on F and S marks only the second child.
                    child.IsDependency = status != child.Status ? true : false;
                }

                var items =
                from child in item
                where child.IsDependency == true
                select child;

                // A row is flagged when at least one of its children is flagged. A row with no
                // children is cleared.
                if (items.Count() > 0)
                {
                    item.IsDependency = true;
                }
                else
                {
                    item.IsDependency = false;
                }
            }
        }

        public void Dispose()
        {
            if (alarmUpdateTimer != null)
            {
                // Both timers are stopped first, so no poll or rewrite starts while simulation is
                // switched off.
                alarmUpdateTimer.Stop();
            }
            if (simulateUpdateTimer != null)
            {
                simulateUpdateTimer.Stop();
            }
            CondensedStatusModel model = this.CondensedStatusModel;
            // Simulation is switched off on the device only when it is on. The write runs
            // synchronously, on the disposing thread.
            if (this.SimulationMode != SimulationStatusEnum.OFF)
            {
                model.WriteStatusSimulationBit(SimulationStatusEnum.OFF);
            }
        }

        public void ShowMessage(string message)
        {
            // Captured by the task's lambda, which sets it once in finally. The loop below polls
            // it.
            Boolean isCallback = false;

            Task.Factory.StartNew(() =>
            {
                try
                {
                    CondensedStatusModel model = this.CondensedStatusModel;
                    model.ShowMessage(message);
                }
                catch (Exception)
                {
                }
                finally
                {
                    isCallback = true;
                }
            });

            // The caller is blocked until the dialog task sets the flag. If model.ShowMessage
            // throws, the flag is still set, so this loop ends. A call from the UI thread
            // also stalls the UI while the dialog is open.
            while (!isCallback)
            {
                System.Threading.Thread.Sleep(1);
            }
        }

        public Boolean ShowMessageOKCancel(string message, string caption)
        {
            Boolean isCallback = false;
            // Written by the task and read only after the flag is set. It stays false if the
            // dialog call throws.
            Boolean result = false;

            Task.Factory.StartNew(() =>
            {
                try
                {
                    CondensedStatusModel model = this.CondensedStatusModel;
                    result = model.ShowMessageOKCancel(message, caption);
                }
                catch (Exception)
                {
                }
                finally
                {
                    isCallback = true;
                }
            });

            // This uses the same blocking wait as ShowMessage. The result is read only after the
            // flag is set, and if the dialog call throws, the result stays false.
            while (!isCallback)
            {
                System.Threading.Thread.Sleep(1);
            }

            return result;
        }

        public bool GetChangeBitFlg()
        {
            // Edit states are refreshed first, so the returned flag reflects the rows as they are
            // now.
            CheckEdit();

            return IsApplyColorchanged;
        }

        public void TestOutputDependency(string who = "")
        {
            // An optional caller name is written as a heading before the dump.
            if (!string.IsNullOrEmpty(who))
                Logger.Instance.CSDependencyLogger.WriteLine(who);

            foreach (CondensedStatusComposite item in StatusTreeList)
            {
                foreach (var child in item)
                {
                    // Writes one line per child copy. Top-level rows without children produce no
                    // output.
                    Logger.Instance.CSDependencyLogger.WriteLine(child.TestOutput());
                }
            }
            Logger.Instance.CSDependencyLogger.Flush();
        }

        public void TestOutputStatusMap(string who = "")
        {
            if (!string.IsNullOrEmpty(who))
                Logger.Instance.CSLogger.WriteLine(who);

            // Groups the model entries by their current map. Each group starts with a header line
            // such as "<<<<< F >>>>>".
            var items = from item in CondensedStatusModel.CondensedStatusList group item by item.Map;
            foreach (var item in items)
            {
                Logger.Instance.CSLogger.WriteLine(string.Format("<<<<< {0} >>>>>", item.Key));
                foreach (var child in item)
                {
                    Logger.Instance.CSLogger.WriteLine(child.TestOutput());
                }
            }
            Logger.Instance.CSLogger.Flush();
        }


        #region ICommand Member

        private class ApplyCommandImpl : ICommand
        {
            private CondensedStatusViewModel viewModel;
            public ApplyCommandImpl(CondensedStatusViewModel _viewModel)
            {
                viewModel = _viewModel;
            }

            public bool CanExecute(object parameter)
            {
                // Mapping changes are blocked while simulation is active.
                if (viewModel.SimulationMode != SimulationStatusEnum.OFF)
                {
                    return false;
                }
                return true;
            }

            public event EventHandler CanExecuteChanged
            {
                // Tied to CommandManager.RequerySuggested, so WPF re-evaluates CanExecute on its
                // own requery passes. A change of SimulationMode is noticed at the next pass.
                add { CommandManager.RequerySuggested += value; }
                remove { CommandManager.RequerySuggested -= value; }
            }

            public void Execute(object parameter)
            {
                // Repeats the CanExecute test, because Execute can be called without the test
                // having run.
                if (viewModel.SimulationMode == SimulationStatusEnum.OFF)
                {
                    Task.Factory.StartNew(() =>
                    {
                        try
                        {
                            viewModel.LoadingVisibility = true;


                            CondensedStatusModel model = viewModel.CondensedStatusModel;

                            // The edited mapping is written to the device before RefreshMapping
                            // reads it back and rebuilds the rows.
                            model.WriteCondensedStatusMapping();
                            
                            viewModel.RefreshMapping(CondensedStatusMapTriggerType.Apply);
                            viewModel.CheckEdit();
                            viewModel.CheckDependency();

                            // Also re-reads the device's simulation state, so the alarm columns
                            // match the new mapping.
                            viewModel.RefreshAlarm();

                            viewModel.OnPropertyChanged("StatusTreeList");
                            viewModel.OnPropertyChanged("StatusList");
                        }
                        catch (Exception)
                        {
                        }
                        finally
                        {
                            viewModel.LoadingVisibility = false;
                        }
                    });
                }
            }
        }

        private class DefaultSettingCommandImpl : ICommand
        {
            private CondensedStatusViewModel viewModel;
            public DefaultSettingCommandImpl(CondensedStatusViewModel _viewModel)
            {
                viewModel = _viewModel;
            }

            public bool CanExecute(object parameter)
            {
                if (viewModel.SimulationMode != SimulationStatusEnum.OFF)
                {
                    return false;
                }
                return true;
            }

            public event EventHandler CanExecuteChanged
            {
                add { CommandManager.RequerySuggested += value; }
                remove { CommandManager.RequerySuggested -= value; }
            }

            public void Execute(object parameter)
            {
                // Unlike Apply, Execute does not test SimulationMode itself. It relies on
                // CanExecute alone.
                Task.Factory.StartNew(() =>
                {
                    try
                    {
                        CondensedStatusModel model = viewModel.CondensedStatusModel;
                        
                        string message = "Return default setting?";
                        string caption = "Default Setting";

                        // Nothing is reset when the user cancels. The finally still clears the
                        // busy flag.
                        if (model.ShowMessageOKCancel(message, caption))
                        {
                            viewModel.LoadingVisibility = true;


                            // Resets the model's map before the mapping is re-read and the rows
                            // rebuilt.
                            model.ResetCondensedMap();
                            viewModel.RefreshMapping(CondensedStatusMapTriggerType.Reset);
                            viewModel.CheckDependency();
                            viewModel.CheckEdit();
                        }
                    }
                    catch (Exception)
                    {
                    }
                    finally
                    {
                        viewModel.LoadingVisibility = false;
                    }
                });
            }
        }

        private class ChangeSimulationBitImpl : ICommand
        {
            private CondensedStatusViewModel viewModel;
            public ChangeSimulationBitImpl(CondensedStatusViewModel _viewModel)
            {
                viewModel = _viewModel;
            }

            public bool CanExecute(object parameter)
            {
                // Always executable. Nothing in this class raises CanExecuteChanged, so a bound
                // control has no signal to re-query it.
                return true;
            }

            public event EventHandler CanExecuteChanged;

            public void Execute(object parameter)
            {
                Task.Factory.StartNew(() =>
                {
                    try
                    {
                        viewModel.LoadingVisibility = true;


                        CondensedStatusModel model = viewModel.CondensedStatusModel;

                        // Same sequence as ChangeSimulationMode: write the current mode, rebuild
                        // the rows, then recompute dependency and edit flags.
                        model.WriteStatusSimulationBit(viewModel.SimulationMode);
                        viewModel.RefreshMapping(CondensedStatusMapTriggerType.ChangeSimulationMode);
                        viewModel.CheckDependency();
                        viewModel.CheckEdit();
                    }
                    catch (Exception)
                    {
                    }
                    finally
                    {
                        viewModel.LoadingVisibility = false;
                    }
                });
            }
        }

        private class ExportConfigDataImpl : ICommand
        {
            private CondensedStatusViewModel viewModel;
            /// <summary>
            /// Holds the device-information keys in a fixed set. GetDeviceInformation fills in the
            /// values by ref before each export.
            /// </summary>
            private Dictionary<string, string> deviceInformation = new Dictionary<string, string>();

            public ExportConfigDataImpl(CondensedStatusViewModel _viewModel)
            {
                viewModel = _viewModel;
                deviceInformation.Add("Manufacturer ID", "");
                deviceInformation.Add("Device Type", "");
                deviceInformation.Add("Device Revision", "");
                deviceInformation.Add("Device ID", "");
                deviceInformation.Add("Tag", "");
                deviceInformation.Add("Long Tag", "");
                deviceInformation.Add("Descriptor", "");
                deviceInformation.Add("Message", "");
            }

            public bool CanExecute(object parameter)
            {
                if (viewModel.SimulationMode != SimulationStatusEnum.OFF)
                {
                    return false;
                }
                return true;
            }

            public event EventHandler CanExecuteChanged
            {
                add { CommandManager.RequerySuggested += value; }
                remove { CommandManager.RequerySuggested -= value; }
            }

            public void Execute(object parameter)
            {
                SaveFileDialog dlg = new SaveFileDialog();
                dlg.Filter = "CSV File(*.csv)|*.csv";

                // ShowDialog returns bool?. Comparing it with true treats both Cancel and null as
                // no file chosen.
                if (dlg.ShowDialog() == true)
                {
                    CreateDeviceInformation();
                    try
                    {
                        // Passing false overwrites an existing file rather than appending to it.
                        using (StreamWriter writer = new StreamWriter(dlg.FileName, false))
                        {
                            writer.WriteLine(Constants.ExportDataHeader);

                            // The file layout is: header, format version 1.01, export time, blank
                            // line, device section, blank line, status section.
                            string str = string.Format("FormatVersion,{0}", "1.01");
                            writer.WriteLine(str);

                            // DateTime.Now.ToString() uses the current culture's date format.
                            str = string.Format("DateTime,{0}", DateTime.Now.ToString());
                            writer.WriteLine(str);
                            writer.WriteLine();

                            WriteDeviceInformation(writer);
                            // This blank line ends the device section. ReadDeviceInformation stops
                            // reading pairs at the first empty line.
                            writer.WriteLine();

                            WriteMappingData(writer);
                        }
                    }
                    catch (IOException ex)
                    {
                        // File errors are shown through the blocking ShowMessage. Any other
                        // exception type passes out of Execute.
                        viewModel.ShowMessage(ex.Message);
                    }
                    catch (UnauthorizedAccessException ex)
                    {
                        viewModel.ShowMessage(ex.Message);
                    }
                }
            }

            private void WriteMappingData(StreamWriter writer)
            {
                writer.WriteLine("[Condensed Status Data]");

                foreach (var item in viewModel.StatusTreeList)
                {
                    // Writes one line per top-level row as byte, bit, quoted label, alarm and map.
                    // For example, byte 2, bit 16, label "Cold Start", alarm True and map F
                    // produce 2,16,"Cold Start",True,F. Child copies are not exported.
                    writer.WriteLine(string.Format("{0},{1},\"{2}\",{3},{4}", item.StatusByte, item.StatusBit, item.Label, item.Alarm, item.Status));
                }
            }

            private void WriteDeviceInformation(StreamWriter writer)
            {
                writer.WriteLine("[Device Information]");

                foreach (KeyValuePair<string, string> kvp in deviceInformation)
                {
                    // Each pair becomes "Key,Value". A comma inside the value would split it on
                    // import.
                    writer.WriteLine(string.Format("{0},{1}", kvp.Key, kvp.Value));
                }
            }

            private void CreateDeviceInformation()
            {
                CondensedStatusModel model = viewModel.CondensedStatusModel;
                // The dictionary passed by ref is the one whose keys the constructor added.
                model.GetDeviceInformation(ref deviceInformation);
            }
        }

        private class ImportConfigDataImpl : ICommand
        {
            private CondensedStatusViewModel viewModel;
            /// <summary>
            /// Receives the connected device's values through CreateDeviceInformation. Its keys are
            /// the ones compared against the file in ImportData.
            /// </summary>
            private Dictionary<string, string> deviceInformation = new Dictionary<string, string>();
            /// <summary>
            /// Receives the values read from the file.
            /// </summary>
            private Dictionary<string, string> importDeviceInformation = new Dictionary<string, string>();

            public ImportConfigDataImpl(CondensedStatusViewModel _viewModel)
            {
                viewModel = _viewModel;
                deviceInformation.Add("Manufacturer ID", "");
                deviceInformation.Add("Device Type", "");
                deviceInformation.Add("Device Revision", "");
                deviceInformation.Add("Device ID", "");
                deviceInformation.Add("Tag", "");
                deviceInformation.Add("Long Tag", "");
                deviceInformation.Add("Descriptor", "");
                deviceInformation.Add("Message", "");

                // The copy constructor gives the file dictionary the same keys but a separate
                // instance. Filling one from the file does not change the other.
                importDeviceInformation = new Dictionary<string, string>(deviceInformation);
            }

            public bool CanExecute(object parameter)
            {
                if (viewModel.SimulationMode != SimulationStatusEnum.OFF)
                {
                    return false;
                }
                return true;
            }

            public event EventHandler CanExecuteChanged
            {
                add { CommandManager.RequerySuggested += value; }
                remove { CommandManager.RequerySuggested -= value; }
            }


            /// <summary>
            /// Holds one status row from the file as raw strings. ImportData parses them when it
            /// matches rows.
            /// </summary>
            private class ExportCondensedStatus
            {
                public string Byte { get; set; }
                public string Bit { get; set; }
                public string Label { get; set; }
                public string Alarm { get; set; }
                public string Map { get; set; }

                public ExportCondensedStatus(string byteData, string bitData, string label, string alarm, string map)
                {
                    Byte = byteData;
                    Bit = bitData;
                    Label = label;
                    Alarm = alarm;
                    Map = map;
                }
            }

            public void Execute(object parameter)
            {
                OpenFileDialog dlg = new OpenFileDialog();
                dlg.Filter = "CSV File(*.csv)|*.csv";

                if (dlg.ShowDialog() == true)
                {
                    // The file dialog runs on the calling thread. Reading and applying the file
                    // happen on a worker task.
                    Task.Factory.StartNew(() =>
                    {
                        try
                        {
                            using (StreamReader sr = new StreamReader(dlg.FileName))
                            {
                                // Set inside the using block, after the file has opened. The
                                // finally still clears it when opening fails.
                                viewModel.LoadingVisibility = true;


                                string str = sr.ReadLine();

                                // The first line must equal the export header exactly. Otherwise
                                // the import stops with FileFormatException.
                                if (str != Constants.ExportDataHeader)
                                {
                                    throw new FileFormatException();
                                }

                                // Both readers consume the same StreamReader, so the device
                                // section must come before the status section, as the export
                                // writes them.
                                ReadDeviceInformation(sr, ref importDeviceInformation);

                                List<ExportCondensedStatus> importCondensedStatusList = new List<ExportCondensedStatus>();
                                ReadCondensedStatusData(sr, ref importCondensedStatusList);

                                // Passes the field, so ImportData compares the device values
                                // against importDeviceInformation.
                                ImportData(ref deviceInformation, ref importCondensedStatusList);
                            }
                        }
                        catch (FileFormatException ex)
                        {
                            viewModel.ShowMessage(ex.Message);
                        }
                        catch (Exception)
                        {
                            // Any other failure, such as an unparsable row or a short line, shows
                            // "Not Impl." here.
                            MessageBox.Show("Not Impl.");
                        }
                        finally
                        {
                            viewModel.LoadingVisibility = false;
                        }
                        // Check Edit States
                        viewModel.CheckEdit();
                        // These run after finally on every path, including a failed or refused
                        // import, so the rows always get fresh edit and dependency flags.
                        viewModel.CheckDependency();
                        viewModel.OnPropertyChanged("StatusTreeList");
                        viewModel.OnPropertyChanged("StatusList");
                    });
                }
            }

            private bool ImportData(ref Dictionary<string, string> deviceInformation, ref List<ExportCondensedStatus> importCondensedStatusList)
            {
                // Fills the deviceInformation field with the connected device's values. The ref
                // parameter of the same name refers to that field, so the comparisons below see
                // these values.
                CreateDeviceInformation();

                Boolean existsPhenomenon = false;

                // When Manufacturer ID or Device Type differs, the user is told and
                // existsPhenomenon is set, so rows whose labels are in disabledList are not
                // imported.
                if ((deviceInformation["Manufacturer ID"] != importDeviceInformation["Manufacturer ID"]) &&
                     (deviceInformation["Device Type"] != importDeviceInformation["Device Type"]))
                {
                    existsPhenomenon = true;
                    try
                    {
                        string message = "Because Manufacturer ID and Device Type are different, you need to adjust Device-specific Status part.";
                        viewModel.ShowMessage(message);
                    }
                    catch (Exception)
                    {
                    }
                }
                else if (deviceInformation["Manufacturer ID"] != importDeviceInformation["Manufacturer ID"])
                {
                    existsPhenomenon = true;
                    try
                    {
                        string message = "Because Manufacturer ID is different, you need to adjust Device-specific Status part.";
                        viewModel.ShowMessage(message);
                    }
                    catch (Exception)
                    {
                    }
                }
                else if (deviceInformation["Device Type"] != importDeviceInformation["Device Type"])
                {
                    existsPhenomenon = true;
                    try
                    {
                        string message = "Because Device Type is different, you need to adjust Device-specific Status part.";
                        viewModel.ShowMessage(message);
                    }
                    catch (Exception)
                    {
                    }
                }
                else if (deviceInformation["Device ID"] != importDeviceInformation["Device ID"])
                {
                    // A Device ID difference alone asks for confirmation instead of limiting the
                    // import.
                    Boolean result = false;

                    try
                    {
                        string message = "Are you sure you want to import device data different with Device ID?";
                        string caption = "Warning";

                        result = viewModel.ShowMessageOKCancel(message, caption);
                    }
                    catch (Exception)
                    {
                    }

                    // Cancel, or an exception in the dialog, returns before any row or model entry
                    // changes.
                    if (!result)
                    {
                        return false;
                    }
                }

                // These labels are compared with the file's labels, not with the rows' own labels,
                // when existsPhenomenon is set.
                string[] disabledList = new string[6] 
                                {
                                    "Primary variable Out of Limits", 
                                    "Non-Primary variable Out of Limits", 
                                    "Loop Current Saturated", 
                                    "Loop Current Fixed", 
                                    "Cold Start", 
                                    "Device Malfunction"
                                };

                foreach (var item in viewModel.StatusTreeList)
                {
                    foreach (var import in importCondensedStatusList)
                    {
                        try
                        {
                            // A row matches a file line on byte and bit, each parsed from text.
                            if (item.StatusByte == uint.Parse(import.Byte) && 
                                item.StatusBit == uint.Parse(import.Bit))
                            {
                                if (!existsPhenomenon)
                                {
                                    // Enum.Parse turns the map text from the file into StatusMap;
                                    // for example "F" becomes StatusMap.F.
                                    item.Status = (StatusMap)Enum.Parse(typeof(StatusMap), import.Map);
                                    // The break means the first matching file line wins, and later
                                    // duplicates for the same byte and bit are ignored.
                                    break;
                                }
                                else
                                {
                                    // A file line whose label is in disabledList has no break, so
                                    // the search goes on through later lines for the same byte and
                                    // bit.
                                    int index = Array.IndexOf(disabledList, import.Label);
                                    if (index < 0)
                                    {
                                        item.Status = (StatusMap)Enum.Parse(typeof(StatusMap), import.Map);
                                        break;
                                    }
                                }
                            }
                        }
                        catch (Exception)
                        {
                            // A parse failure aborts the import partway through. Rows already
                            // updated keep their new status.
                            throw new FileFormatException();
                        }
                    }
                }

                // Repeats the matching against the model entries, so the device mapping changes
                // with the Import trigger and not only the view rows.
                foreach (var item in viewModel.CondensedStatusModel.CondensedStatusList)
                {
                    foreach (var import in importCondensedStatusList)
                    {
                        try
                        {
                            if (item.StatusByte == uint.Parse(import.Byte) && 
                                item.StatusBit == uint.Parse(import.Bit))
                            {
                                if (!existsPhenomenon)
                                {
                                    // ChangeStatusMap records the change in the model. The map is
                                    // then written to the device by Apply.
                                    item.ChangeStatusMap((StatusMap)Enum.Parse(typeof(StatusMap), import.Map), CondensedStatusMapTriggerType.Import);
                                    break;
                                }
                                else
                                {
                                    int index = Array.IndexOf(disabledList, import.Label);
                                    if (index < 0)
                                    {
                                        item.ChangeStatusMap((StatusMap)Enum.Parse(typeof(StatusMap), import.Map), CondensedStatusMapTriggerType.Import);
                                        break;
                                    }

                                }
                            }
                        }
                        catch (Exception)
                        {
                            throw new FileFormatException();
                        }
                    }
                }

                // Check Edit States
                viewModel.CheckEdit();
                // Runs after both loops, so the dependency flags compare the imported maps of
                // parents and children.
                viewModel.CheckDependency();
                viewModel.OnPropertyChanged("StatusTreeList");

                return true;
            }

            private void ReadDeviceInformation(StreamReader sr, ref Dictionary<string, string> deviceInformation)
            {
                string str = string.Empty;
                // Skips lines until the device-information header. Without that header, the whole
                // stream is consumed and the status reader then finds nothing.
                while (sr.Peek() >= 0)
                {
                    str = sr.ReadLine();
                    if (str == Constants.ExportDeviceInformationDataHeader)
                    {
                        str = sr.ReadLine();
                        // Reads pairs up to the first empty line. If the file ends first, ReadLine
                        // returns null and the Split throws, which Execute reports through its
                        // general catch.
                        while (str != "")
                        {
                            string[] item = new string[2];

                            item = str.Split(',');
                            // Keys from the file are stored as given, added or overwritten. A line
                            // "Tag,ABC" sets importDeviceInformation["Tag"] to "ABC". A line
                            // without a comma throws on the index.
                            deviceInformation[item[0]] = item[1];
                            str = sr.ReadLine();
                        }
                        break;
                    }
                }
            }

            private void ReadCondensedStatusData(StreamReader sr, ref List<ExportCondensedStatus> importCondensedStatusList)
            {
                string str = string.Empty;
                while (sr.Peek() >= 0)
                {
                    str = sr.ReadLine();
                    // Lines between the device section and this header are skipped.
                    if (str == Constants.ExportCondensedStatusDataHeader)
                    {
                        List<string> values = new List<string>();

                        // The CsvReader reads the rest of the same stream, so the status section
                        // must be last in the file.
                        using (var reader = new CsvReader(sr))
                        {
                            while ((values = reader.ReadRow()) != null)
                            {
                                // Each row must have at least five fields. A shorter row throws,
                                // and Execute reports it through its general catch.
                                ExportCondensedStatus exportCS = new ExportCondensedStatus(
                                    values[0],
                                    values[1],
                                    values[2],
                                    values[3],
                                    values[4]);
                                importCondensedStatusList.Add(exportCS);
                            }
                        }
                        break;
                    }
                }
            }

            private void CreateDeviceInformation()
            {
                CondensedStatusModel model = viewModel.CondensedStatusModel;
                // Reads the connected device's values into the field that ImportData compares
                // against the file.
                model.GetDeviceInformation(ref deviceInformation);
            }
        }


        #endregion
    }
}
