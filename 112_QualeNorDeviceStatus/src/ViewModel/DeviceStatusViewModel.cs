/*
 * Turns a Device into bindable lists of process variables and diagnostic groups, keeps an
 * aggregate device status and its label, and runs a background loop that reads the device's
 * variables and refreshes everything. Setting Device rebuilds both lists. Refresh then pulls item
 * statuses, reapplies the view filter and raises change notifications for the bound properties.
 * The filter comes from the owned ViewSettingViewModel, whose change event reapplies it and
 * updates ErrorString and ShowNoError. StartUpload must run on the UI thread so that each
 * successful read cycle can marshal Refresh back to it, and CancelUpload stops the loop at its
 * next poll.
 */
using System;
using System.Collections;
using System.Collections.ObjectModel;
using WPF.MVVM.Componets;
using QualeNor.Model.Variables;
using System.Collections.Generic;
using QualeNor.DeviceStatus.Model;
using System.Linq;
using System.Windows;
using System.Threading;
using System.ComponentModel;
using System.Diagnostics;
using QualeNor.DeviceStatus;
using QualeNor.DeviceStatus.View;
using QualeNor.DeviceStatus.Resource;

namespace QualeNor.DeviceStatus.ViewModel
{
    public class DeviceStatusViewModel : ObservableObject
    {
        public DeviceStatusViewModel()
        {
            ViewSetting = new ViewSettingViewModel();
            // Subscribing here means every filter checkbox change reaches OnViewStateChanged for
            // the life of this view model.
            ViewSetting.ViewStateChanged += new ViewStateChangedHandlerEvent(OnViewStateChanged);
        }

        ViewSettingViewModel viewSetting = null;
        public ViewSettingViewModel ViewSetting { get { return viewSetting; } private set { viewSetting = value; RaisePropertyChanged("ViewSetting"); } }

        /// <summary>
        /// Flags of the currently checked filters; the value is Unused only when no settings object
        /// exists.
        /// </summary>
        public ViewState ViewState
        {
            get{
                if (ViewSetting == null)
                    return ViewState.Unused;

                return ViewSetting.ViewState;
            }
        }

        ObservableCollection<ProcessVariableViewModel> processVariables = new ObservableCollection<ProcessVariableViewModel>();
        public virtual ObservableCollection<ProcessVariableViewModel> ProcessVariables { get { return processVariables; } set { processVariables = value; RaisePropertyChanged("ProcessVariables"); } }

        ObservableCollection<DiagnosticGroupViewModel> diagnosticList = new ObservableCollection<DiagnosticGroupViewModel>();
        public virtual ObservableCollection<DiagnosticGroupViewModel> DiagnosticList { get { return diagnosticList; } set { diagnosticList = value; RaisePropertyChanged("DiagnosticList"); } }

        Device device = null;
        public Device Device { 
            get { return device; } 
            // Rebuilds both lists before raising the notification, so a listener on Device already
            // sees the new groups, and assigning null just empties them. DeviceStatus and its
            // label are not recomputed here; they change only on the next Refresh.
            set {
                device = value;
                InitializeDevice();
                RaisePropertyChanged("Device");
            } 
        }

        private void InitializeDevice()
        {
            // Clears the existing collections in place, so bound views get Clear and Add
            // notifications instead of a new collection instance.
            processVariables.Clear();
            diagnosticList.Clear();
            CreateProcessVariables();
            CreateDiagnosticList();
        }

        /// <summary>
        /// Only groups with at least one item are added, in the order the device's group map
        /// enumerates them. Each item wraps one DiagnosticItem, whose status is copied at
        /// construction.
        /// </summary>
        private void CreateDiagnosticList()
        {
            if (Device != null && Device.DiagnosticGroups != null)
            {
                int iIndex = 0;
                foreach (KeyValuePair<string, IList<DiagnosticItem>> kvp in Device.DiagnosticGroups)
                {
                    IList<DiagnosticItem> items = kvp.Value;

                    if (items != null && items.Count > 0)
                    {
                        DiagnosticGroupViewModel item = new DiagnosticGroupViewModel()
                        {
                            IsExpanded = iIndex++ < 2,
                            Label = kvp.Key,
                        };

                        foreach (DiagnosticItem child in items)
                        {
                            item.Items.Add(new DiagnosticItemViewModel()
                            {
                                Variable = child,
                            });
                        }
                        DiagnosticList.Add(item);
                    }
                }
            }
        }

        /// <summary>
        /// Wraps each model process variable in a view model, in the order the device lists them;
        /// nothing is added when the device or its list is null.
        /// </summary>
        private void CreateProcessVariables()
        {
            if (Device != null && Device.ProcessVariables != null)
            {
                foreach (ProcessVariable var in Device.ProcessVariables)
                {
                    this.ProcessVariables.Add(new ProcessVariableViewModel() { Variable = var});
                }
            }
        }

        public virtual string ErrorString
        {
            // Recomputed on every read. Each group adds the alarm texts of its Warn or Error items
            // whose filter flag is set, and the set drops duplicates. The texts are then joined
            // with a trailing space after each, so alarms A, B, A give "A B ".
            get {

                HashSet<string> hsAlarms = new HashSet<string>();
                foreach (DiagnosticGroupViewModel item in DiagnosticList)
                {
                    item.RefreshErrorString(ViewState, ref hsAlarms);
                }

                string szError = "";
                foreach (string alarm in hsAlarms)
                {
                    szError += alarm + " ";
                }

                return szError;
            }
        }

        /// <summary>
        /// Starts as Unknown and stays so until the first RefreshDeviceStatus, which assigns only
        /// None, Warn or Error.
        /// </summary>
        Status deviceStatus = Status.Unknown;
        public Status DeviceStatus
        {
            get { return deviceStatus; }
            private set
            {
                deviceStatus = value;
                RaisePropertyChanged("DeviceStatus");
            }
        }

        string deviceStatusLabel = Strings.DeviceStatusLabel_Unknown;
        public string DeviceStatusLabel
        {
            get { return deviceStatusLabel; }
            set
            {
                deviceStatusLabel = value;
                RaisePropertyChanged("DeviceStatusLabel");
            }
        }

        /// <summary>
        /// ErrorString and ShowNoError both read ViewState, so they are re-raised here;
        /// DeviceStatus is not, because the filter does not change it.
        /// </summary>
        private void OnViewStateChanged(object sender, ViewStateEventArgs e)
        {
            RefreshViewFilter();
            RaisePropertyChanged("ErrorString");
            RaisePropertyChanged("ShowNoError");
        }

        /// <summary>
        /// True only when the Normal filter is off and no Warn or Error item passes the current
        /// filter; with Normal on it is always false. For a filter of Warn only with every item
        /// None, the set stays empty and the result is true.
        /// </summary>
        public bool ShowNoError
        {
            get
            {
                bool bResult = (ViewState & ViewState.Normal) == 0;
                if (bResult)
                {
                    HashSet<object> hsTable = new HashSet<object>();
                    foreach (DiagnosticGroupViewModel item in DiagnosticList)
                    {
                        item.GetVisiableErrorItems(ViewState, ref hsTable);
                    }

                    bResult = hsTable.Count() <= 0;
                }

                return bResult;
            }
        }

        /// <summary>
        /// Statuses are pulled from the model first because the item and group visibility set by
        /// the filter are computed from them; reversing the steps would filter on stale statuses.
        /// The notifications follow so that bound views re-read everything together.
        /// </summary>
        public void Refresh()
        {
            RefreshDeviceStatus();
            RefreshProcessVariables();
            RefreshViewFilter();

            RaisePropertyChanged("DeviceStatus");
            RaisePropertyChanged("ProcessVariables");
            RaisePropertyChanged("DiagnosticList");

            RaisePropertyChanged("ShowNoError");
            RaisePropertyChanged("ErrorString");
            RaisePropertyChanged("DeviceStatusLabel");
        }

        private void RefreshProcessVariables()
        {
            foreach (ProcessVariableViewModel item in this.ProcessVariables)
            {
                item.Refresh();
            }
        }

        private void RefreshViewFilter()
        {
            foreach (DiagnosticGroupViewModel diagnosticItemModel in this.DiagnosticList)
            {
                diagnosticItemModel.RefreshViewFilter(this.ViewState);
            }
        }

        /// <summary>
        /// Each group first pulls its items' statuses, then the worst group status wins. Error
        /// stops the scan, Warn is kept unless an Error follows, and an empty list gives None. For
        /// groups Warn, None, Error the result is Error.
        /// </summary>
        private void RefreshDeviceStatus()
        {
            foreach (DiagnosticGroupViewModel diagnosticItemModel in this.DiagnosticList)
            {
                diagnosticItemModel.RefreshStatus();
            }

            Status tempStatus = Status.None;
            foreach (DiagnosticGroupViewModel diagnosticItemModel in this.DiagnosticList)
            {
                Status status = diagnosticItemModel.Status;
                if (status == Status.Error)
                {
                    tempStatus = Status.Error;
                    break;
                }
                else if (status == Status.Warn)
                {
                    tempStatus = Status.Warn;
                }
            }

            this.DeviceStatus = tempStatus;
            // Maps the aggregate status to its resource string and publishes it through the
            // notifying setter.
            string label = string.Empty;
            if (this.DeviceStatus == Status.Unknown)
            {
                label = Strings.DeviceStatusLabel_Unknown;
            }
            else if (this.DeviceStatus == Status.None)
            {
                label = Strings.DeviceStatusLabel_Normal;
            }
            else if (this.DeviceStatus == Status.Warn)
            {
                label = Strings.DeviceStatusLabel_Warning;
            }
            else if (this.DeviceStatus == Status.Error)
            {
                label = Strings.DeviceStatusLabel_Error;
            }
            DeviceStatusLabel = label;
        }

        #region Upload

        /// <summary>
        /// The worker is created on the first StartUpload and reused by later runs; uiDispatcher is
        /// the thread that Refresh is marshalled to.
        /// </summary>
        BackgroundWorker uploadWorker = null;
        System.Windows.Threading.Dispatcher uiDispatcher = null;
        bool showCommError = false;

        /// <summary>
        /// A call made while a run is active does nothing, so at most one read loop exists at a
        /// time. Without a Device no run starts, though the dispatcher is still captured and the
        /// worker still created.
        /// </summary>
        public void StartUpload()
        {
            if (uploadWorker != null && uploadWorker.IsBusy)
                return;

            // The view's Loaded handler calls this on the UI thread, whose dispatcher runs Refresh.
            uiDispatcher = System.Windows.Threading.Dispatcher.CurrentDispatcher;

            if (uploadWorker == null)
            {
                // Cancellation support lets CancelAsync set CancellationPending, which the loop
                // polls; no progress or completion handler is attached here.
                uploadWorker = new BackgroundWorker();{
                    uploadWorker.WorkerSupportsCancellation = true;
                    uploadWorker.DoWork +=new DoWorkEventHandler(OnUploadDoWork);
                };
            }

            if (Device != null)
            {
                // The variable list is handed over as the work argument, so the loop keeps reading
                // the list Device held at start even if Device is replaced later.
                uploadWorker.RunWorkerAsync(Device.Variables);
            }
        }

        /// <summary>
        /// Runs on a worker thread. The argument must be a List of Variable; any other type, or an
        /// empty list, ends the run at once without reading.
        /// </summary>
        private void OnUploadDoWork(object sender, DoWorkEventArgs e)
        {
            List<QualeNor.Model.Variables.Variable> variables = e.Argument as List<QualeNor.Model.Variables.Variable>;
            if (variables == null || variables.Count <= 0)
                return;

            bool bCancel = false;

            // The first read waits half a second, and cancellation is checked every 100 ms during
            // that wait.
            long TickStart = DateTime.Now.Ticks;
            TimeSpan SleepSpan = new TimeSpan(0, 0, 0, 0, 500);
            while (DateTime.Now.Ticks - TickStart < SleepSpan.Ticks)
            {
                if (uploadWorker.CancellationPending)
                {
                    bCancel = true;
                    break;
                }

                Thread.Sleep(100);
            }

            // Each cycle reads every variable in order and stops at the first failure, where Read
            // returning false and a VariableCommException count alike; other exceptions escape and
            // end the run.
            while (!bCancel)
            {
                Trace.WriteLine(string.Format("Start upload variable : {0}", DateTime.Now.ToLocalTime()));

                bool bSuccess = true;
                foreach (QualeNor.Model.Variables.Variable var in variables)
                {
                    // Checked before each read, so a long variable list can be abandoned mid-cycle
                    // without a refresh.
                    if (uploadWorker.CancellationPending)
                    {
                        bCancel = true;
                        break;
                    }

                    try
                    {
                        bSuccess = var.Read();
                        Trace.WriteLine(string.Format("upload variable: {0}.{1}.{2}", var.BlockTag, var.ParameterName, var.SubParameterName));
                    }
                    catch(VariableCommException ex)
                    {
                        bSuccess = false;
                        Trace.WriteLine(ex.Message);
                    }

                    if (!bSuccess)
                        break;
                }
                Trace.WriteLine(string.Format("End upload variable : {0}", DateTime.Now.ToLocalTime()));

                if (bCancel)
                    break;

                if (bSuccess)
                {
                    // Refresh and ShowCommError run on the UI thread, so they never overlap a
                    // rebuild of the lists there.
                    uiDispatcher.Invoke(new Action(() =>
                    {
                        Refresh();
                        ShowCommError = false;
                    }));
                }
                else
                {
                    // A failed read ends the loop; the run finishes without cancellation, and
                    // reading resumes only after another StartUpload.
                    ShowCommError = true;
                    Trace.WriteLine("read has error, stop cycle upload");
                    break;
                }

                // 自动刷新诊断数据的时间设置为：15000, 15000/500 = 30
                TickStart = DateTime.Now.Ticks;
                // The wait between cycles is polled every 100 ms, so cancellation ends the run
                // within about that time instead of after the full interval.
                SleepSpan = new TimeSpan(0, 0, 0, 0, 15000);
                while (DateTime.Now.Ticks - TickStart < SleepSpan.Ticks)
                {
                    if (uploadWorker.CancellationPending)
                    {
                        bCancel = true;
                        break;
                    }

                    Thread.Sleep(100);
                }
            }
            // Marks the run as cancelled for BackgroundWorker, so a completion handler sees
            // Cancelled as true only when cancellation, not a failed read, stopped it.
            e.Cancel = bCancel;
        }

        /// <summary>
        /// Only requests cancellation; the loop exits at its next poll, which may come after a read
        /// in progress completes.
        /// </summary>
        public void CancelUpload()
        {
            if (uploadWorker != null && uploadWorker.IsBusy)
            {
                uploadWorker.CancelAsync();
            }
        }

        /// <summary>
        /// Set to true when a read cycle fails and reset to false after each successful refresh.
        /// </summary>
        public bool ShowCommError
        {
            get { return showCommError; }
            set
            {
                showCommError = value;
                RaisePropertyChanged("ShowCommError");
            }
        }

        #endregion
    }
}
