/*
 * Backs a service dialog that reads diagnostic parameters from a device through the function
 * context's data-access agent and shows them in grouped lists. It also reads a memory block,
 * clears a recover counter, and exports all values as text to the clipboard or a CSV file. Nothing
 * is read until the password view model reports success, which starts a full reload; cancelling
 * the password closes the function. Every command is disabled while IsBusy is set, and each long
 * operation sets it first and clears it through the dispatcher when its response arrives.
 * Parameter reads run on a BackgroundWorker that queries one name at a time and retries while the
 * device reports a communication error.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.ComponentModel;
using System.Diagnostics;
using System.Threading;

using System.Windows;
using System.Windows.Input;

using WPF.MVVM.Componets;
using WPF.MVVM.Componets.Commands;

using Fdt.Dtm.DataAccess;
using Welbetor.IA.Dtm.AdvanceFunction.UI.Interface;
using Welbetor.IA.DRS.Service.UI.Resources;
using Welbetor.IA.DRS.Service.Datatypes.Parameter;
using Welbetor.IA.DRS.Service.UI.Utility;
using Welbetor.IA.DRS.Datatypes.Utility;
using Welbetor.IA.DRS.Service.Datatypes.Messages;

namespace Welbetor.IA.DRS.Service.UI.ViewModel
{
    public class Service2ViewModel : DataErrorInfoObject
    {
        #region Fields
        /// <summary>
        /// This is the minimum wait between retries while a communication error is reported, in 100
        /// ns ticks: 200,000,000 × 100 ns = 20 seconds.
        /// </summary>
        private readonly long RetryInterval = 200000000L;   //Ticks

        private bool isBusy;
        private FunctionContext functionContext;

        private ReadMemoryViewModel readMemoryInfo;

        /// <summary>
        /// Commands are created on the first get of their property and cached in these fields, so
        /// each binding receives the same instance.
        /// </summary>
        private RelayCommand copyToClipboardCommand;
        private RelayCommand saveToCSVCommand;

        private RelayCommand readModule1InternalDataCommand;
        private RelayCommand readModule2InternalDataCommand;

        private RelayCommand readReadMemoryCommand;

        private RelayCommand clearRecoverCountCommand;

        /// <summary>
        /// This field holds the worker of the most recent ReadParameters call. Each call replaces
        /// it, and the close handler cancels only the worker held here at that moment.
        /// </summary>
        private BackgroundWorker worker = null;

        /// <summary>
        /// Each read-parameter response sets this flag, and the retry loop in ReadParameters keeps
        /// rereading for as long as it stays true.
        /// </summary>
        private bool hasCommunicationError;

        private Service2VariablesTable variableTable;

        private PasswordViewModel passwordViewModel;        
        #endregion

        #region Properties
        public bool IsBusy
        {
            get { return this.isBusy; }
            set
            {
                // Every command's can-execute check reads this flag, so toggling it enables or
                // disables all buttons together.
                this.isBusy = value;
                // The change is raised with an empty property name, not a specific one. The
                // CommandManager is then asked to re-query CanExecute, so bound buttons update
                // without waiting for user input.
                RaisePropertyChanged("");
                CommandManager.InvalidateRequerySuggested();
            }
        }

        public FunctionContext FunctionContext
        {
            // This returns the context stored by Initialize and is null until Initialize has run.
            get { return this.functionContext as FunctionContext; }
        }

        public Service2VariablesTable VariableTable
        {
            get
            {
                // The table is created lazily on first access. After that, the display lists, the
                // export text and the response handlers all use this one instance.
                if (this.variableTable == null)
                {
                    this.variableTable = new Service2VariablesTable();
                }
                return this.variableTable;
            }
        }

        #region Device Information
        #region Detail Device Info

        public List<ServiceDiaplyVariable> DetailDeviceInfos
        {
            // Each get builds a new list from the table's values, so a binding sees a snapshot
            // taken at the moment it reads the property.
            get { return this.VariableTable.DetailDeviceInfos.Values.ToList(); }
        }
        #endregion

        #region Internal Data
        public List<ServiceDiaplyVariable> InternalDatas
        {
            get { return this.VariableTable.InternalDatas.Values.ToList(); }
        }
        #endregion

        #region Recover Count

        public List<ServiceDiaplyVariable> RecoverCount
        {
            get { return this.VariableTable.RecoverCount.Values.ToList(); }
        }

        #endregion

        #region Read Memory

        public List<ServiceDiaplyVariable> ReadMemoryVairables
        {
            get { return this.VariableTable.ReadMemoryVairables.Values.ToList(); }
        }

        

        public ReadMemoryViewModel ReadMemoryInfo
        {
            get
            {
                // The defaults are address 0, length 4 and the "----" placeholder, which
                // OnReadMemory also restores before each read.
                if (this.readMemoryInfo == null)
                {
                    this.readMemoryInfo = new ReadMemoryViewModel
                    {
                        Address = 0,
                        Length = 4,
                        DataHex = "----"
                    };
                }
                return this.readMemoryInfo;
            }
        }
        #endregion
        #endregion
        #endregion

        #region Copy CSV Commands

        public ICommand CopyToClipboardCommand
        {
            get 
            {
                if (this.copyToClipboardCommand == null)
                {
                    this.copyToClipboardCommand = new RelayCommand(p => this.OnCopyToClipboard(),
                        p => this.OnCanCopyToClipboard());
                }
                return this.copyToClipboardCommand; 
            }
        }

        /// <summary>
        /// Like every can-execute check here, this depends only on the busy flag.
        /// </summary>
        private bool OnCanCopyToClipboard()
        {
            return !this.IsBusy;
        }

        private void OnCopyToClipboard()
        {
            this.IsBusy = true;

            // The report text is built on the UI thread before the clipboard call. Any exception
            // from the clipboard is swallowed, so a failed copy shows no message.
            IDataObject dataObject = new DataObject();
            string message = this.CreateOutputMessage();

            try
            {
                // Passing true lets the data object also offer the text in formats it can be
                // converted to.
                dataObject.SetData(DataFormats.Text, message, true);
                // Passing true keeps the data on the clipboard after the application exits.
                Clipboard.SetDataObject(dataObject, true);
            }
            catch (Exception)
            {

            }
            this.IsBusy = false;
        }

        public ICommand SaveToCSVCommand
        {
            get
            {
                if (this.saveToCSVCommand == null)
                {
                    this.saveToCSVCommand = new RelayCommand(p => this.OnSaveToCSV(),
                        p => this.OnCanSaveToCSV());
                }
                return this.saveToCSVCommand;
            }
        }

        private bool OnCanSaveToCSV()
        {
            return !this.IsBusy;
        }

        private void OnSaveToCSV()
        {
            this.IsBusy = true;

            // This writes the same report text as the clipboard copy, handed to FileWriter
            // together with the function context.
            FileWriter fileWriter = new FileWriter(this.FunctionContext);
            fileWriter.SaveToCSVFile(this.CreateOutputMessage());

            this.IsBusy = false;
        }

        private string CreateOutputMessage()
        {
            // The export starts with a timestamped header, then has one "label, value" line per
            // variable, looked up in the table by fixed names. Each label is left-aligned in a
            // 25-character field. Every name used below must exist in the table, because the
            // counts in the loops fix how entries are split between modules.
            StringBuilder output = new StringBuilder();

            // The time uses month/day/year with a four-digit year, then a 24-hour hour without a
            // leading zero and two-digit minutes and seconds.
            output.AppendLine(string.Format("EJX-DRS(Hart) - Diagnosis Information  {0}", DateTime.Now.ToString("MM/dd/yyyy H:mm:ss")));
            output.AppendLine(string.Empty);
            output.AppendLine(string.Empty);

            output.AppendLine("****************************************************************");
            output.AppendLine("General Data");
            output.AppendLine("****************************************************************");
            output.AppendLine(string.Empty);

            #region 1.Detaile Info.
            output.AppendLine("------------ Detailed Device Information (Module1) -------------");
            // Module 1 covers names D-1 to D-17: i = 0 gives "D-1" and i = 16 gives "D-17".
            for (int i = 0; i < 17; i++)
            {
                string name = string.Format("D-{0}", i + 1);
                ServiceDiaplyVariable param = this.VariableTable.DetailDeviceInfos[name];
                output.AppendLine(string.Format("{0,-25:s}, {1:s}", param.Parameter.Label, param.DisplayValue));
            }
            output.AppendLine(string.Empty);

            output.AppendLine("------------ Detailed Device Information (Module2) -------------");
            // The numbering continues for module 2: i = 17 to 33 gives D-18 to D-34.
            for (int i = 17; i < 34; i++)
            {
                string name = string.Format("D-{0}", i + 1);
                ServiceDiaplyVariable param = this.VariableTable.DetailDeviceInfos[name];
                output.AppendLine(string.Format("{0,-25:s}, {1:s}", param.Parameter.Label, param.DisplayValue));
            }
            #endregion

            #region 2.Internal Data
            output.AppendLine(string.Empty);
            output.AppendLine("------------ Internal Data (Module1) ---------------------------");

            // Internal data names I-1 to I-14 belong to module 1.
            for (int i = 0; i < 14; i++)
            {
                string name = string.Format("I-{0}", i + 1);
                ServiceDiaplyVariable param = this.VariableTable.InternalDatas[name];
                output.AppendLine(string.Format("{0,-25:s}, {1:s}", param.Parameter.Label, param.DisplayValue));
            }
            output.AppendLine(string.Empty);

            output.AppendLine("------------ Internal Data (Module2) ---------------------------");
            // Internal data names I-15 to I-28 belong to module 2, continuing the numbering.
            for (int i = 14; i < 28; i++)
            {
                string name = string.Format("I-{0}", i + 1);
                ServiceDiaplyVariable param = this.VariableTable.InternalDatas[name];
                output.AppendLine(string.Format("{0,-25:s}, {1:s}", param.Parameter.Label, param.DisplayValue));
            }
            #endregion 
            #region 3.Auto Recover
            output.AppendLine(string.Empty);
            output.AppendLine("------------ Auto Recover Count --------------------------------");

            // R-1 and R-2 are the two recover-count entries that OnClearRecoverCount rereads after
            // clearing.
            for (int i = 0; i < 2; i++)
            {
                string name = string.Format("R-{0}", i + 1);
                ServiceDiaplyVariable param = this.VariableTable.RecoverCount[name];
                output.AppendLine(string.Format("{0,-25:s}, {1:s}", param.Parameter.Label, param.DisplayValue));
            }
            #endregion
            #region 4.Read Memory
            output.AppendLine(string.Empty);
            output.AppendLine("------------ Read Memory ---------------------------------------");

            // M-1 to M-3 hold the address text, length text and hex data copied in by the last
            // successful memory read.
            for (int i = 0; i < 3; i++)
            {
                string name = string.Format("M-{0}", i + 1);
                ServiceDiaplyVariable param = this.VariableTable.ReadMemoryVairables[name];
                output.AppendLine(string.Format("{0,-25:s}, {1:s}", param.Parameter.Label, param.DisplayValue));
            }
            #endregion

            return output.ToString();
        }
        #endregion Copy CSV Commands

        #region Reload Commands

        #region Read detail device info/internal data
        public ICommand ReadModule1InternalDataCommand
        {
            get 
            {
                if (this.readModule1InternalDataCommand == null)
                {
                    // Both read buttons share OnReadInternalData and differ only in the module
                    // they pass.
                    this.readModule1InternalDataCommand = new RelayCommand(p => this.OnReadInternalData(Modules.Module1),
                        p => this.OnCanReadInternalData(Modules.Module1));
                }
                return this.readModule1InternalDataCommand; 
            }
        }

        public ICommand ReadModule2InternalDataCommand
        {
            get 
            {
                if (this.readModule2InternalDataCommand == null)
                {
                    this.readModule2InternalDataCommand = new RelayCommand(p => this.OnReadInternalData(Modules.Module2),
                        p => this.OnCanReadInternalData(Modules.Module2));
                }
                return this.readModule2InternalDataCommand; 
            }
        }

        private bool OnCanReadInternalData(Modules module)
        {
            return !IsBusy;
        }

        private void OnReadInternalData(Modules module)
        {
            // The module's variables are reset in the table before the read starts, and only that
            // module's names are then requested.
            this.VariableTable.ResetInternalVariables(module);

            List<string> varibleNames =  this.VariableTable.GetInternalVariableNames(module);

            // IsBusy is set after the names are collected and before the worker starts. The
            // completion callback clears it again.
            IsBusy = true;

            ReadParameters(varibleNames,
                (result) =>
                {
                    // This callback runs on a thread-pool thread, so the message box is shown from
                    // that thread, while IsBusy is cleared through the dispatcher.
                    if (result != true)
                    {
                        functionContext.UIFrame.ShowMessageBox(
                           Strings.ErrorMsg_FailedToReadParameters,
                           Strings.Title_Service2,
                           System.Windows.MessageBoxButton.OK,
                           System.Windows.MessageBoxImage.Asterisk);
                    }

                    functionContext.Dispatcher.BeginInvoke(new Action(() =>
                    {
                        IsBusy = false;
                    }));
                });
        }
        #endregion

        #region Read Memory
        public ICommand ReadReadMemoryCommand
        {
            get 
            {
                if (this.readReadMemoryCommand == null)
                {
                    this.readReadMemoryCommand = new RelayCommand(p => this.OnReadMemory(),
                        p => this.OnCanReadMemory());
                }
                return this.readReadMemoryCommand; 
            }
        }

        private bool OnCanReadMemory()
        {
            return !IsBusy;
        }

        private void OnReadMemory()
        {
            // A request is sent only when the address and length inputs pass validation. Otherwise
            // the command does nothing and IsBusy is left unchanged.
            if (this.ReadMemoryInfo.HasError == false)
            {
                this.IsBusy = true;

                ReadMemoryRequestMessage message
                    = new ReadMemoryRequestMessage()
                    {
                        Address = this.ReadMemoryInfo.Address,
                        Length = this.ReadMemoryInfo.Length
                    };

                // The input texts are captured before the request, so CSV rows M-1 and M-2 record
                // what was actually asked for even if the inputs change while waiting.
                string readedAddr = this.ReadMemoryInfo.MemAddress;
                string readedLength = this.ReadMemoryInfo.MemLength;


                // The placeholder stays visible while the read is pending and after a failed read.
                this.ReadMemoryInfo.DataHex = "----";

                UIDataAccessAgentUtility.ProcessMessage(
                 this.FunctionContext.UIDataAccessAgent,
                 message,
                 (ReadMemoryResponseMessage response) =>
                 {
                     // A null response counts as failure. On success, the view model and the table
                     // are updated on the UI thread, and IsBusy is cleared there in the same step.
                     if ((response != null) && (response.IsSucceed == true))
                     {
                         functionContext.Dispatcher.BeginInvoke(new Action(() =>
                         {
                             // Data is assigned before DataHex is copied into M-3, so M-3 receives
                             // the hex text as it stands after the assignment.
                             this.ReadMemoryInfo.Data = response.Data.ToList();

                             //For export to csv.
                             this.VariableTable.ReadMemoryVairables["M-1"].DisplayValue = readedAddr;
                             this.VariableTable.ReadMemoryVairables["M-2"].DisplayValue = readedLength;
                             this.VariableTable.ReadMemoryVairables["M-3"].DisplayValue = this.ReadMemoryInfo.DataHex;

                             this.IsBusy = false;
                         }));
                     }
                     else
                     {
                         // The failure message is shown directly from the callback, and only
                         // clearing IsBusy goes through the dispatcher.
                         functionContext.UIFrame.ShowMessageBox(
                            Strings.ErrorMsg_FailedToReadMemory,
                            Strings.Title_Service2,
                            System.Windows.MessageBoxButton.OK,
                            System.Windows.MessageBoxImage.Asterisk);

                         functionContext.Dispatcher.BeginInvoke(new Action(() =>
                         {
                             this.IsBusy = false;
                         }));
                     }
                 });
            }
        }
        #endregion

        #region Clear Recover Count
        public ICommand ClearRecoverCountCommand
        {
            get
            {
                if (this.clearRecoverCountCommand == null)
                {
                    this.clearRecoverCountCommand = new RelayCommand(p => this.OnClearRecoverCount(),
                        p => this.OnCanClearRecoverCount());
                }
                return this.clearRecoverCountCommand; 
            }
        }

        private bool OnCanClearRecoverCount()
        {
            return !IsBusy;
        }

        private void OnClearRecoverCount()
        {
            // IsBusy stays set across two steps, the clear request and the reread of R-1 and R-2.
            // It is cleared once, on whichever path finishes.
            this.IsBusy = true;

            ClearRecoverCountRequestMessage message
                = new ClearRecoverCountRequestMessage();

            UIDataAccessAgentUtility.ProcessMessage(
                this.FunctionContext.UIDataAccessAgent,
                message,
                (ClearRecoverCountResponseMessage response) =>
                {
                    if ((response != null) && (response.IsSucceed == true))
                    {
                        // The names come from the table's recover-count entries, so the reread
                        // refreshes exactly the counts that were just cleared.
                        List<string> varibleNames = this.RecoverCount.Select(param => param.Parameter.VariableName).ToList();

                        ReadParameters(varibleNames,
                            (result) =>
                            {
                                if (result != true)
                                {
                                    functionContext.UIFrame.ShowMessageBox(
                                        Strings.ErrorMsg_FailedToReadRecoverCount,
                                        Strings.Title_Service2,
                                        System.Windows.MessageBoxButton.OK,
                                        System.Windows.MessageBoxImage.Asterisk);
                                }

                                functionContext.Dispatcher.BeginInvoke(new Action(() =>
                                {
                                    IsBusy = false;
                                }));
                            });
                    }
                    else
                    {
                        // When the clear fails, no reread is attempted.
                        functionContext.UIFrame.ShowMessageBox(
                                        Strings.ErrorMsg_FailedToClearRecoverCount,
                                        Strings.Title_Service2,
                                        System.Windows.MessageBoxButton.OK,
                                        System.Windows.MessageBoxImage.Asterisk);

                        functionContext.Dispatcher.BeginInvoke(new Action(() =>
                        {
                            IsBusy = false;
                        }));
                    }
                });
        }
        #endregion


        #endregion

        #region Password

        public void Initialize(FunctionContext functionContext)
        {
            // Initialize must run before any command, because the agent, dispatcher, UI frame and
            // progress calls all come from this context.
            this.functionContext = functionContext;

            if (this.FunctionContext != null)
            {
                // Closing the function cancels the read worker if it is running. Its DoWork sees
                // the request at its next cancellation check.
                this.FunctionContext.FunctionCloseEvent += delegate(object s, EventArgs e)
                {
                    if ((this.worker != null) && (this.worker.IsBusy == true))
                    {
                        this.worker.CancelAsync();
                    }
                };
            }
        }

        private void UpdateAllParametersAsync()
        {
            // This reads every variable in the table and is started only when the password is
            // accepted.
            this.IsBusy = true;

            // All names are read in one worker run, so the first failing name stops the whole
            // reload.
            List<string> varibleNames = this.VariableTable.GetVariablesNames();

            ReadParameters(varibleNames,
                (result) =>
                {
                    if (result != true)
                    {
                        functionContext.UIFrame.ShowMessageBox(
                           Strings.ErrorMsg_FailedToReadParameters,
                           Strings.Title_Service2,
                           System.Windows.MessageBoxButton.OK,
                           System.Windows.MessageBoxImage.Asterisk);
                    }

                    functionContext.Dispatcher.BeginInvoke(new Action(() =>
                    {
                        IsBusy = false;
                    }));
                });
        }
        #endregion

        #region Module Communication Settings
        
        public bool HasCommunicationError
        {
            get { return hasCommunicationError; }
            // Change notification is raised on whatever thread sets the flag, which for read
            // responses is the response callback.
            set { hasCommunicationError = value; RaisePropertyChanged("HasCommunicationError"); }
        }        
        #endregion


        #region Background Process
        public void ReadParameters(List<string> names, Action<bool> onReaded)
        {
            // A new worker is created on every call, and onReaded gets true only if every name was
            // read and stored. BeginProgress runs on the worker thread and EndProgress runs on
            // completion. onReaded is not called for a cancelled run.
            this.worker = new BackgroundWorker();
            this.worker.WorkerReportsProgress = true;
            this.worker.WorkerSupportsCancellation = true;


            this.worker.DoWork += delegate(object s, DoWorkEventArgs e)
            {
                // The progress indicator starts on the worker thread before the first pass is
                // sent.
                this.FunctionContext.BeginProgress();

                //NOTE : 最初の呼び出し
                OnReadParameters(names, e);

                // After the first pass, the loop keeps retrying while the last read response
                // reported a communication error. It polls for cancellation every 500 ms and
                // reruns the whole pass once RetryInterval has elapsed. For example, an error at t
                // = 0 s leads to retries at about 20 s and 40 s, until a response without a
                // communication error arrives or the worker is cancelled.
                long startTime, tmpTime;
                startTime = DateTime.Now.Ticks;
                tmpTime = startTime;

                // The loop also stops when a pass has set e.Cancel. Each retry pass overwrites
                // e.Result, so the last pass decides the outcome.
                while (this.HasCommunicationError == true && e.Cancel != true)
                {
                    if (this.worker.CancellationPending == true)
                    {
                        e.Cancel = true;
                        return;
                    }

                    //NOTE : スリープ
                    System.Threading.Thread.Sleep(500);

                    tmpTime = DateTime.Now.Ticks;

                    // For example, 500 ms of sleep adds about 5,000,000 ticks, so roughly 40
                    // sleeps pass before this condition becomes true.
                    if (tmpTime - startTime >= RetryInterval )
                    {
                        OnReadParameters(names, e);
                        // The timer restarts after the pass returns, so the 20 s are measured from
                        // the end of one attempt to the start of the next.
                        startTime = DateTime.Now.Ticks; tmpTime = startTime;
                    }
                }
            };

            this.worker.RunWorkerCompleted += delegate(object s, RunWorkerCompletedEventArgs e)
            {
                // This handler runs after DoWork ends by finishing, cancelling or throwing.
                // EndProgress sits after the try block, so progress ends even if starting the
                // callback fails.
                try
                {
                    // Checking Cancelled first matters, because reading e.Result for a cancelled
                    // run would throw. The e.Error test then short-circuits before e.Result is
                    // read for a failed run.
                    if ((e.Cancelled != true) && (onReaded != null))
                    {
                        // Invoked asynchronously on a thread-pool thread, so callbacks must
                        // marshal any UI work themselves. If DoWork threw, onReaded receives
                        // false, and EndProgress still runs.
                        onReaded.BeginInvoke((e.Error == null) && (bool)e.Result, null, null);
                    }
                }
                catch
                {
                }
                this.FunctionContext.EndProgress();
            };

            // RunWorkerAsync returns immediately, and callers learn the outcome only through
            // onReaded.
            this.worker.RunWorkerAsync();
        }

        private void OnReadParameters(List<string> names, DoWorkEventArgs e)
        {
            // Names are read strictly one at a time with two round trips each. A ReadParameter
            // request updates HasCommunicationError, then a GetParameterValue request stores the
            // value in the table. The worker thread blocks until each response arrives. An empty
            // list leaves the result true.
            bool result = true;

            // The handle is created signaled, reset before each request and set by that request's
            // callback, so each wait returns only after the matching response.
            ManualResetEvent waitHandle = new ManualResetEvent(true);

            // A run cancelled before any request leaves e.Result unset. The completion handler
            // does not read Result for a cancelled run, so this causes no error there.
            if (this.worker.CancellationPending == true)
            {
                e.Cancel = true;
                return;
            }            

            foreach(string name in names)
            {
                Action<DRSServiceResponseMessage> rawGetParamAction = null;
                {

                    bool isSucceed = false;

                    //Read Request
                    var request = CreateReadRequestMessages(name);
                    
                    // The handle must be reset before sending, or the wait below would return at
                    // once on the signal left by the previous response.
                    waitHandle.Reset();


                    UIDataAccessAgentUtility.ProcessMessage(
                        this.FunctionContext.UIDataAccessAgent,
                        request,
                        (DRSServiceResponseMessage response) =>
                        {                           
                             isSucceed = HandleReadParamResponse(response);
                             waitHandle.Set();
                        });
                        // The wait has no timeout and ends only when the callback sets the handle.
                        WaitHandle.WaitAny(new WaitHandle[] { waitHandle });


                    // Cancellation is checked after each response, so it takes effect between
                    // requests and never in the middle of one.
                    if (this.worker.CancellationPending == true)
                    {
                        e.Cancel = true;
                        isSucceed = false;
                        break;
                    }

                    // The value request is sent only after a successful read of that same name.
                    if ((isSucceed == true) && (e.Cancel != true))
                    {
                        var getParamValueRequest = CreateGetParamValueRequest(new List<string> { name });

                        waitHandle.Reset();
                        //Parameter Request
                        UIDataAccessAgentUtility.ProcessMessage(
                            this.FunctionContext.UIDataAccessAgent,
                            getParamValueRequest,
                            rawGetParamAction = (DRSServiceResponseMessage response) =>
                            {
                                isSucceed = HandleGetParamValueResponse(response);
                                waitHandle.Set();
                            });
                        WaitHandle.WaitAny(new WaitHandle[] { waitHandle });
                    }

                    // The result stays true only while every name succeeds: a failure makes the
                    // right side false, and false combined with anything stays false. For example,
                    // with names A and B where B fails, the result is true after A and false after
                    // B, and the loop then stops.
                    result &= isSucceed ? result : false;
                    
                    // The first failing name ends the pass, and later names are not requested.
                    if (isSucceed == false)
                    {
                        break;
                    }

                    if (this.worker.CancellationPending == true)
                    {
                        e.Cancel = true;
                        isSucceed = false;
                        break;
                    }
                }
            };

            // The stored value reaches RunWorkerCompleted as e.Result, where it decides the bool
            // passed to onReaded.
            e.Result = result;
        }

        private GetParameterValueRequestMessage CreateGetParamValueRequest(List<string> variableNames)
        {
            // All given names go into one request, but OnReadParameters always passes a single
            // name.
            GetParameterValueRequestMessage request
                       = new GetParameterValueRequestMessage
                       {
                           Parameters = new List<string>()
                       };

            foreach (string variableName in variableNames)
            {
                request.Parameters.Add(variableName);
            }

            return request;
        }

        private IList<DRSServiceRequestMessage> CreateReadRequestMessages(IList<string> variableNames)
        {
            // One single-name read request is built per variable name, in the order given.
            List<DRSServiceRequestMessage> list = new List<DRSServiceRequestMessage>();
            
            foreach (string variableName in variableNames)
            {
                list.Add(CreateReadRequestMessages(variableName));
            }

            return list;
        }

        private DRSServiceRequestMessage CreateReadRequestMessages(string variableName)
        {
            // Each read request carries exactly one variable name.
            ReadParameterRequestMessage request = new ReadParameterRequestMessage
            {
                Parameters = new List<string> { variableName }
            };
            
            return request;
        }

        /// <summary>
        /// 返却値が成功したか確認します。
        /// </summary>
        private bool HandleGetParamValueResponse(DRSServiceResponseMessage response)
        {
            // The check fails when the response is not a value response or carries no values.
            // Otherwise values are applied in order: an invalid value makes the result false and
            // stops the loop. A valid value sets the result to what SetVariablesValue returns, so
            // the outcome is that of the last value processed. A store that throws leaves the
            // result false for that value.
            GetParameterValueResponseMessage GetParameterValueResponse = response as GetParameterValueResponseMessage;
            if ((GetParameterValueResponse != null) && (GetParameterValueResponse.Values != null))
            {
                bool result = false;

                //NOTE : Counterの問題のためLinqは使わないでください。
                foreach (ParameterDataValue value in GetParameterValueResponse.Values)
                {
                    if (value.isValid == true)
                    {
                        try
                        {
                            // A copy of each value, not the received instance, is handed to the
                            // table.
                            result = VariableTable.SetVariablesValue(value.CopyParameterDataValue());
                        }
                        catch
                        {
                            result &= false;
                        }
                    }
                    else
                    {
                        result &= false;
                        break;
                    }
                }

                return result;
            }

            return false;
        }


        /// <summary>
        /// Contains handling for ReadParameterResponseMessage.
        /// </summary>
        /// <param name="response">Contains actual ReadParameterResponseMessage.</param>
        /// <returns>ReadParameterResponseMessage validity flag.</returns>
        private bool HandleReadParamResponse(DRSServiceResponseMessage response)
        {
            // HasCommunicationError is set only for a response whose error type is Communication.
            // Any other response, including null or a non-read response, clears it, which ends the
            // retry loop in ReadParameters. Success is the response's own IsSucceed, or false when
            // the response is missing or of another type.
            ReadParameterResponseMessage ReadParameterResponse = response as ReadParameterResponseMessage;

            if ((ReadParameterResponse != null) && (ReadParameterResponse.ErrorInfo != null) && (ReadParameterResponse.ErrorInfo.ErrorType == DataAccessError.Communication))
            {
                //NOTE :通信障害あり
                HasCommunicationError = true;
            }
            else
            {
                HasCommunicationError = false;
            }

            return ReadParameterResponse == null ? false : ReadParameterResponse.IsSucceed;
        }

        #endregion

        #region Password;
        public PasswordViewModel PasswordViewModel
        {
            get
            {
                // The password view model is created on first access with two callbacks. An
                // accepted password starts the full parameter read, and a cancel asks the UI frame
                // to close the function.
                if (this.passwordViewModel == null)
                {
                    passwordViewModel = new PasswordViewModel
                    {
                        PasswordResultAction = result =>
                        {
                            // A rejected password triggers no read, and the dialog stays open.
                            if (result == true)
                            {
                                UpdateAllParametersAsync();
                            }
                        },
                        PasswordCancelAction = () =>
                        {
                            functionContext.UIFrame.SendCloseRequest();
                        }
                    };
                }
                return passwordViewModel;
            }
        }
        #endregion
    }
}
