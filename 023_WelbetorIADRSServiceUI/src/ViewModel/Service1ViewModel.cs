/*
 * Implements a WPF view model that reads a device's diagnostic parameters in the background once a
 * password prompt succeeds. It formats them into a plain-text report held in OutputMessage, which
 * the user can copy to the clipboard or save as CSV. The PasswordViewModel success action starts a
 * BackgroundWorker. The worker calls ReadParameter, which sends one read request and then one
 * value request per variable name, blocking on a ManualResetEvent until each callback arrives, and
 * stores the values in VariableTable. While a communication failure is flagged it retries the
 * read, and on completion CreateServiceInfo builds the report from that table. Initialize must
 * supply the FunctionContext before the password flow, because the worker and its handlers use it
 * without a null check.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Windows;
using System.Windows.Input;
using System.ComponentModel;
using System.Threading;
using WPF.MVVM.Componets;
using WPF.MVVM.Componets.Commands;
using Welbetor.IA.DRS.Service.Datatypes.Messages;
using Fdt.Dtm.DataAccess;
using Welbetor.IA.Dtm.AdvanceFunction.UI.Interface;
using Welbetor.IA.DRS.Service.Datatypes.Parameter;
using Welbetor.IA.DRS.Service.UI.Utility;
using Welbetor.IA.DRS.Datatypes.Utility;

namespace Welbetor.IA.DRS.Service.UI.ViewModel
{
    /// <summary>
    /// Every property setter calls the base RaisePropertyChanged, so WPF bindings see each change
    /// made through a setter rather than to the backing field.
    /// </summary>
    public class Service1ViewModel : DataErrorInfoObject
    {
        #region Properties

        /// <summary>
        /// Shared busy flag: set by the copy and save commands on the UI thread and by
        /// ReadParameter on the worker thread, and read by both commands' CanExecute checks.
        /// </summary>
        bool isBusy = false;

        public Boolean IsBusy
        {
            get
            {
                return isBusy;
            }
            set
            {
                isBusy = value;
                base.RaisePropertyChanged("");
                // Makes WPF re-run CanExecute on the copy and save commands, which both depend on
                // IsBusy, so their buttons enable or disable as soon as the flag flips.
                System.Windows.Input.CommandManager.InvalidateRequerySuggested();
            }
        }

        /// <summary>
        /// Set only by Initialize; stays null until then.
        /// </summary>
        FunctionContext functionContext = null;

        public FunctionContext FunctionContext
        {
            get { return functionContext; }
        }

        /// <summary>
        /// Starts true, and is also set true when the worker begins, so the bar is visible from the
        /// start of a read until the worker completes.
        /// </summary>
        private bool showProgressBar = true;

        public bool ShowProgressBar
        {
            get
            {
                return showProgressBar;
            }
            set
            {
                showProgressBar = value;
                base.RaisePropertyChanged("ShowProgressBar");
            }
        }

        /// <summary>
        /// Total number of read requests for the current pass; ReadParameter sets it to the request
        /// count so ReadedNum can be shown as a fraction of it.
        /// </summary>
        private int barMaximum = 0;

        public int BarMaximum
        {
            get
            {
                return barMaximum;
            }
            set
            {
                barMaximum = value;
                base.RaisePropertyChanged("BarMaximum");
            }
        }

        /// <summary>
        /// Count of read responses received without a communication failure; reset to 0 at the
        /// start of each ReadParameter pass and incremented on the dispatcher thread.
        /// </summary>
        private int readedNum = 0;

        public int ReadedNum
        {
            get
            {
                return readedNum;
            }
            set
            {
                readedNum = value;
                base.RaisePropertyChanged("ReadedNum");
            }
        }

        #endregion

        public Service1ViewModel()
        {
            // Goes through the setters rather than the fields so change notifications fire for
            // both progress values.
            BarMaximum = 0;
            ReadedNum = 0;
        }

        /// <summary>
        /// Holds the loading progress text during a read, then either the finished report or the
        /// read-error message; it is also the text copied and saved by the two commands.
        /// </summary>
        private string outputMessage = null;

        public string OutputMessage
        {
            get
            {
                return this.outputMessage;
            }
            set
            {
                this.outputMessage = value;
                base.RaisePropertyChanged("OutputMessage");
            }
        }

        #region Copy CSV Commands

        private RelayCommand copyToClipboardCommand = null;

        public ICommand CopyToClipboardCommand
        {
            get
            {
                // Created once on first access, so bindings always get the same command instance.
                if (copyToClipboardCommand == null)
                {
                    copyToClipboardCommand = new RelayCommand(
                        (p) =>
                        {
                            OnCopyToClipboard();
                        },
                        (p) =>
                        {
                            return OnCanCopyToClipboard();
                        }
                    );
                }
                return copyToClipboardCommand;
            }
        }

        private bool OnCanCopyToClipboard()
        {
            // Enabled only while nothing is busy, which includes the whole time a parameter read
            // is running.
            return (IsBusy == false) ? true : false;
        }

        private void OnCopyToClipboard()
        {
            IsBusy = true;

            // Copies the current OutputMessage text; a null message is passed to SetData
            // unchanged.
            IDataObject dataObject = new DataObject();
            string outputData = this.OutputMessage;

            try
            {
                dataObject.SetData(DataFormats.Text, outputData, true);
                // The second argument keeps the data on the clipboard after the application exits;
                // any exception from either call is swallowed, so IsBusy is still reset below.
                Clipboard.SetDataObject(dataObject, true);
            }
            catch (Exception)
            {
            }

            IsBusy = false;
        }
        private RelayCommand saveToCSVCommand = null;
        #endregion

        #region Save CSV file Commands
        public ICommand SaveToCSVCommand
        {
            get
            {
                if (saveToCSVCommand == null)
                {
                    saveToCSVCommand = new RelayCommand(
                        (p) =>
                        {
                            OnSaveToCSV();
                        },
                        (p) =>
                        {
                            return OnCanSaveToCSV();
                        }
                    );
                }
                return saveToCSVCommand;
            }
        }

        private bool OnCanSaveToCSV()
        {
            // Same busy rule as the clipboard command, so saving is blocked while a read is in
            // progress.
            return (IsBusy == false) ? true : false;
        }

        private void OnSaveToCSV()
        {
            IsBusy = true;

            // The writer receives the function context, and the current OutputMessage text is what
            // gets written.
            FileWriter fileWriter = new FileWriter(this.FunctionContext);
            fileWriter.SaveToCSVFile(this.OutputMessage);

            IsBusy = false;
        }

        #endregion

        #region Initialize

        /// <summary>
        /// Must run before the password flow starts a read, since every later step dereferences
        /// FunctionContext.
        /// </summary>
        public void Initialize(FunctionContext functionContext)
        {
            this.functionContext = functionContext;

            if (this.FunctionContext != null)
            {
                // When the hosting function closes, a running read is asked to stop; a null
                // context skips this subscription entirely.
                this.FunctionContext.FunctionCloseEvent += (s, e) =>
                {
                    if (this.worker != null)
                    {
                        if (this.worker.IsBusy)
                        {
                            // CancelAsync only raises CancellationPending; the worker notices it
                            // between requests in ReadParameter or on the next pass of the retry
                            // loop, not while a request is waiting for its response.
                            this.worker.CancelAsync();
                        }
                    }
                };
            }
        }

        #endregion

        /// <summary>
        /// Replaced by a new worker on every call to UpdateAllParametersAsync; the close handler
        /// cancels whichever instance is current.
        /// </summary>
        private BackgroundWorker worker = null;

        /// <summary>
        /// Measured in DateTime ticks of 100 ns: 200,000,000 ticks times 100 ns is 20 seconds
        /// between retries.
        /// </summary>
        private readonly long RetryInterval = 200000000L;

        private void UpdateAllParametersAsync()
        {
            // Cancellation and progress support are enabled, though only cancellation is used;
            // progress reaches the UI through Dispatcher calls instead.
            worker = new BackgroundWorker();
            worker.WorkerSupportsCancellation = true;
            worker.WorkerReportsProgress = true;

            worker.DoWork += (s, e) =>
            {
                // Runs on a thread-pool thread, so these property changes and the BeginProgress
                // call happen off the UI thread.
                ShowProgressBar = true;
                this.FunctionContext.BeginProgress();

                // First full read; it sets HasCommunicationError from each read response and
                // writes e.Result and possibly e.Cancel.
                this.ReadParameter(e);

                // retry
                var baseTime = DateTime.Now.Ticks;
                var nowTime = baseTime;
                // Keeps retrying only while the last read response reported a communication
                // failure; the loop ends once a read pass gets through or ReadParameter marked the
                // work cancelled.
                while (HasCommunicationError && !e.Cancel)
                {
                    // check if the worker has been cancelled
                    if (worker.CancellationPending)
                    {
                        e.Cancel = true;
                        // Leaves without a Result, which is fine because RunWorkerCompleted then
                        // sees Cancelled and never reads Result.
                        return;
                    }

                    // Polls every 500 ms, so a cancel is noticed within about half a second while
                    // waiting to retry.
                    Thread.Sleep(500);
                    nowTime = DateTime.Now.Ticks;

                    // Example: baseTime T, after about 40 sleeps of 500 ms the difference reaches
                    // 200,000,000 ticks (20 s) and the read is repeated.
                    if (nowTime - baseTime >= RetryInterval)
                    {
                        this.ReadParameter(e);

                        // Restarts the 20-second wait from the end of the retry read, not from its
                        // start, so a slow read does not trigger an immediate next retry.
                        baseTime = DateTime.Now.Ticks;
                        nowTime = baseTime;
                    }
                }
            };

            // Runs after DoWork finishes, whether it returned normally, was cancelled or threw.
            worker.RunWorkerCompleted += (s, e) =>
            {
                try
                {
                    if (!e.Cancelled)
                    {
                        string output = string.Empty;
                        // Result is the success flag ReadParameter stored; if DoWork threw,
                        // reading it rethrows and the outer catch skips the output update while
                        // the progress UI is still ended below.
                        bool succeed = ((bool)e.Result);
                        if (succeed == true)
                        {
                            try
                            {
                                // Report building can throw, for example when an expected key is
                                // missing from a variable table or the error-record pointer is
                                // outside the lookup tables; that is turned into the read-error
                                // message.
                                output = CreateServiceInfo();
                            }
                            catch
                            {
                                succeed = false;
                            }
                        }
                        if (succeed == false)
                        {
                            output = Resources.Strings.ErrorMsg_ReadService1Error;
                        }
                        // The output text and success flag are applied on the dispatcher thread so
                        // bound controls update on the UI thread.
                        this.FunctionContext.Dispatcher.BeginInvoke(new Action(() =>
                        {
                            OutputMessage = output;
                            IsReadSucceed = succeed;
                        }));
                    }
                }
                catch
                {
                }
                // Always runs, after cancellation or failure too, so the progress indicator and
                // the context's progress state are ended for every finished worker.
                ShowProgressBar = false;
                this.FunctionContext.EndProgress();
            };

            worker.RunWorkerAsync();
        }

        /// <summary>
        /// Set true only when both read phases succeeded and the report was built without an
        /// exception.
        /// </summary>
        private bool isReadSucceed = false;

        public bool IsReadSucceed
        {
            get
            {
                return isReadSucceed;
            }
            set
            {
                isReadSucceed = value;
                base.RaisePropertyChanged("IsReadSucceed");
            }
        }

        /// <summary>
        /// Written from the response callback in HandleReadParamResponse and read by the worker's
        /// retry loop; it reflects only the most recent read response.
        /// </summary>
        private bool hasCommunicationError = false;

        public bool HasCommunicationError
        {
            get
            {
                return hasCommunicationError;
            }
            set
            {
                hasCommunicationError = value;
                base.RaisePropertyChanged("HasCommunicationError");
            }
        }

        /// <summary>
        /// Two-phase read that runs on the worker thread: first one read request per variable,
        /// then, if all succeeded, one value request per variable whose results are stored in
        /// VariableTable; each request is sent and waited for in turn, never in parallel.
        /// </summary>
        private void ReadParameter(DoWorkEventArgs e)
        {
            // IsBusy is cleared only at the end on success, so after a failed or cancelled read
            // the copy and save commands stay disabled.
            this.IsBusy = true;

            bool isSucceed = false;
            // Created signalled but reset before every request; the response callback sets it to
            // release the wait.
            ManualResetEvent waitHandle = new ManualResetEvent(true);

            var readParamRequests = CreateReadParamRequests();
            // Progress counts only the read phase, so the bar maximum equals the number of
            // variable names.
            this.BarMaximum = readParamRequests.Count();
            this.ReadedNum = 0;

            if (worker.CancellationPending)
            {
                e.Cancel = true;
                return;
            }

            try
            {
                foreach (DRSServiceRequestMessage request in readParamRequests)
                {
                    waitHandle.Reset();
                    // The callback may run on another thread; it stores the outcome in isSucceed
                    // before signalling, so the loop reads the right value after the wait.
                    this.FunctionContext.UIDataAccessAgent.ProcessMessage<DRSServiceRequestMessage, DRSServiceResponseMessage>(request, (response) =>
                    {
                        isSucceed = HandleReadParamResponse(response);
                        waitHandle.Set();
                        // A response that reported a communication failure does not advance the
                        // progress count, so the counter only counts reads that got through.
                        if (!HasCommunicationError)
                        {
                            this.FunctionContext.Dispatcher.BeginInvoke(
                                new Action(() =>
                                {
                                    this.ReadedNum++;
                                    // Progress text is formatted from a resource string with the
                                    // current count and the total, for example 3 and 40.
                                    this.OutputMessage = string.Format(Resources.Strings.Message_ServiceLoading, this.ReadedNum, this.BarMaximum);
                                })
                            );
                        }
                    });
                    // Waits without a timeout, so a response that never arrives blocks the worker;
                    // because the event is manual-reset, a callback that fires before this call
                    // still lets the wait return at once.
                    WaitHandle.WaitAny(new WaitHandle[] { waitHandle });

                    // check if the worker has been cancelled
                    if (worker.CancellationPending)
                    {
                        e.Cancel = true;
                        isSucceed = false;
                        break;
                    }
                    // Stops at the first failed read, which also skips the value phase below.
                    if (isSucceed == false)
                    {
                        break;
                    }
                }

                // Value phase runs only after every read succeeded and no cancel was requested.
                if (isSucceed == true && !e.Cancel)
                {
                    var getParamValueRequests = CreateGetParamValueRequest();
                    foreach (GetParameterValueRequestMessage request in getParamValueRequests)
                    {
                        waitHandle.Reset();

                        // The value request is sent through the same generic call typed on the
                        // base request and response messages; the response handler casts it back
                        // to the value response type.
                        this.FunctionContext.UIDataAccessAgent.ProcessMessage<DRSServiceRequestMessage, DRSServiceResponseMessage>(request, (response) =>
                        {
                            isSucceed = HandleGetParamValueResponse(response);
                            waitHandle.Set();
                        });
                        WaitHandle.WaitAny(new WaitHandle[] { waitHandle });

                        // check if the worker has been cancelled
                        if (worker.CancellationPending)
                        {
                            e.Cancel = true;
                            isSucceed = false;
                            break;
                        }
                        if (isSucceed == false)
                        {
                            break;
                        }
                    }
                }
            }
            catch
            {
                isSucceed = false;
            }

            // Reports the final outcome to RunWorkerCompleted; any exception inside the two phases
            // was caught above and leaves this false.
            e.Result = isSucceed;
            if (isSucceed == true)
            {
                this.IsBusy = false;
            }
        }

        /// <summary>
        /// Sets or clears the shared communication-error flag from one read response and returns
        /// whether that read succeeded.
        /// </summary>
        private bool HandleReadParamResponse(DRSServiceResponseMessage response)
        {
            ReadParameterResponseMessage readParamResponse = response as ReadParameterResponseMessage;

            // Only an error of type CommunicationFailed sets the flag; a null response, a
            // different response type or any other error clears it, which stops the worker's retry
            // loop.
            if (readParamResponse != null && readParamResponse.ErrorInfo != null && readParamResponse.ErrorInfo.ErrorType == DataAccessError.CommunicationFailed)
            {
                this.HasCommunicationError = true;
            }
            else
            {
                this.HasCommunicationError = false;
            }

            // Success needs a read response of the expected type with IsSucceed true; anything
            // else counts as failure.
            return readParamResponse != null && readParamResponse.IsSucceed == true;
        }

        #region ReadParameter
        /// <summary>
        /// Builds one request per variable name, each carrying a single-name list, in the order the
        /// table returns the names.
        /// </summary>
        private List<DRSServiceRequestMessage> CreateReadParamRequests()
        {
            List<string> varNames = this.VariableTable.GetVariablesNames();

            List<DRSServiceRequestMessage> returnList = new List<DRSServiceRequestMessage>();
            foreach (string varName in varNames)
            {
                returnList.Add(new ReadParameterRequestMessage()
                {
                    Parameters = new List<string> { varName }
                });
            }
            return returnList;
        }
        #endregion

        #region GetParameterValue
        /// <summary>
        /// Mirrors the read-request list: same variable names from the same table, one single-name
        /// request each, so both phases cover the same variables.
        /// </summary>
        private List<GetParameterValueRequestMessage> CreateGetParamValueRequest()
        {
            List<string> varNames = this.VariableTable.GetVariablesNames();

            List<GetParameterValueRequestMessage> returnList = new List<GetParameterValueRequestMessage>();
            foreach (string varName in varNames)
            {
                returnList.Add(new GetParameterValueRequestMessage()
                {
                    Parameters = new List<string> { varName }
                });
            }
            return returnList;
        }
        #endregion

        /// <summary>
        /// Stores every value in one response into VariableTable and returns true only if all of
        /// them were valid and each store succeeded.
        /// </summary>
        private bool HandleGetParamValueResponse(DRSServiceResponseMessage response)
        {
            GetParameterValueResponseMessage getParamResponse = response as GetParameterValueResponseMessage;

            // A null response, a different response type or a null Values list counts as failure.
            if (getParamResponse != null && getParamResponse.Values != null)
            {
                // Starts false, so an empty Values list returns false; example: values [valid and
                // stored, invalid] end with false after the second.
                bool succeed = false;
                foreach (ParameterDataValue dataValue in getParamResponse.Values)
                {
                    if (dataValue.isValid)
                    {
                        var copyDataValue = ParameterDataValueExtension.CopyParameterDataValue(dataValue);
                        succeed = this.VariableTable.SetVariablesValue(copyDataValue);
                        if (succeed == true)
                        {
                            // A successful store moves on to the next value; the first failed
                            // store ends the loop with false.
                            continue;
                        }
                        else
                        {
                            break;
                        }
                    }
                    else
                    {
                        succeed = false;
                        break;
                    }
                }
                return succeed;
            }
            return false;
        }

        #region Service1 Variable Table
        /// <summary>
        /// Created lazily on first access and then shared by request building, value storage and
        /// report formatting, so all three see the same data.
        /// </summary>
        private Service1VariablesTable variableTable = null;

        public Service1VariablesTable VariableTable
        {
            get
            {
                if (variableTable == null)
                {
                    variableTable = new Service1VariablesTable();
                }
                return variableTable;
            }
        }
        #endregion

        /// <summary>
        /// Formats the stored values into the plain-text report in a fixed order of sections; each
        /// section reads fixed keys from the table, and a missing key throws out of this method.
        /// </summary>
        private string CreateServiceInfo()
        {
            // Pads the label in a 37-character left-aligned column after a leading space, then " ,
            // " and the value; for example, a label of 6 characters is followed by 31 spaces.
            string varNameFormat = " {0,-37:s} , {1:s}";
            var serviceinfo = new StringBuilder();

            #region Header
            // The timestamp is the local time when the report is built, not when the values were
            // read.
            serviceinfo.AppendLine(string.Format("EJX-DRS(Hart) - Diagnosis Information  {0}", DateTime.Now.ToString("MM/dd/yyyy H:mm:ss")));
            serviceinfo.AppendLine(string.Empty);
            serviceinfo.AppendLine(string.Empty);
            #endregion

            #region Decode Data
            serviceinfo.AppendLine("*************************************************************************");
            serviceinfo.AppendLine("Decode Data");
            serviceinfo.AppendLine("*************************************************************************");
            serviceinfo.AppendLine(string.Empty);

            // Device Information
            serviceinfo.AppendLine("------------ Device Information -----------------------------------------");
            serviceinfo.AppendLine("[System]");
            // Keys run from B-1 to B-8 across the three blocks: B-1 and B-2 for System, B-3 to B-5
            // for Module 1, B-6 to B-8 for Module 2.
            for (int i = 0; i < 2; i++){
                string key = string.Format("B-{0}", i+1);
                ServiceOutputVariable variable = VariableTable.DecodeDataVariables[key];
                serviceinfo.AppendLine(string.Format(varNameFormat, variable.Parameter.Label, variable.GetOutput()));
            }
            serviceinfo.AppendLine(string.Empty);

            serviceinfo.AppendLine("[Module 1]");
            for (int i = 2; i < 5; i++)
            {
                string key = string.Format("B-{0}", i + 1);
                ServiceOutputVariable variable = VariableTable.DecodeDataVariables[key];
                serviceinfo.AppendLine(string.Format(varNameFormat, variable.Parameter.Label, variable.GetOutput()));
            }
            serviceinfo.AppendLine(string.Empty);

            serviceinfo.AppendLine("[Module 2]");
            for (int i = 5; i < 8; i++)
            {
                string key = string.Format("B-{0}", i + 1);
                ServiceOutputVariable variable = VariableTable.DecodeDataVariables[key];
                serviceinfo.AppendLine(string.Format(varNameFormat, variable.Parameter.Label, variable.GetOutput()));
            }
            serviceinfo.AppendLine(string.Empty);

            // Time Information
            serviceinfo.AppendLine("------------ Time Information -------------------------------------------");
            for (int i = 0; i < 2; i++)
            {
                string key = string.Format("C-{0}", i + 1);
                ServiceOutputVariable variable = VariableTable.DecodeDataVariables[key];
                serviceinfo.AppendLine(string.Format(varNameFormat, variable.Parameter.Label, variable.GetOutput()));
            }
            serviceinfo.AppendLine(string.Empty);

            #region Error Record and Time Interval
            // error record and interval time
            serviceinfo.AppendLine("------------ Error Record and Time Interval -----------------------------");

            // Current Error
            var currentError = VariableTable.CurrentErrorParameters["D-0"];

            serviceinfo.AppendLine("Current Error :");
            serviceinfo.AppendLine(string.Format("{0}", currentError.GetOutput()));

            // ErrRec Point
            uint errRecPoint = 0;
            // An unparseable value leaves the pointer at 0; it is then used as the column index
            // into both lookup tables, which have 8 columns, so a value above 7 throws.
            uint.TryParse(VariableTable.DecodeDataVariables["ErrRec Point"].GetOutput(), out errRecPoint);

            // Eight error records are listed, newest first; each shows the interval leading to it
            // and its stored record text.
            for (int i = 0; i < 8; i++)
            {
                if (i == 0)
                {
                    serviceinfo.AppendLine("Record 1 (latest) :");
                }
                else
                {
                    serviceinfo.AppendLine(string.Format("Record {0} :", i + 1));
                }

                // Error Interval
                serviceinfo.AppendLine(string.Format("  {0}", DecodeIntervalTime(i, errRecPoint)));

                // Error Record
                serviceinfo.AppendLine(string.Format("{0}", DecodeErrorRecord(i, errRecPoint)));
            }
            serviceinfo.AppendLine(string.Empty);
            #endregion

            // EEPROM Record Count
            serviceinfo.AppendLine("------------ EEPROM Record Count ----------------------------------------");
            // Each section below follows the same pattern: keys are the section letter plus i + 1,
            // split across the module blocks by the loop ranges, for example F-1 to F-4 for Module
            // 1 and F-5 to F-8 for Module 2.
            for (int i = 0; i < 3; i++)
            {
                string key = string.Format("E-{0}", i + 1);
                ServiceOutputVariable variable = VariableTable.DecodeDataVariables[key];
                serviceinfo.AppendLine(string.Format(varNameFormat, variable.Parameter.Label, variable.GetOutput()));
            }
            serviceinfo.AppendLine(string.Empty);

            // Sensor Error Count(RAM)
            serviceinfo.AppendLine("------------ Sensor Error Count(RAM) ------------------------------------");
            serviceinfo.AppendLine("[Module 1]");
            for (int i = 0; i < 4; i++)
            {
                string key = string.Format("F-{0}", i + 1);
                ServiceOutputVariable variable = VariableTable.DecodeDataVariables[key];
                serviceinfo.AppendLine(string.Format(varNameFormat, variable.Parameter.Label, variable.GetOutput()));
            }
            serviceinfo.AppendLine(string.Empty);

            serviceinfo.AppendLine("[Module 2]");
            for (int i = 4; i < 8; i++)
            {
                string key = string.Format("F-{0}", i + 1);
                ServiceOutputVariable variable = VariableTable.DecodeDataVariables[key];
                serviceinfo.AppendLine(string.Format(varNameFormat, variable.Parameter.Label, variable.GetOutput()));
            }
            serviceinfo.AppendLine(string.Empty);

            // AL.01 Recover Count
            serviceinfo.AppendLine("------------ AL.01 Recover Count ----------------------------------------");
            serviceinfo.AppendLine("[Module 1]");
            for (int i = 0; i < 2; i++)
            {
                string key = string.Format("G-{0}", i + 1);
                ServiceOutputVariable variable = VariableTable.DecodeDataVariables[key];
                serviceinfo.AppendLine(string.Format(varNameFormat, variable.Parameter.Label, variable.GetOutput()));
            }
            serviceinfo.AppendLine(string.Empty);

            serviceinfo.AppendLine("[Module 2]");
            for (int i = 2; i < 4; i++)
            {
                string key = string.Format("G-{0}", i + 1);
                ServiceOutputVariable variable = VariableTable.DecodeDataVariables[key];
                serviceinfo.AppendLine(string.Format(varNameFormat, variable.Parameter.Label, variable.GetOutput()));
            }
            serviceinfo.AppendLine(string.Empty);

            // Maximum Range
            serviceinfo.AppendLine("------------ Maximum Range ----------------------------------------------");
            serviceinfo.AppendLine("[Module 1]");
            for (int i = 0; i < 2; i++)
            {
                string key = string.Format("H-{0}", i + 1);
                ServiceOutputVariable variable = VariableTable.DecodeDataVariables[key];
                serviceinfo.AppendLine(string.Format(varNameFormat, variable.Parameter.Label, variable.GetOutput()));
            }
            serviceinfo.AppendLine(string.Empty);

            serviceinfo.AppendLine("[Module 2]");
            for (int i = 2; i < 4; i++)
            {
                string key = string.Format("H-{0}", i + 1);
                ServiceOutputVariable variable = VariableTable.DecodeDataVariables[key];
                serviceinfo.AppendLine(string.Format(varNameFormat, variable.Parameter.Label, variable.GetOutput()));
            }
            serviceinfo.AppendLine(string.Empty);

            // Maximum / Minimum
            serviceinfo.AppendLine("------------ Maximum / Minimum ------------------------------------------");
            serviceinfo.AppendLine("[Module 1]");
            for (int i = 0; i < 8; i++)
            {
                string key = string.Format("I-{0}", i + 1);
                ServiceOutputVariable variable = VariableTable.DecodeDataVariables[key];
                serviceinfo.AppendLine(string.Format(varNameFormat, variable.Parameter.Label, variable.GetOutput()));
            }
            serviceinfo.AppendLine(string.Empty);

            serviceinfo.AppendLine("[Module 2]");
            // Module 2 here uses I-9 to I-14, six entries, while Module 1 uses eight.
            for (int i = 8; i < 14; i++)
            {
                string key = string.Format("I-{0}", i + 1);
                ServiceOutputVariable variable = VariableTable.DecodeDataVariables[key];
                serviceinfo.AppendLine(string.Format(varNameFormat, variable.Parameter.Label, variable.GetOutput()));
            }
            serviceinfo.AppendLine(string.Empty);

            // Sensor Frequency @ Error
            serviceinfo.AppendLine("------------ Sensor Frequency @ Error -----------------------------------");
            serviceinfo.AppendLine("[Module 1]");
            for (int i = 0; i < 4; i++)
            {
                string key = string.Format("J-{0}", i + 1);
                ServiceOutputVariable variable = VariableTable.DecodeDataVariables[key];
                serviceinfo.AppendLine(string.Format(varNameFormat, variable.Parameter.Label, variable.GetOutput()));
            }
            serviceinfo.AppendLine(string.Empty);

            serviceinfo.AppendLine("[Module 2]");
            // Module 2 uses J-5 to J-7, three entries, while Module 1 uses four.
            for (int i = 4; i < 7; i++)
            {
                string key = string.Format("J-{0}", i + 1);
                ServiceOutputVariable variable = VariableTable.DecodeDataVariables[key];
                serviceinfo.AppendLine(string.Format(varNameFormat, variable.Parameter.Label, variable.GetOutput()));
            }
            serviceinfo.AppendLine(string.Empty);

            // Inter Communication Error Count
            serviceinfo.AppendLine("------------ Inter Communication Error Count ----------------------------");
            for (int i = 0; i < 10; i++)
            {
                string key = string.Format("K-{0}", i + 1);
                ServiceOutputVariable variable = VariableTable.DecodeDataVariables[key];
                serviceinfo.AppendLine(string.Format(varNameFormat, variable.Parameter.Label, variable.GetOutput()));
            }
            serviceinfo.AppendLine(string.Empty);
            #endregion
            #region Upload Data
            serviceinfo.AppendLine("*************************************************************************");
            serviceinfo.AppendLine("Upload Data");
            serviceinfo.AppendLine("*************************************************************************");
            
            // Assumes the upload keys are numbered A-1 to A-count with no gaps; a gap throws a
            // KeyNotFoundException.
            int count = VariableTable.UploadDataVariables.Count();
            for (int i = 0; i < count; i++)
            {
                string key = string.Format("A-{0}", i + 1);
                ServiceOutputVariable variable = VariableTable.UploadDataVariables[key];
                // The line number is zero-padded to two digits, for example i = 0 gives "01, "
                // before the label.
                string varName = string.Format("{0:00}, {1}", i + 1, variable.Parameter.Label);
                serviceinfo.AppendLine(string.Format("{0,-37:s} , {1:s}", varName, variable.GetOutput()));
            }
            #endregion

            return serviceinfo.ToString();
        }

        /// <summary>
        /// Indexed by record index (row) and error-record pointer (column) to give an interval
        /// number; row 0 is never read because record 0 is computed from runtimes. Example: pointer
        /// 2, record 1 gives [1,2] = 3, so "Interval 3"; record 2 gives [2,2] = 2.
        /// </summary>
        private int[,] intervalPointTable = { {  0, 0, 0, 0, 0, 0, 0, 0 },
                                              {  1, 2, 3, 4, 5, 6, 7, 8 },
                                              {  8, 1, 2, 3, 4, 5, 6, 7 },
                                              {  7, 8, 1, 2, 3, 4, 5, 6 },
                                              {  6, 7, 8, 1, 2, 3, 4, 5 },
                                              {  5, 6, 7, 8, 1, 2, 3, 4 },
                                              {  4, 5, 6, 7, 8, 1, 2, 3 },
                                              {  3, 4, 5, 6, 7, 8, 1, 2 } };

        /// <summary>
        /// Indexed the same way to give an error record number; each row is the previous one
        /// shifted right by one. Example: pointer 2 gives ErrRec 3 for record 0 and [1,2] = 2 for
        /// record 1.
        /// </summary>
        private int[,] errorRecordPointTable = { { 1, 2, 3, 4, 5, 6, 7, 8 },
                                                 { 8, 1, 2, 3, 4, 5, 6, 7 },
                                                 { 7, 8, 1, 2, 3, 4, 5, 6 },
                                                 { 6, 7, 8, 1, 2, 3, 4, 5 },
                                                 { 5, 6, 7, 8, 1, 2, 3, 4 },
                                                 { 4, 5, 6, 7, 8, 1, 2, 3 },
                                                 { 3, 4, 5, 6, 7, 8, 1, 2 },
                                                 { 2, 3, 4, 5, 6, 7, 8, 1 } };
        

        /// <summary>
        /// Returns one interval line; record 0 measures from now back to the latest error, and
        /// every other record looks up a stored interval through intervalPointTable.
        /// </summary>
        private string DecodeIntervalTime(int recordIndex, uint errRecPoint)
        {
            if (recordIndex == 0) // current reference latest
            {
                uint runTime = 0;
                // Runtimes that fail to parse become 0 before the subtraction.
                uint.TryParse(VariableTable.DecodeDataVariables["Runtime"].GetOutput(), out runTime);

                uint errorTime = 0;
                uint.TryParse(VariableTable.DecodeDataVariables["Runtime@Error(latest"].GetOutput(), out errorTime);

                // Example: runtime 5000 and error runtime 3200 give 1800, passed as the four bytes
                // of that uint to the converter.
                string data = ServiceParameterConverter.DecodeTotalSec(BitConverter.GetBytes(runTime - errorTime));
                return string.Format("Time Interval(now->1)  : {0}", data);
            }
            else
            {
                int intervalIndex = this.intervalPointTable[recordIndex, errRecPoint];
                var variable = VariableTable.IntervalParameters[string.Format("Interval {0}", intervalIndex)];
                // The label shows the record index and the next one, for example "Time
                // Interval(1->2)" for recordIndex 1.
                return string.Format("Time Interval({0}->{1})  : {2}", recordIndex, recordIndex + 1, variable.GetOutput());
            }
        }

        private string DecodeErrorRecord(int recordIndex, uint errRecPoint)
        {
            // Picks which stored error record belongs in this row from the table; see the example
            // on errorRecordPointTable.
            int errRecIndex = this.errorRecordPointTable[recordIndex, errRecPoint];
            var variable = VariableTable.ErrorRecordParameters[string.Format("ErrRec {0}", errRecIndex)];
            return string.Format("{0}", variable.GetOutput());
        }

        /// <summary>
        /// Created lazily; its two actions connect the password prompt to this view model.
        /// </summary>
        private PasswordViewModel passwordViewModel= null;

        public PasswordViewModel PasswordViewModel
        {
            get
            {
                if (passwordViewModel == null)
                {
                    passwordViewModel = new PasswordViewModel()
                    {
                        PasswordResultAction = (result) =>
                        {
                            // Only a true result starts the background read; a false result starts
                            // nothing here.
                            if (result)
                            {
                                this.UpdateAllParametersAsync();
                            }
                        },
                        PasswordCancelAction = () =>
                        {
                            // Cancelling the password prompt asks the hosting frame to close,
                            // which in turn triggers the close handler set up in Initialize.
                            this.FunctionContext.UIFrame.SendCloseRequest();
                        }
                    };
                }
                return passwordViewModel;
            }
        }
    }
}
