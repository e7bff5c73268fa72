/*
 * Keeps a device's diagnostic variables in step with a WPF screen: it reads them on background
 * workers, turns the values into bindable items, and writes the edited ones back. A full read
 * (UploadAllVariables) ends in Refresh, which rebuilds each derived section: the diag mode
 * selection, the option and alarm check boxes, the sensitivity preset, the scaled dpavg strings
 * and the alert statuses. After a successful full read, a polling loop re-reads the dynamic
 * variables every 30 seconds and refreshes only the dpavg strings and alerts. A download writes
 * the edited writable variables in a fixed order and, on success, starts a full read. Full read
 * and download share one worker whose busy state gates all three commands, and each cancels the
 * polling loop before it starts.
 */
using System;
using System.Collections.Generic;
using System.Linq;

using WPF.MVVM.Componets;
using QualeNor.TORSADEX.EJX910.Model;

using QualeNor.Model.Variables;
using System.ComponentModel;
using System.Diagnostics;
using QualeNor.Model;
using System.Runtime.CompilerServices;
using System.Windows.Input;
using WPF.MVVM.Componets.Commands;
using System.Threading;
using System.Windows.Forms;
using System.Windows.Threading;
using QualeNor.TORSADEX.EJX910.View;
using System.Windows.Controls;
using System.Windows;

namespace QualeNor.TORSADEX.EJX910.ViewModel
{
    /// <summary>
    /// Several members find their variable or build their item list on first getter access and
    /// cache it, so each lookup by name runs once per instance. The UI edits a variable by setting
    /// its DisplayValue, while device reads are taken from Value.
    /// </summary>
    public class TORSADEXViewModel : ObservableObject
    {

        /// <summary>
        /// Backs ShowCommError. It is set true when a read or write batch or a polling cycle fails,
        /// and cleared when a batch starts or a polling cycle succeeds.
        /// </summary>
        private bool hasCommError = false;
        /// <summary>
        /// A new worker replaces this one for every full read and every download. Because both jobs
        /// use this one field and check IsBusy first, they never overlap.
        /// </summary>
        private BackgroundWorker uploadDownnloadWorker;
        /// <summary>
        /// Created on the first polling request and reused afterwards, so its DoWork handler is
        /// attached only once.
        /// </summary>
        private BackgroundWorker dynamicVariableUploadWorker;
        private RelayCommand uploadFromDeviceCommand;
        private RelayCommand downloadToDeviceCommand;

        private List<DiagModeItem> diagModeEnumItems;
        private TORSADEXVariable diagMode;
        private TORSADEXVariable stopDiagMode;
        /// <summary>
        /// Written directly by RefreshDiagMode, so values read from the device skip the REFERENCE
        /// confirmation and the DisplayValue edit that the public setter performs.
        /// </summary>
        private DiagModeItem selectedDiagModeItem;

        private List<CheckBoxItem> diagOptionItems;
        private Variable diagOption;

        private CheckBoxItem alarmSummaryDisabledItem;
        private Variable alaramSummaryDisabled;

        /// <summary>
        /// Holds one value per sensitivity symbol for the Custom preset. It is restored to the
        /// variables when Custom is selected again.
        /// </summary>
        private Dictionary<string, float> sensitivityValues;
        private List<SensitivityItem> sensitivityItems;
        /// <summary>
        /// The preset matched at the last refresh. SensitivityItemChanged compares the current
        /// selection with it.
        /// </summary>
        private SensitivityItem initSensitivityItem;
        private SensitivityItem selectedSensitivityItem;

        private RelayCommand tuningCommand;

        private Variable diagError;
        private Variable diagApplicable;
        private List<AlertItem> alertItems;
        /// <summary>
        /// Masks whose alert status depends only on diag_err. The list on the next line is for
        /// masks that also need the diag_applicable bit.
        /// </summary>
        private List<ulong> diagErorAlertItemMasks;
        private List<ulong> diagApplicableAlertItemMasks;

        /// <summary>
        /// Supplies the variable list, the threshold tables, the sensitivity symbols and the set of
        /// variables whose write failures are tolerated.
        /// </summary>
        private TORSADEXVariables variableTable = new TORSADEXVariables();

        public List<TORSADEXVariable> Variables
        {
            get
            {
                return variableTable.Variables;
            }
        }

        /// <summary>
        /// Returns the first variable with an exact name match, or null. Callers that go on to
        /// .Variable therefore need the name to be present.
        /// </summary>
        private TORSADEXVariable FindTORSADEXVariable(string name)
        {
            return Variables.Where(v => v.Name == name).FirstOrDefault();
        }

        /// <summary>
        /// Order matters only in that each Refresh* reads the Value last stored in the variables.
        /// It is called after a full read succeeds, so every section reflects that read.
        /// </summary>
        public void Refresh()
        {
            base.RaisePropertyChanged("Variables");

            RefreshDiagMode();
            RefreshDiagOption();
            RefreshAlaramSummaryDisabled();
            RefreshSensitivity();
            RefreshDpavgValues();
            RefreshAlerts();
        }

        /// <summary>
        /// The setter raises the notification itself; several callers raise it again after changing
        /// IsBusy.
        /// </summary>
        public bool ShowCommError
        {
            get
            {
                return hasCommError;
            }
            set
            {
                hasCommError = value;
                base.RaisePropertyChanged("ShowCommError");
            }
        }

        /// <summary>
        /// Reflects only the read/download worker, not the polling loop, so commands stay enabled
        /// while polling runs.
        /// </summary>
        public bool IsBusy
        {
            get
            {
                return uploadDownnloadWorker != null && uploadDownnloadWorker.IsBusy;
            }
        }

        /// <summary>
        /// Only a request: OnUploadVariables sees it before its next read and stops with result
        /// false, so the completion handler sets ShowCommError.
        /// </summary>
        public void CancelUploadVariables()
        {
            if (uploadDownnloadWorker != null
                && uploadDownnloadWorker.IsBusy)
            {
                uploadDownnloadWorker.CancelAsync();
            }
        }

        /// <summary>
        /// Returns silently if a read or download is already running. Otherwise it snapshots the
        /// readable variables and runs them on a fresh worker.
        /// </summary>
        public void UploadAllVariables()
        {
            if (uploadDownnloadWorker != null
                && uploadDownnloadWorker.IsBusy)
            {
                return;
            }

            uploadDownnloadWorker = new BackgroundWorker();
            uploadDownnloadWorker.WorkerSupportsCancellation = true;
            uploadDownnloadWorker.WorkerReportsProgress = true;
            uploadDownnloadWorker.DoWork += new DoWorkEventHandler(OnUploadVariables);
            uploadDownnloadWorker.RunWorkerCompleted += new RunWorkerCompletedEventHandler(OnUploadAllVariablesCompleted);

            // Keeps entries whose access flags include Readable and that have an underlying
            // Variable. The list is built on the calling thread before the worker starts.
            List<Variable> readableVariablesTable = (from v in Variables
                                                     where (v.Access & TORSADEXAccessType.Readable) == TORSADEXAccessType.Readable && v.Variable != null
                                                     select v.Variable).ToList();


            // Stops the polling loop so its reads do not interleave with the full read. Polling
            // resumes from the completion handler only if the read succeeds.
            CancelUploadDynamicVariables();

            ShowCommError = false;

            uploadDownnloadWorker.RunWorkerAsync(readableVariablesTable);

            base.RaisePropertyChanged("IsBusy");
            base.RaisePropertyChanged("ShowCommError");
        }

        /// <summary>
        /// Runs when the worker finishes. InvalidateRequerySuggested makes WPF re-query CanExecute,
        /// re-enabling the commands now that IsBusy is false.
        /// </summary>
        private void OnUploadAllVariablesCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            if (e.Result is bool && (bool)e.Result)
            {
                Refresh();
                // Polling restarts only after a successful read. A failed read leaves it stopped
                // until the next successful full read.
                UploadDynamicVarialbes();
            }
            else
            {
                ShowCommError = true;
            }

            base.RaisePropertyChanged("IsBusy");
            base.RaisePropertyChanged("ShowCommError");
            CommandManager.InvalidateRequerySuggested();
        }

        /// <summary>
        /// Reads each variable in order and stops at the first failure or cancellation. For
        /// example, if the third of ten reads returns false, the remaining seven are not attempted
        /// and the result is false.
        /// </summary>
        private void OnUploadVariables(object sender, DoWorkEventArgs e)
        {
            List<Variable> readableVariablesTable = e.Argument as List<Variable>;
            if (readableVariablesTable == null && readableVariablesTable.Count <= 0)
            {
                return;
            }

            bool result = true;

            foreach (Variable v in readableVariablesTable)
            {
                if (((BackgroundWorker)sender).CancellationPending)
                {
                    result = false;
                    break;
                }

                try
                {
                    string name = string.Format("Read : {0}.{1}.{2}", v.BlockTag, v.ParameterName, v.SubParameterName);
                    Trace.WriteLine(name);

                    // Both a false return and a caught communication or invalid-data exception
                    // count as failure. Other exception types are not caught here.
                    result = v.Read();
                }
                catch (VariableCommException vce)
                {

                    result = false;
                    Trace.WriteLine(vce.Message);
                }
                catch (VariableInvalidDataException vie)
                {
                    result = false;
                    Trace.WriteLine(vie.Message);
                }

                if (!result)
                {
                    break;
                }
            }

            // A cancelled run also ends with false, because e.Cancel is left unset and the
            // completion handler treats false as a communication error.
            e.Result = result;
        }


        /// <summary>
        /// Collects the variables marked ParameterAttr.Dynamic on each call, so the list reflects
        /// the current variable table.
        /// </summary>
        public void UploadDynamicVarialbes()
        {

            // If a previous loop has not yet noticed its cancellation, this call returns without
            // starting a new loop.
            if (dynamicVariableUploadWorker != null
                && dynamicVariableUploadWorker.IsBusy)
            {
                return;
            }

            if (dynamicVariableUploadWorker == null)
            {
                dynamicVariableUploadWorker = new BackgroundWorker();
                dynamicVariableUploadWorker.WorkerSupportsCancellation = true;
                dynamicVariableUploadWorker.WorkerReportsProgress = true;
                dynamicVariableUploadWorker.DoWork += new DoWorkEventHandler(OnDynamicUploadVariables);
            }

            List<Variable> dynamicVariables = new List<Variable>();

            foreach (TORSADEXVariable ir in Variables)
            {
                if (ir.Variable != null && ir.Variable.ParameterAttr == ParameterAttr.Dynamic)
                {
                    dynamicVariables.Add(ir.Variable);
                }
            }

            // The worker gets no completion handler. Results reach the UI only through the refresh
            // calls made inside the loop.
            dynamicVariableUploadWorker.RunWorkerAsync(dynamicVariables);
        }

        /// <summary>
        /// Only requests cancellation. The loop exits within about 100 ms while waiting, or before
        /// its next read while reading.
        /// </summary>
        public void CancelUploadDynamicVariables()
        {
            if (dynamicVariableUploadWorker != null)
            {
                dynamicVariableUploadWorker.CancelAsync();
            }
        }

        /// <summary>
        /// Loops until cancelled. Each cycle waits 30 seconds, then reads every dynamic variable
        /// once and refreshes the UI state fed by them.
        /// </summary>
        private void OnDynamicUploadVariables(object sender, DoWorkEventArgs e)
        {

            List<Variable> dynamicVariables = e.Argument as List<Variable>;
            if (dynamicVariables == null && dynamicVariables.Count <= 0)
            {
                return;
            }

            bool cancel =  false;
            // Thirty seconds. The wait is measured from baseTicks, which is reset at the start of
            // each read pass, so reads begin about 30 seconds plus the previous pass's read time
            // apart.
            TimeSpan durations = new TimeSpan(0, 0, 30);
            long baseTicks = DateTime.Now.Ticks;
            while (!cancel)
            {
                while ((DateTime.Now.Ticks - baseTicks) < durations.Ticks)
                {
                    if (dynamicVariableUploadWorker.CancellationPending)
                    {
                        cancel = true;
                        break;
                    }

                    // Sleeping in 100 ms steps instead of one 30 s sleep keeps cancellation
                    // responsive.
                    Thread.Sleep(100);
                }

                if (!cancel)
                {
                    baseTicks = DateTime.Now.Ticks;
                    Trace.WriteLine(string.Format("Start Dynamic upload variable : {0}", DateTime.Now.ToString()));

                    bool result = true;
                    foreach (Variable v in dynamicVariables)
                    {
                        if (dynamicVariableUploadWorker.CancellationPending)
                        {
                            cancel = true;
                            break;
                        }

                        try
                        {
                            result = v.Read();
                            string name = string.Format("Dynamic upload variable: {0}.{1}.{2}", v.BlockTag, v.ParameterName, v.SubParameterName);
                            Trace.WriteLine(name);
                        }
                        catch (VariableCommException vce)
                        {
                            result = false;
                            Trace.WriteLine(vce.Message);
                        }
                        catch (VariableInvalidDataException vie)
                        {
                            result = false;
                            Trace.WriteLine(vie.Message);
                        }

                        // The first failed read ends this pass, but not the loop; the next pass
                        // starts again after another 30 seconds.
                        if (!result)
                        {
                            break;
                        }
                    }

                    Trace.WriteLine(string.Format("End Dynamic upload variable : {0}", DateTime.Now.ToLocalTime()));

                    // A cancelled pass changes no UI state.
                    if (!cancel)
                    {
                        if (result)
                        {
                            // Only what the polled values feed is refreshed: the diag mode, the
                            // check boxes and the sensitivity keep the user's pending edits.
                            RefreshDpavgValues();
                            RefreshAlerts();
                            ShowCommError = false;
                        }
                        else
                        {
                            // A failed pass shows the error while the loop keeps running, and a
                            // later successful pass clears it.
                            ShowCommError = true;
                        }
                    }
                }
            }

            e.Cancel = cancel;
        }

        /// <summary>
        /// Builds the write list on the calling thread, checks it for invalid values, then starts
        /// it on a fresh worker. Returns silently if a read or download is running.
        /// </summary>
        public void DownloadEditedVariables()
        {

            if (uploadDownnloadWorker != null
                && uploadDownnloadWorker.IsBusy)
            {
                return;
            }

            uploadDownnloadWorker = new BackgroundWorker();
            uploadDownnloadWorker.WorkerSupportsCancellation = true;
            uploadDownnloadWorker.WorkerReportsProgress = true;
            uploadDownnloadWorker.DoWork += new DoWorkEventHandler(OnDownnloadVariables);
            uploadDownnloadWorker.RunWorkerCompleted += new RunWorkerCompletedEventHandler(OnDownloadVariablesCompleted);


            List<Variable> modifiedVariableTable = new List<Variable>();
            bool hasOnStopModifiedItem = false;
            foreach (TORSADEXVariable ir in Variables)
            {
                // A variable qualifies only if its access includes Writable, it has a Variable, it
                // is not constant, and it is Modified.
                if ((ir.Access & TORSADEXAccessType.Writable) == TORSADEXAccessType.Writable
                    && ir.Variable != null && !ir.Variable.IsConstant
                    && ir.Variable.Modified)
                {
                    // Diag mode is left out here and appended last below, so it is always written
                    // after every other edit.
                    if (ir.Variable == DiagMode.Variable)
                    {
                        continue;
                    }
                    // Marks that at least one edited variable needs the diagnosis stopped before
                    // it can be written.
                    if ((ir.Access & TORSADEXAccessType.WritableOnStopDiagMode) == TORSADEXAccessType.WritableOnStopDiagMode)
                    {
                        hasOnStopModifiedItem = true;
                    }

                    modifiedVariableTable.Add(ir.Variable);
                }
            }

            if (hasOnStopModifiedItem)
            {
                // Bracketing example: with edits A (on-stop) and B, the list becomes
                // [stop_diag_mode, A, B, diag_mode]. The StopDiagMode getter sets that variable's
                // DisplayValue to "0" on each access, and diag_mode is rewritten at the end even
                // if it was not edited.
                modifiedVariableTable.Insert(0, StopDiagMode.Variable);
                modifiedVariableTable.Add(DiagMode.Variable);
            }
            else if (DiagMode.Variable.Modified)
            {
                modifiedVariableTable.Add(DiagMode.Variable);
            }

            {
                // Checks the whole list, including the added diag mode variables, before anything
                // is written. A single invalid value cancels the download with a message.
                bool hasInvalid = false;
                foreach (Variable v in modifiedVariableTable)
                {
                    if (v.InvalidValue)
                    {
                        hasInvalid = true;
                        break;
                    }
                }

                if (hasInvalid)
                {
                    System.Windows.MessageBox.Show("Some parameter has invalid value.", "Download to Device", MessageBoxButton.OK, MessageBoxImage.Information);
                    // The worker created above was never started, so IsBusy is still false and the
                    // commands stay enabled.
                    base.RaisePropertyChanged("IsBusy");
                    return;
                }

                CancelUploadDynamicVariables();

                ShowCommError = false;

                // Polling was cancelled just above. It restarts only through the full read that
                // follows a successful download.
                uploadDownnloadWorker.RunWorkerAsync(modifiedVariableTable);

                base.RaisePropertyChanged("IsBusy");
                base.RaisePropertyChanged("ShowCommError");

            }
        }

        /// <summary>
        /// On success, everything is read back with UploadAllVariables, which refreshes the UI and
        /// restarts polling. On failure, polling stays stopped.
        /// </summary>
        private void OnDownloadVariablesCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            if (e.Result is bool && (bool)e.Result)
            {
                UploadAllVariables();
            }
            else
            {
                ShowCommError = true;
            }

            base.RaisePropertyChanged("IsBusy");
            base.RaisePropertyChanged("ShowCommError");
            CommandManager.InvalidateRequerySuggested();
        }

        /// <summary>
        /// Writes in list order with no cancellation check, so once started it runs until the list
        /// ends or a write fails.
        /// </summary>
        private void OnDownnloadVariables(object sender, DoWorkEventArgs e)
        {

            List<Variable> modifiedVariableTable = e.Argument as List<Variable>;
            if (modifiedVariableTable == null && modifiedVariableTable.Count <= 0)
            {
                return;
            }

            bool result = true;

            foreach (Variable v in modifiedVariableTable)
            {
                try
                {
                    result = v.Write();
                }
                catch (VariableCommException vce)
                {

                    result = false;
                    Trace.WriteLine(vce.Message);
                }
                catch (VariableInvalidDataException vie)
                {
                    result = false;
                    Trace.WriteLine(vie.Message);
                }

                // A failure on a variable listed in PossibleWriteFailedVariables is treated as
                // success, and the loop goes on to the next write.
                if (!result && IsIgnoreWriteFailedVariable(v))
                {
                    result = true;
                }

                // Any other failure stops the batch. Writes already made stay on the device, and
                // no read-back follows because the result is false.
                if (!result)
                {
                    break;
                }
            }

            e.Result = result;
        }

        /// <summary>
        /// Returns false when either the variable or the table's list is null, so such failures are
        /// never tolerated.
        /// </summary>
        private bool IsIgnoreWriteFailedVariable(Variable v)
        {
            bool result = false;
            if (v != null && variableTable.PossibleWriteFailedVariables != null)
            {
                result = variableTable.PossibleWriteFailedVariables.Contains(v);
            }

            return result;
        }

        #region [ variable upload/download ]
        /// <summary>
        /// Created on first access and cached. Its CanExecute is !IsBusy and is re-evaluated when a
        /// worker completes.
        /// </summary>
        public ICommand UploadFromDeviceCommand
        {
            get
            {
                if (uploadFromDeviceCommand == null)
                {
                    uploadFromDeviceCommand = new RelayCommand(
                        param => this.OnUploadFromDevice(param),
                        param => this.OnCanUploadFromDevice(param)
                        );
                }

                return uploadFromDeviceCommand;
            }
        }

        private bool OnCanUploadFromDevice(object e)
        {
            return !IsBusy;
        }

        virtual protected void OnUploadFromDevice(object e)
        {
            UploadAllVariables();
        }

        public ICommand DownloadToDeviceCommand
        {
            get
            {
                if (downloadToDeviceCommand == null)
                {
                    downloadToDeviceCommand = new RelayCommand(
                        param => this.OnDownloadToDevice(param),
                        param => this.OnCanDownloadToDevice(param)
                        );
                }

                return downloadToDeviceCommand;
            }
        }

        private bool OnCanDownloadToDevice(object e)
        {
            return !IsBusy;
        }

        virtual protected void OnDownloadToDevice(object e)
        {
            DownloadEditedVariables();
        }
        #endregion

        #region [ diag mode ]

        /// <summary>
        /// The index order gives the order of the combo box entries. Each Mode is cast to byte when
        /// compared with the device value.
        /// </summary>
        public List<DiagModeItem> DiagModeEnumItems
        {
            get
            {
                if (diagModeEnumItems == null)
                {
                    diagModeEnumItems = new List<DiagModeItem>()
                    {
                        new DiagModeItem(){ Label = "STOP", Mode = DiagModeEnumType.Stop},
                        new DiagModeItem(){ Label = "CALC", Mode = DiagModeEnumType.Calculation},
                        new DiagModeItem(){ Label = "REFERENCE", Mode = DiagModeEnumType.Reference},
                    };
                }

                return diagModeEnumItems;
            }
        }

        /// <summary>
        /// Found by name on first use and cached. DownloadEditedVariables needs both this and its
        /// Variable to be present.
        /// </summary>
        public TORSADEXVariable DiagMode
        {
            get
            {
                if (diagMode == null)
                {
                    diagMode = FindTORSADEXVariable("diag_mode");
                }

                return diagMode;
            }
        }

        public TORSADEXVariable StopDiagMode
        {
            get
            {
                if (stopDiagMode == null)
                {
                    stopDiagMode = FindTORSADEXVariable("stop_diag_mode");
                }

                // This runs on every access, not only the first, so each download that prepends
                // the stop variable writes "0".
                stopDiagMode.Variable.DisplayValue = "0";
                return stopDiagMode;
            }
        }

        /// <summary>
        /// Must be set by the view before a REFERENCE change can be declined, because the setter
        /// below uses it.
        /// </summary>
        public Dispatcher ViewDispatcher { get; set; }

        public DiagModeItem SelectedDiagModeItem
        {
            get
            {
                return selectedDiagModeItem;
            }
            set
            {
                // The value must not be null, because the confirmation reads its Mode.
                if (ConfirmChangItemTo(value))
                {
                    selectedDiagModeItem = value;
                    OnSelectedDiagModeItemChanged(selectedDiagModeItem);
                    base.RaisePropertyChanged("SelectedDiagModeItem");
                }
                else
                {
                    // When the user declines, the field keeps the old item. The deferred
                    // notification makes the bound control read it back after the current binding
                    // update has finished.
                    ViewDispatcher.TryBeginInvoke(() =>
                    {
                        base.RaisePropertyChanged("SelectedDiagModeItem");
                    });
                }
            }
        }

        /// <summary>
        /// Only a change to REFERENCE asks for confirmation; Cancel is the default button. Every
        /// other mode is accepted.
        /// </summary>
        private bool ConfirmChangItemTo(DiagModeItem item)
        {
            if (item.Mode == DiagModeEnumType.Reference)
            {
                MessageBoxResult dlgResult = System.Windows.MessageBox.Show("Are you sure to change Diag Mode to REFERENCE ?",
                    "Diag Mode", MessageBoxButton.OKCancel, MessageBoxImage.Question, MessageBoxResult.Cancel);
                return dlgResult == MessageBoxResult.OK;
            }

            return true;
        }

        /// <summary>
        /// Finds the device enum entry whose numeric value equals the mode's byte value and puts
        /// that number in DisplayValue. If no entry matches or EnumList is null, nothing is
        /// changed.
        /// </summary>
        private void OnSelectedDiagModeItemChanged(DiagModeItem value)
        {
            if (DiagMode != null)
            {
                List<EnumInfo> enumList = DiagMode.EnumList;
                if (enumList != null)
                {
                    ulong vival;
                    foreach (EnumInfo info in enumList)
                    {
                        if (ulong.TryParse(info.Value.ToString(), out vival)
                            && vival == (byte)value.Mode)
                        {
                            DiagMode.Variable.DisplayValue = vival.ToString();
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Maps the device Value to the item with the same byte value. If the value does not parse
        /// or no item matches, the selection becomes null.
        /// </summary>
        private void RefreshDiagMode()
        {
            selectedDiagModeItem = null;
            if (DiagModeEnumItems != null && DiagMode != null && DiagMode.Variable != null)
            {
                ulong vival;

                if (ulong.TryParse(DiagMode.Variable.Value.ToString(), out vival))
                {
                    selectedDiagModeItem = DiagModeEnumItems.Where(i => (byte)i.Mode == vival).FirstOrDefault();
                }
            }

            base.RaisePropertyChanged("SelectedDiagModeItem");
        }
        #endregion


        #region [ daig option ]

        /// <summary>
        /// Each check box owns one bit of diag_option. Any property change on a box recomputes the
        /// whole DisplayValue through OnDiagOptionItemPropertyChanged.
        /// </summary>
        public List<CheckBoxItem> DiagOptionItems
        {
            get
            {
                if (diagOptionItems == null)
                {
                    diagOptionItems = new List<CheckBoxItem>() {
                        new CheckBoxItem(0x00008000, "Reflect Blockage to PV/SV/TV Status"),
                        new CheckBoxItem(0x00004000, "Flg Temp High Alarm"),
                        new CheckBoxItem(0x00002000, "Flg Temp Low Alarm"),                        
                        new CheckBoxItem(0x00001000, "Outside Diagnosis Range"),
                        new CheckBoxItem(0x00000800, "Invalid Ref fDP"),
                        new CheckBoxItem(0x00000400, "Invalid Ref fSPl"),
                        new CheckBoxItem(0x00000200, "Invalid Ref fSPh"),
                        new CheckBoxItem(0x00000100, "Invalid Ref BlkF"),
                        new CheckBoxItem(0x00000004, "A Blocking"),
                        new CheckBoxItem(0x00000080, "B Blocking"),
                        new CheckBoxItem(0x00000040, "High Side Blocking"),
                        new CheckBoxItem(0x00000020, "Low Side Blocking"),
                        new CheckBoxItem(0x00000010, "Large Fluctuation of High Side"),
                        new CheckBoxItem(0x00000008, "Large Fluctuation of Low Side"),
                    };

                    foreach (CheckBoxItem item in diagOptionItems)
                    {
                        item.PropertyChanged += new PropertyChangedEventHandler(OnDiagOptionItemPropertyChanged);
                    }
                }

                return diagOptionItems;
            }
        }

        /// <summary>
        /// Acts only when diag_option is a bit string. The new DisplayValue is the decimal text of
        /// the combined mask.
        /// </summary>
        private void OnDiagOptionItemPropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            Variable v = DiagOption;
            if (v != null && v.Type == TValueType.VALTYPE_BITSTRING)
            {
                ulong vival = GetEditingDiagOptionValue();
                v.DisplayValue = vival.ToString();

                base.RaisePropertyChanged("DiagOption");
            }
        }

        public Variable DiagOption
        {
            get
            {
                if (diagOption == null)
                {
                    diagOption = FindTORSADEXVariable("diag_option").Variable;
                }

                return diagOption;
            }
        }

        /// <summary>
        /// Starts from the device Value, then forces each box's bit on or off. Example: Value
        /// 0x8001 with only the 0x4000 box checked gives 0x4001. Bit 0x8000 is cleared because its
        /// box is unchecked, and bit 0x0001 passes through because no box owns it.
        /// </summary>
        private ulong GetEditingDiagOptionValue()
        {
            // ulong.Parse throws if Value's text is not an unsigned integer.
            ulong vival = ulong.Parse(DiagOption.Value.ToString());

            foreach (CheckBoxItem item in diagOptionItems)
            {
                if (item.IsChecked)
                {
                    vival |= item.Mask;
                }
                else
                {
                    vival &= ~(item.Mask);

                }
            }

            return vival;
        }

        /// <summary>
        /// Sets each box from the device Value. A box is checked only when its whole mask is set in
        /// the value.
        /// </summary>
        private void RefreshDiagOption()
        {
            Variable v = DiagOption;
            if (v != null)
            {
                ulong vval = ulong.Parse(v.Value.ToString());
                
                foreach (CheckBoxItem item in diagOptionItems)
                {

                    item.IsChecked = (vval & item.Mask) == item.Mask;
                }
            }
        }
        #endregion


        #region [ alaram summary disabled ]

        /// <summary>
        /// A single box owning bit 0x100 of alarm_sum_disabled. It uses the same compose-from-Value
        /// scheme as the diag option boxes.
        /// </summary>
        public CheckBoxItem AlarmSummaryDisabledItem
        {
            get
            {
                if (alarmSummaryDisabledItem == null)
                {
                    alarmSummaryDisabledItem = new CheckBoxItem(0x00000100, "Diag Alm Disabled");
                    alarmSummaryDisabledItem.PropertyChanged += new PropertyChangedEventHandler(OnAlarmSummaryDisabledItemPropertyChanged);
                }

                return alarmSummaryDisabledItem;
            }
        }

        private void OnAlarmSummaryDisabledItemPropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            ulong vival = GetEditingAlaramSummaryDisabledValue();
            AlaramSummaryDisabled.DisplayValue = vival.ToString();

            base.RaisePropertyChanged("AlaramSummaryDisabled");
        }


        private ulong GetEditingAlaramSummaryDisabledValue()
        {
            CheckBoxItem item = AlarmSummaryDisabledItem;

            // Bits other than the mask keep the device value, so toggling the box changes only bit
            // 0x100 in the DisplayValue.
            ulong vival = ulong.Parse(AlaramSummaryDisabled.Value.ToString());

            if (item.IsChecked)
            {
                vival |= item.Mask;
            }
            else
            {
                vival &= ~(item.Mask);

            }


            return vival;
        }

        public Variable AlaramSummaryDisabled
        {
            get
            {
                if (alaramSummaryDisabled == null)
                {
                    alaramSummaryDisabled = FindTORSADEXVariable("alarm_sum_disabled").Variable;
                }

                return alaramSummaryDisabled;
            }

        }

        /// <summary>
        /// Uses the AlarmSummaryDisabledItem property, so the box is created here if the view has
        /// not created it yet.
        /// </summary>
        private void RefreshAlaramSummaryDisabled()
        {
            ulong vval = ulong.Parse(AlaramSummaryDisabled.Value.ToString());

            CheckBoxItem item = AlarmSummaryDisabledItem;

            item.IsChecked = (vval & item.Mask) == item.Mask;
        }
        #endregion


        #region [ sensitivity ]

        public List<Dictionary<SensitivityTypes, Dictionary<string, float>>> ThresholdTables
        {
            get
            {
                return variableTable.ThresholdTables;
            }
        }

        /// <summary>
        /// Chooses a threshold table index from the three-character model code. Custom, or a model
        /// code not listed, gives null.
        /// </summary>
        private Dictionary<string, float> LoadThresholdTable(string model, SensitivityTypes sensitivityType)
        {
            if (sensitivityType == SensitivityTypes.Custom)
            {
                return null;
            }

            int index = -1;
            switch (model)
            {
                case "110":
                case "115":
                case "130":
                case "135":
                case "910":
                    index = 0;
                    break;
                case "118":
                case "210":
                case "438":
                case "310":
                case "430":
                case "440":
                case "510":
                case "530":
                case "610":
                case "630":
                    index = 1;
                    break;
                case "120":
                    index = 2;
                    break;
            }

            // An index beyond the available tables also gives null, so callers treat it like an
            // unknown model.
            if (index >= 0 && index < ThresholdTables.Count())
            {
                return ThresholdTables[index][sensitivityType];
            }


            return null;
        }

        /// <summary>
        /// Takes the three characters at positions 3 to 5 of the device model's DisplayValue; for
        /// example, "ABC110X" yields "110". A DisplayValue shorter than six characters makes
        /// Substring throw.
        /// </summary>
        private string GetDeviceModel()
        {
            Variable v = FindTORSADEXVariable("device_model").Variable;
            return v.DisplayValue.Substring(3, 3);
        }

        public List<string> SensitivitySymbols
        {
            get
            {
                return variableTable.SensitivitySymbols;
            }
        }

        /// <summary>
        /// Filled lazily with 0 for each symbol. OnPreSelectedSensitivityChanged replaces it with a
        /// snapshot when the selection leaves Custom.
        /// </summary>
        public Dictionary<string, float> SensitivityValues
        {
            get
            {
                if (sensitivityValues == null)
                {
                    sensitivityValues = new Dictionary<string, float>();
                    foreach (string symbol in SensitivitySymbols)
                    {
                        sensitivityValues.Add(symbol, 0);
                    }
                }

                return sensitivityValues;
            }
            set
            {
                sensitivityValues = value;
            }
        }

        public List<SensitivityItem> SensitivityItems
        {
            get
            {
                if (sensitivityItems == null)
                {
                    sensitivityItems = new List<SensitivityItem>() {
                        new SensitivityItem(SensitivityTypes.Custom, "Custom"),
                        new SensitivityItem(SensitivityTypes.High, "High"),                    
                        new SensitivityItem(SensitivityTypes.Median, "Medium"),
                        new SensitivityItem(SensitivityTypes.Low, "Low"),
                    };
                }

                return sensitivityItems;
            }
        }

        /// <summary>
        /// The order of steps matters. The Custom snapshot is taken before the field changes, then
        /// the chosen preset's values are pushed into the variables' DisplayValue.
        /// </summary>
        public SensitivityItem SelectedSensitivityItem
        {
            get
            {
                return selectedSensitivityItem;
            }
            set
            {
                // Must run before the assignment, because it checks the item that is being left.
                OnPreSelectedSensitivityChanged();
                selectedSensitivityItem = value;
                OnSelectedSensitivityChanged(value);

                base.RaisePropertyChanged("SelectedSensitivityItem");
                base.RaisePropertyChanged("SensitivityItemChanged");
                base.RaisePropertyChanged("SensitivityEditable");
            }
        }

        /// <summary>
        /// True when the user picked a preset different from the one matched at the last refresh.
        /// </summary>
        public bool SensitivityItemChanged
        {
            get
            {
                return initSensitivityItem != selectedSensitivityItem;
            }
        }

        /// <summary>
        /// Values can be edited only under Custom, or when nothing is selected.
        /// </summary>
        public bool SensitivityEditable
        {
            get
            {
                return SelectedSensitivityItem == null
                    || SelectedSensitivityItem.Type == SensitivityTypes.Custom;
            }
        }

        /// <summary>
        /// When leaving Custom, it saves each symbol variable's current Value so that choosing
        /// Custom again can restore those numbers.
        /// </summary>
        private void OnPreSelectedSensitivityChanged()
        {
            if (selectedSensitivityItem != null && selectedSensitivityItem.Type == SensitivityTypes.Custom)
            {
                SensitivityValues = GetSensitivityValues();
            }
        }

        private void OnSelectedSensitivityChanged(SensitivityItem value)
        {
            if (value != null)
            {
                if (value.Type == SensitivityTypes.Custom)
                {
                    SetSensitivityValues(SensitivityValues);
                }
                else
                {

                    // A preset's table is chosen by device model. If the model is unknown, the
                    // table is null and the variables are left as they are.
                    Dictionary<string, float> vlaues = LoadThresholdTable(GetDeviceModel(), value.Type);
                    SetSensitivityValues(vlaues);
                }
            }
        }

        /// <summary>
        /// Symbols whose variable is null are skipped. float.Parse throws if a Value's text is not
        /// a number.
        /// </summary>
        private Dictionary<string, float> GetSensitivityValues()
        {
            Dictionary<string, float> values = new Dictionary<string, float>();

            foreach (string symbol in SensitivitySymbols)
            {
                Variable v = FindTORSADEXVariable(symbol).Variable;
                if (v != null)
                {
                    values.Add(symbol, float.Parse(v.Value.ToString()));
                }
            }

            return values;
        }

        private void SetSensitivityValues(Dictionary<string, float> values)
        {
            if (values != null)
            {
                foreach (KeyValuePair<string, float> pair in values)
                {
                    Variable v = FindTORSADEXVariable(pair.Key).Variable;
                    if (v != null)
                    {
                        // The DisplayValue is written with two decimals; for example, 0.5 becomes
                        // "0.50".
                        v.DisplayValue = pair.Value.ToString("F2");
                    }
                }
            }
        }

        /// <summary>
        /// Selects the first preset whose table matches every current value exactly, and falls back
        /// to Custom. It then records that preset as the baseline for SensitivityItemChanged.
        /// </summary>
        private void RefreshSensitivity()
        {
            SensitivityValues = GetSensitivityValues();

            bool foundMatchingSensitity = false;
            string model = GetDeviceModel();
            if (!string.IsNullOrEmpty(model))
            {
                // Custom comes first in the list but has no table, so the presets are tried in the
                // order High, Medium, Low.
                foreach (SensitivityItem sitem in SensitivityItems)
                {
                    Dictionary<string, float> thresholdTable = LoadThresholdTable(model, sitem.Type);
                    if (thresholdTable != null)
                    {
                        foundMatchingSensitity = true;
                        foreach (KeyValuePair<string, float> p in SensitivityValues)
                        {
                            // The float comparison is exact, so 0.499 against a table value of 0.5
                            // counts as a mismatch. If SensitivityValues is empty, this loop never
                            // runs and High matches.
                            if (p.Value != thresholdTable[p.Key])
                            {
                                foundMatchingSensitity = false;
                                break;
                            }
                        }
                        if (foundMatchingSensitity)
                        {
                            selectedSensitivityItem = sitem;
                            break;
                        }
                    }
                }
            }

            if (!foundMatchingSensitity)
            {
                selectedSensitivityItem = SensitivityItems.Where(sitem => sitem.Type == SensitivityTypes.Custom).FirstOrDefault();
            }

            // Set after matching so that a refresh itself never reports a changed sensitivity.
            initSensitivityItem = selectedSensitivityItem;

            base.RaisePropertyChanged("SelectedSensitivityItem");
            base.RaisePropertyChanged("SensitivityItemChanged");
            base.RaisePropertyChanged("SensitivityEditable");
        }

        #endregion

        #region [ dpavg ]

        public string DpavgminValue
        {
            get
            {
                return dpavgminValue;
            }
        }

        public string DpavgmaxValue
        {
            get
            {
                return dpavgmaxValue;
            }
        }

        public string DpavgCurValue
        {
            get
            {
                return dpavgCurValue;
            }
        }

        public string DpavgRefValue
        {
            get
            {
                return dpavgRefValue;
            }
        }

        /// <summary>
        /// Each string shows "----" until the first RefreshDpavgValues call replaces it.
        /// </summary>
        string dpavgminValue = "----";
        string dpavgmaxValue = "----";
        string dpavgCurValue = "----";
        string dpavgRefValue = "----";

        /// <summary>
        /// Scales each stored value by primary_value_range_eu_100. Every Value must hold a boxed
        /// float, otherwise the unboxing casts throw.
        /// </summary>
        private void RefreshDpavgValues()
        {
            Variable pv_span = FindTORSADEXVariable("primary_value_range_eu_100").Variable;

            Variable dpavgmin = FindTORSADEXVariable("diag_lim_dpavgmin").Variable;
            // Example: a limit of 0.25 times a span of 100 gives 25, formatted with E3 as
            // "2.500E+001".
            dpavgminValue = string.Format("{0:E3}", ((float)dpavgmin.Value) * ((float)pv_span.Value));
            base.RaisePropertyChanged("DpavgminValue");

            Variable dpavgmax = FindTORSADEXVariable("diag_lim_dpavgmax").Variable;
            dpavgmaxValue = string.Format("{0:E3}", ((float)dpavgmax.Value) * ((float)pv_span.Value));
            base.RaisePropertyChanged("DpavgmaxValue");

            Variable dpavgcur = FindTORSADEXVariable("value_dpavg_value").Variable;
            dpavgCurValue = string.Format("{0:E3}", ((float)dpavgcur.Value) * ((float)pv_span.Value));
            base.RaisePropertyChanged("DpavgCurValue");

            Variable dpavgref = FindTORSADEXVariable("reference_dpavg_value").Variable;
            dpavgRefValue = string.Format("{0:E3}", ((float)dpavgref.Value) * ((float)pv_span.Value));
            base.RaisePropertyChanged("DpavgRefValue");
        }
        #endregion

        #region [ tuning ]

        public ICommand TuningCommand
        {
            get
            {
                if (tuningCommand == null)
                {
                    tuningCommand = new RelayCommand(
                        param => OnTuningCommand(param),
                        param => OnCanTuningCommand(param)
                        );
                }

                return tuningCommand;
            }
        }

        virtual protected bool OnCanTuningCommand(object e)
        {
            return !IsBusy;
        }

        /// <summary>
        /// Shows the tuning view modally inside a WinForms dialog. On OK, the computed flange
        /// temperature coefficient is placed in flg_temp_coef's DisplayValue; no device write
        /// happens here.
        /// </summary>
        virtual protected void OnTuningCommand(object e)
        {
            // Any exception raised while building or showing the dialog ends the command, and the
            // coefficient is left unchanged.
            try
            {
                TunningWinForm winformDlg = new TunningWinForm();
                TuningView tunningControl = new TuningView();
                // Setting DialogResult on a modal Form closes it, so the view closes the dialog
                // through this callback; true means OK.
                tunningControl.CloseAction = (result) =>
                    {
                        winformDlg.DialogResult = result ? DialogResult.OK : DialogResult.Cancel;
                    };

                TuningViewModel tunningViewModel = new TuningViewModel();
                // The temperatures come from DisplayValue, so float.Parse throws if that text is
                // not a number.
                tunningViewModel.AmpTempValue = float.Parse(FindTORSADEXVariable("amp_temp_val_value").Variable.DisplayValue);
                tunningViewModel.CapTempValue = float.Parse(FindTORSADEXVariable("cap_temp_val_value").Variable.DisplayValue);
                tunningViewModel.TemperatureUnit = FindTORSADEXVariable("flg_temp_range_units_index").Variable.DisplayValue;

                string flg_temp_range_units = FindTORSADEXVariable("flg_temp_range_units_index".ToString()).Variable.DisplayValue;
                string amp_temp_range_units = FindTORSADEXVariable("amp_temp_range_units_index".ToString()).Variable.DisplayValue;
                string cap_temp_range_units = FindTORSADEXVariable("cap_temp_range_units_index".ToString()).Variable.DisplayValue;

                // OK is enabled only when the flange, amplifier and capsule temperature unit
                // indexes hold identical text.
                tunningViewModel.IsOkBtnEnabled = flg_temp_range_units == amp_temp_range_units && amp_temp_range_units == cap_temp_range_units;
                tunningControl.DataContext = tunningViewModel;

                winformDlg.SetWpfControl(tunningControl);
                winformDlg.ShowDialog();

                // Reached after the dialog closes. Any result other than OK leaves the coefficient
                // unchanged.
                if (winformDlg.DialogResult == DialogResult.OK)
                {
                    float newValue = tunningViewModel.FlgTempCoefficient;
                    TORSADEXVariable v = FindTORSADEXVariable("flg_temp_coef");
                    v.Variable.DisplayValue = newValue.ToString("F2");
                }
            }
            catch (Exception ex)
            {
                ex.GetType();
            }
        }

        #endregion

        #region [ alert items ]

        /// <summary>
        /// Found by name on first use and cached. RefreshAlerts and both status methods read its
        /// DisplayValue.
        /// </summary>
        public Variable DiagError
        {
            get
            {
                if (diagError == null)
                {
                    diagError = FindTORSADEXVariable("diag_err").Variable;
                }

                return diagError;
            }
        }

        public Variable DiagApplicable
        {
            get
            {
                if (diagApplicable == null)
                {
                    diagApplicable = FindTORSADEXVariable("diag_applicable").Variable;
                }

                return diagApplicable;
            }
        }

        public List<AlertItem> AlertItems
        {
            get
            {
                if (alertItems == null)
                {
                    alertItems = new List<AlertItem>() {
                        // bit position range [15:0]
                        new AlertItem(0x00004000, "Flg Temp High Alarm"),
                        new AlertItem(0x00002000, "Flg Temp Low Alarm"),                        
                        new AlertItem(0x00001000, "Outside Diagnosis Range"),
                        new AlertItem(0x00000800, "Invalid Ref fDP"),
                        new AlertItem(0x00000400, "Invalid Ref fSPl"),
                        new AlertItem(0x00000200, "Invalid Ref fSPh"),
                        new AlertItem(0x00000100, "Invalid Ref BlkF"),
                        new AlertItem(0x00000004, "A Blocking"),
                        new AlertItem(0x00000080, "B Blocking"),
                        new AlertItem(0x00000040, "High Side Blocking"),
                        new AlertItem(0x00000020, "Low Side Blocking"),
                        new AlertItem(0x00000010, "Large Fluctuation of High Side"),
                        new AlertItem(0x00000008, "Large Fluctuation of Low Side"),
                    };
                }

                return alertItems;
            }
        }


        /// <summary>
        /// Together with DiagApplicableAlertItemMasks, this covers every AlertItems mask, so each
        /// alert gets a status on every refresh.
        /// </summary>
        public List<ulong> DiagErorAlertItemMasks
        {
            get
            {
                if (diagErorAlertItemMasks == null)
                {
                    diagErorAlertItemMasks = new List<ulong>()
                    {
                        0x00000800,
                        0x00000400,
                        0x00000200,
                        0x00000100,
                        0x00004000,
                        0x00002000,
                        0x00001000,
                    };
                }

                return diagErorAlertItemMasks;
            }
        }


        /// <summary>
        /// Skip means the diag_err DisplayValue does not parse. Otherwise the result is Warn when
        /// every bit of the mask is set, and None when it is not.
        /// </summary>
        private AlertStatus CalculateDiagErrAlertStatus(ulong mask)
        {
            AlertStatus status = AlertStatus.Skip;

            ulong diag_err;

            bool errorParsed = ulong.TryParse(DiagError.DisplayValue, out diag_err);

            if (errorParsed)
            {
                if ((diag_err & mask) == mask)
                {
                    status = AlertStatus.Warn;
                }
                else
                {
                    status = AlertStatus.None;

                }
            }

            return status;
        }

        /// <summary>
        /// These alerts are judged only where diag_applicable has the bit. Elsewhere they stay
        /// Skip.
        /// </summary>
        public List<ulong> DiagApplicableAlertItemMasks
        {
            get
            {
                if (diagApplicableAlertItemMasks == null)
                {
                    diagApplicableAlertItemMasks = new List<ulong>()
                    {
                        0x00000080,
                        0x00000040,
                        0x00000020,
                        0x00000010,
                        0x00000008,
                        0x00000004,
                    };
                }

                return diagApplicableAlertItemMasks;
            }
        }

        /// <summary>
        /// Example: with applicable 0x40 and error 0x60, mask 0x40 gives Warn. Mask 0x20 gives Skip
        /// because it is not applicable, even though its error bit is set.
        /// </summary>
        private AlertStatus CalculateDiagApplicableErrAlertStatus(ulong mask)
        {

            AlertStatus status = AlertStatus.Skip;

            ulong diag_err;

            ulong diag_applicable;

            bool errorParsed = ulong.TryParse(DiagError.DisplayValue, out diag_err);
            bool applicableParsed = ulong.TryParse(DiagApplicable.DisplayValue, out diag_applicable);

            if (errorParsed && applicableParsed)
            {
                if ((diag_applicable & mask) == mask)
                {
                    if ((diag_err & mask) == mask)
                    {
                        status = AlertStatus.Warn;
                    }
                    else
                    {
                        status = AlertStatus.None;

                    }
                }
            }

            return status;
        }

        /// <summary>
        /// If either variable is missing, statuses are left as they were and only the change
        /// notification is raised.
        /// </summary>
        private void RefreshAlerts()
        {
            if (DiagError != null && DiagApplicable != null)
            {
                foreach (AlertItem item in AlertItems)
                {
                    // The applicable list is checked first, so a mask listed in both would be
                    // judged by applicability.
                    if (DiagApplicableAlertItemMasks.Contains(item.Mask))
                    {
                        item.Status = CalculateDiagApplicableErrAlertStatus(item.Mask);
                    }
                    else if (DiagErorAlertItemMasks.Contains(item.Mask))
                    {
                        item.Status = CalculateDiagErrAlertStatus(item.Mask);
                    }
                }
            }

            base.RaisePropertyChanged("AlertItems");
        }
        #endregion
    }
}
