/*
 * Reads every parameter the service needs from the device on a background worker and, on success,
 * packages the values into a new ServiceOutput on the function context. Initialize stores the
 * context and a completion callback, then starts the upload; StartUpload makes closing the
 * function cancel the worker before launching it. The worker sends one read request per distinct
 * parameter name and waits for each asynchronous response before sending the next, collecting
 * values into a shared dictionary. After a communication error it repeats the whole pass every
 * half second for about 20 seconds. RefreshCommand reruns the upload when nothing is busy.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Welbetor.IA.WPF.Toolkit.MVVM;
using Welbetor.IA.WPF.Toolkit.MVVM.Commands;
using System.Windows.Input;
using System.ComponentModel;
using Welbetor.IA.Dtm.AdvanceFunction.DataTypes;
using Welbetor.IA.Device.AdvFunc.Datatypes.Message;
using Welbetor.IA.AdvanceFunction.UI.DataTypes;
using Welbetor.IA.Device.AdvFunc.Datatypes;
using Welbetor.IA.Device.AdvFunc.Datatypes.Parameters;
using Welbetor.IA.DPharpTI.Service.UI.Model;
using Welbetor.IA.DPharpTI.Service.Resources;
using System.Threading;

namespace Welbetor.IA.DPharpTI.Service.UI.ViewModel
{
    public class ServiceUploadingServiceViewModel: DataErrorInfoObject
    {
        private bool isUploadingParameters;
        public bool IsUploadingParameters
        {
            get
            {
                return isUploadingParameters;
            }
            set
            {
                isUploadingParameters = value;
                RaisePropertyChanged("IsUploadingParameters");
            }
        }

        private BackgroundWorker worker;
        private Action<bool> callback;
        /// <summary>
        /// Twenty seconds in ticks (20 × 10,000,000 = 200,000,000), compared against elapsed
        /// DateTime ticks in the retry loop.
        /// </summary>
        readonly long RetryInterval = 20 * TimeSpan.TicksPerSecond;
        /// <summary>
        /// Values read in the current pass, keyed by parameter id; cleared at the start of each
        /// pass and handed to ServiceOutput.Initialize after a successful read.
        /// </summary>
        Dictionary<string, DataValue> parameters = new Dictionary<string, DataValue>();
        private ServiceFunctionContext FunctionContext;

        /// <summary>
        /// BarMaximum is the number of requests in the pass and ReadedNum the number answered so
        /// far, together driving the progress bar and message.
        /// </summary>
        private int barMaximum;
        private int readedNum;
        public int BarMaximum
        {
            get { return barMaximum; }
            set
            {
                barMaximum = value;
                RaisePropertyChanged("BarMaximum");
            }
        }
        public int ReadedNum
        {
            get { return readedNum; }
            set
            {
                readedNum = value;
                RaisePropertyChanged("ReadedNum");
            }
        }

        private string progressMessage;
        public string ProgressMessage
        {
            get
            {
                return progressMessage;
            }
            set
            {
                progressMessage = value;
                RaisePropertyChanged("ProgressMessage");
            }
        }

        private bool isReadSucceed;
        public bool IsReadSucceed
        {
            get
            {
                return isReadSucceed;
            }
            set
            {
                isReadSucceed = value;
                RaisePropertyChanged("IsReadSucceed");
            }
        }

        private bool hasCommunicationError;
        public bool HasCommunicationError
        {
            get
            {
                return hasCommunicationError;
            }
            set
            {
                hasCommunicationError = value;
                RaisePropertyChanged("HasCommunicationError");
            }
        }

        private bool isBusy;
        public bool IsBusy
        {
            get
            {
                return isBusy;
            }
            set
            {
                isBusy = value;
                RaisePropertyChanged("IsBusy");
                // Makes WPF re-query CanExecute so RefreshCommand enables or disables as soon as
                // the busy state changes.
                CommandManager.InvalidateRequerySuggested();
            }
        }

        /// <summary>
        /// Reads through to the stored context, so it needs Initialize to have run first.
        /// </summary>
        public ServiceVariables Variables
        {
            get
            {
                return FunctionContext.Variables;
            }
        }

        /// <summary>
        /// The callback gets true when all parameters were read and the output was built, and false
        /// otherwise; it is not called for a cancelled upload.
        /// </summary>
        public void Initialize(ServiceFunctionContext context, Action<bool> callback)
        {
            this.FunctionContext = context;
            this.callback = callback;
            StartUpload();
        }

        public void StartUpload()
        {
            // Progress is reset before the null check, so the bar clears even without a context.
            BarMaximum = 0;
            ReadedNum = 0;
            if (FunctionContext != null)
            {
                // Closing the function during a read cancels the worker; the handler is cleared
                // again once a successful output has been stored.
                FunctionContext.FunctionClosing = (s, e) =>
                {
                    CancelUploadWorker();
                };

                StartUploadWorker();
            }
        }

        private void StartUploadWorker()
        {
            worker = new BackgroundWorker();
            worker.WorkerSupportsCancellation = true;
            worker.WorkerReportsProgress = true;
            worker.DoWork += (s, e) =>
                {
                    FunctionContext.IsBusy = true;
                    ReadParameter(e);
                    // The retry window starts after the first pass finishes, so a slow first pass
                    // does not count against the 20 seconds.
                    long start = DateTime.Now.Ticks;
                    // Example: a pass that ends with a communication error triggers another pass
                    // after 0.5 s. This repeats until a pass ends without that error, cancellation
                    // is requested, or more than 200,000,000 ticks have passed since start.
                    // e.Result holds the outcome of the last pass.
                    while (HasCommunicationError && (!e.Cancel))
                    {
                        if (worker.CancellationPending)
                        {
                            e.Cancel = true;
                            break;
                        }
                        //retried after 0.5s
                        Thread.Sleep(500);
                        ReadParameter(e);
                        if (DateTime.Now.Ticks - start > RetryInterval)
                            break;
                    }
                };
            // RunWorkerCompleted is raised through the synchronization context captured by
            // RunWorkerAsync, so a start from the UI thread finishes on the UI thread.
            worker.RunWorkerCompleted += (s, e) =>
            {
                try
                {
                    // Reading e.Result on a cancelled run throws, so cancelled runs skip result
                    // handling and the callback.
                    if (!e.Cancelled)
                    {
                        // If DoWork threw, reading e.Result rethrows, and the outer empty catch
                        // swallows it without calling the callback.
                        bool readResult = (bool)e.Result;
                        if (readResult)
                        {
                            try
                            {
                                // A failure while building the output turns a successful read into
                                // a failed one, and FunctionClosing is reset only when the output
                                // was built.
                                UpdateServiceOutput();
                                //reset
                                FunctionContext.FunctionClosing = null;
                            }
                            catch (Exception)
                            {
                                readResult = false;
                            }
                        }
                        if (!readResult)
                        {
                            ProgressMessage = Resources.Resources.ErrorMsg_ReadService1Error;
                        }
                        // IsReadSucceed is posted to the dispatcher, so it can change after the
                        // callback below has already run.
                        FunctionContext.Dispatcher.BeginInvoke(new Action(() =>
                        {
                            IsReadSucceed = readResult;
                        }));

                        callback(readResult);
                    }
                }
                catch
                {
                }
                finally
                {
                    // Both busy flags are cleared after success, failure, cancellation or an
                    // exception, which re-enables RefreshCommand.
                    FunctionContext.IsBusy = false;
                    IsBusy = false;
                }
            };
            worker.RunWorkerAsync();
        }


        /// <summary>
        /// CancelAsync only sets CancellationPending; the worker checks it between requests and in
        /// the retry loop, not while waiting for a response.
        /// </summary>
        private void CancelUploadWorker()
        {
            if (worker != null && worker.IsBusy)
            {
                worker.CancelAsync();
            }
        }

        /// <summary>
        /// Runs one full read pass on the worker thread, sending requests one at a time and
        /// blocking until each response callback signals. It stops at the first failure or
        /// cancellation and stores the outcome in e.Result.
        /// </summary>
        private void ReadParameter(DoWorkEventArgs e)
        {
            IsBusy = true;
            bool readResult = false;

            // Created signaled, then reset before each request; the response callback sets it so
            // the loop can move on.
            var waitHandle = new ManualResetEvent(true);
            parameters.Clear();
            //Create parameter requests for all parameters
            var requests = CreateReadParamRequests();
            BarMaximum = requests.Count();
            ReadedNum = 0;
            ProgressMessage = GetServiceLoadingMessage(ReadedNum, BarMaximum);
            // Returning here leaves e.Result unset, which RunWorkerCompleted tolerates only
            // because the run is then reported as cancelled.
            if (worker.CancellationPending)
            {
                e.Cancel = true;
                return;
            }
            try
            {
                foreach (var request in requests)
                {
                    waitHandle.Reset();
                    // The response arrives through a callback, possibly on another thread, so
                    // readResult and parameters are written there and read by this loop after the
                    // wait.
                    FunctionContext.UIDataAccessAgent.ProcessMessage(
                        new List<AdvanceFunctionRequestMessage> {request},
                        (List<AdvanceFunctionResponseMessage> responses) =>
                        {
                            //handle read parameter response
                            if (responses != null && responses.Count > 0)
                            {
                                // A response succeeds only if it is a read-parameter message that
                                // reports IsSucceed and carries a non-null value for every entry.
                                readResult = HandleReadParamResponse(responses[0]);
                                if (readResult)
                                {
                                    //handle get value response
                                    readResult = HandleGetParamValueResponse(responses[0]);
                                }
                            }
                            else
                            {
                                readResult = false;
                            }
                            // The handle is set before the progress update, so the worker may
                            // already send the next request while the counter is being posted.
                            waitHandle.Set();
                            if (readResult)
                            {
                                if (!HasCommunicationError)
                                {
                                    FunctionContext.Dispatcher.BeginInvoke(new Action(() =>
                                    {
                                        // The increment runs on the dispatcher; for example, after
                                        // 3 of 10 responses the message is formatted with 3 and
                                        // 10.
                                        ProgressMessage = GetServiceLoadingMessage(++ReadedNum, BarMaximum);
                                    }));
                                }
                                else
                                {
                                    HasCommunicationError = true;
                                }
                            }
                        }
                    );

                    //wait handle
                    WaitHandle.WaitAny(new WaitHandle[]
                    {
                        waitHandle
                    });

                    // The wait has no timeout, so a request in flight always completes before
                    // cancellation is checked.
                    if (worker.CancellationPending)
                    {
                        e.Cancel = true;
                        readResult = false;
                        break;
                    }

                    //Error checking
                    if (!readResult)
                    {
                        // One failed parameter ends the whole pass; the remaining requests are not
                        // sent.
                        break;
                    }
                }
            }
            catch (Exception)
            {
                // Any exception while sending or waiting counts as a failed pass.
                readResult = false;
            }
            e.Result = readResult;
            // After a failed pass IsBusy stays true, keeping refresh disabled through the retries;
            // RunWorkerCompleted clears it at the end.
            if (readResult)
                IsBusy = false;
        }

        /// <summary>
        /// Replaces the context's output with a new one built from the service variables and the
        /// values gathered by the last pass, stamped with the time of the read.
        /// </summary>
        private void UpdateServiceOutput()
        {
            //release current object
            FunctionContext.ServiceOutput = null;

            //create new data object
            ServiceOutput serviceOutput = new ServiceOutput(); 
            serviceOutput.ParameterReadedTime = DateTime.Now;
            serviceOutput.Initialize(Variables, parameters);
            FunctionContext.ServiceOutput = serviceOutput;
        }

        /// <summary>
        /// Passes the count and the maximum, in that order, as format arguments 0 and 1 of the
        /// resource string.
        /// </summary>
        private string GetServiceLoadingMessage(int ReadedNum, int BarMaximum)
        {
            return
                string.Format(Resources.Resources.Message_ServiceLoading, ReadedNum, BarMaximum);
        }

        /// <summary>
        /// Sets HasCommunicationError only when the error code is CommunicationError, clearing it
        /// for any other outcome or message type. Returns true only for a read message that reports
        /// success.
        /// </summary>
        private bool HandleReadParamResponse(AdvanceFunctionResponseMessage response)
        {
            ReadParameterResponseMessage message = response as ReadParameterResponseMessage;
            if (message != null && message.ErrorInfo != null && message.ErrorInfo.Error == DataAccessError.CommunicationError)
            {
                HasCommunicationError = true;
            }
            else
            {
                HasCommunicationError = false;
            }
            return message != null && message.IsSucceed;
        }

        /// <summary>
        /// Copies each returned id and value into the shared dictionary. A null value fails the
        /// response, though values added before it stay. A message of another type, or one without
        /// responses, counts as success with nothing added.
        /// </summary>
        private bool HandleGetParamValueResponse(AdvanceFunctionResponseMessage response)
        {
            ReadParameterResponseMessage message = response as ReadParameterResponseMessage;
            if (message != null && message.Responses != null)
            {
                foreach (var paramRes in message.Responses)
                {
                    if (paramRes.Value != null)
                    {
                        // Dictionary.Add throws if the id is already present; names are
                        // deduplicated before requests are built.
                        parameters.Add(paramRes.Id, paramRes.Value);
                    }
                    else
                        return false;
                }
            }
            return true;
        }


        /// <summary>
        /// Builds one request per distinct name, all parameter names first and then service
        /// parameter names, in first-seen order. For example, [A, B] and [B, C] give three
        /// requests: A, B, C.
        /// </summary>
        private List<AdvanceFunctionRequestMessage> CreateReadParamRequests()
        {
            List<AdvanceFunctionRequestMessage> requestMessages = new List<AdvanceFunctionRequestMessage>();
            List<string> paramNames = new List<string>();
            foreach(var p in FunctionContext.Variables.GetAllParameterNames())
            {
                if(!paramNames.Contains(p))
                {
                    paramNames.Add(p);
                }
            }
            foreach(var p2 in FunctionContext.Variables.GetServiceParameterNames())
            {
                if(!paramNames.Contains(p2))
                {
                    paramNames.Add(p2);
                }
            }
            foreach (var paramName in paramNames)
            {
                requestMessages.Add(new ReadParameterRequestMessage()
                {
                    Parameters = new List<string>()
                                    {
                                         paramName
                                    }
                });
            }
            return requestMessages;
        }

        #region Refresh
        
        private RelayCommand refreshCommand;
        public ICommand RefreshCommand
        {
            get
            {
                if (refreshCommand == null)
                {
                    // Created lazily on first access; CanExecute tracks IsBusy and is re-queried
                    // whenever IsBusy is set.
                    refreshCommand = new RelayCommand(p => OnRefresh(), p => OnCanRefresh());
                }
                return refreshCommand;
            }
        }

        private bool OnCanRefresh()
        {
            // Refresh is disabled while a read runs, including its retries after a communication
            // error.
            return !IsBusy;
        }

        /// <summary>
        /// Restarts the full upload with the callback stored by Initialize, which runs again when
        /// the new read completes.
        /// </summary>
        private void OnRefresh()
        {
            StartUpload();
        }
        #endregion
    }
}
