/*
 * Reads every service parameter from the device on a BackgroundWorker and shows progress. The read
 * starts each time the page is entered (next or back) and on Refresh. It sends one ReadParameter
 * request per parameter name, one at a time, and waits for each answer before sending the next.
 * The values go into a dictionary. A communication error triggers repeated full rereads for about
 * two seconds. On success the values become the context's ServiceOutput and the wizard advances.
 * On failure an error message is shown. Closing the function while a read runs cancels the worker.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Threading;
using System.Windows;
using System.Windows.Input;
using Welbetor.IA.AdvanceFunction.UI.DataTypes;
using Welbetor.IA.Device.AdvFunc.Datatypes;
using Welbetor.IA.Device.AdvFunc.Datatypes.Message;
using Welbetor.IA.Device.AdvFunc.Datatypes.Parameters;
using Welbetor.IA.DPharpTI.Service.Resources;
using Welbetor.IA.DPharpTI.Service.UI.Model;
using Welbetor.IA.WPF.Toolkit.MVVM.Commands;
using Welbetor.IA.WPF.Toolkit.Navigation;
using DataValue = Welbetor.IA.Dtm.AdvanceFunction.DataTypes.DataValue;

namespace Welbetor.IA.DPharpTI.Service.UI.ViewModel
{
    /// <summary>
    /// ServiceのUploadingのViewModel
    /// </summary>
    public class ServiceUploadingViewModel : ServiceBaseViewModel
    {
        public override string Name
        {
            get
            {
                return "";
            }
        }

        /// <summary>
        /// Measured in DateTime ticks of 100 ns, so 20,000,000 ticks is 2 seconds of retrying after
        /// the first read.
        /// </summary>
        private readonly long RetryInterval = 20000000;

        private int barMaximum;

        private int readedNum;

        private string progressMessage;

        private bool isReadSucceed;

        private bool hasCommunicationError;

        private BackgroundWorker worker;

        /// <summary>
        /// Holds the values of the current read, keyed by parameter ID. It is cleared at the start
        /// of every read, including each retry.
        /// </summary>
        private readonly Dictionary<string, DataValue> parameters = new Dictionary<string, DataValue>();

        /// <summary>
        /// コンストラクタ
        /// </summary>
        /// <param name="wizard"></param>
        /// <param name="id"></param>
        public ServiceUploadingViewModel(Wizard wizard, int id)
            : base(wizard, id)
        {
        }

        /// <summary>
        /// 初期化
        /// </summary>
        /// <param name="context"></param>
        public override void Initialize(ServiceFunctionContext context)
        {
            base.Initialize(context);
        }

        /// <summary>
        /// Resets the progress counters and hooks function closing to cancel this worker before
        /// starting a new one. Without a context, nothing runs.
        /// </summary>
        private void StartUpload()
        {
            BarMaximum = 0;
            ReadedNum = 0;
            if (FunctionContext != null)
            {
                // This replaces any earlier closing handler. The success path clears it again, so
                // a later close does not try to cancel a finished worker.
                FunctionContext.FunctionClosing = (s, e) =>
                {
                    CancelUploadWorker();
                };
                StartUploadWorker();
            }
        }

        /// <summary>
        /// 次のページへ進む時に呼び出し
        /// </summary>
        /// <param name="from"></param>
        public override void OnNext(IWizardPage from)
        {
            this.StartUpload();
        }
        
        /// <summary>
        /// 前のページへ戻る時に呼び出し
        /// </summary>
        /// <param name="from"></param>
        public override void OnBack(IWizardPage from)
        {
            this.StartUpload();
        }

        /// <summary>
        /// プログレスバー上限
        /// </summary>
        public int BarMaximum
        {
            get
            {
                return barMaximum;
            }

            set
            {
                barMaximum = value;
                this.RaisePropertyChanged("BarMaximum");
            }
        }

        /// <summary>
        /// 読んだ数
        /// </summary>
        public int ReadedNum
        {
            get
            {
                return readedNum;
            }

            set
            {
                readedNum = value;
                this.RaisePropertyChanged("ReadedNum");
            }
        }

        /// <summary>
        /// プログレスバーメッセージ
        /// </summary>
        public string ProgressMessage
        {
            get
            {
                return progressMessage;
            }

            set
            {
                progressMessage = value;
                this.RaisePropertyChanged("ProgressMessage");
            }
        }

        /// <summary>
        /// 読込成功か
        /// </summary>
        public bool IsReadSucceed
        {
            get
            {
                return isReadSucceed;
            }

            set
            {
                isReadSucceed = value;
                this.RaisePropertyChanged("IsReadSucceed");
            }
        }

        /// <summary>
        /// 通信エラーが発生しているかどうか
        /// </summary>
        public bool HasCommunicationError
        {
            get
            {
                return hasCommunicationError;
            }

            set
            {
                hasCommunicationError = value;
                this.RaisePropertyChanged("HasCommunicationError");
            }
        }

        /// <summary>
        /// Service保持情報取得
        /// </summary>
        public ServiceVariables Variables
        {
            get
            {
                return FunctionContext.Variables;
            }
        }

        private void StartUploadWorker()
        {
            worker = new BackgroundWorker();
            worker.WorkerSupportsCancellation = true;
            worker.WorkerReportsProgress = true;
            worker.DoWork += (s, e) =>
            {
                // The worker sets the shared context busy flag. Only RunWorkerCompleted clears it.
                FunctionContext.IsBusy = true;
                this.ReadParameter(e);
                // The two-second window starts after the first read has finished, not when the
                // worker started.
                var waitableTick = DateTime.Now.Ticks;
                // Retries run only while the last read saw a communication error. Each retry waits
                // 500 ms and rereads every parameter. If reads returned at once, that gives
                // roughly four retries before the 2 s limit breaks the loop. The last read's
                // result stays in e.Result.
                while (this.HasCommunicationError && !e.Cancel)
                {
                    if (this.worker.CancellationPending)
                    {
                        e.Cancel = true;
                        return;
                    }
                    Thread.Sleep(500);
                    this.ReadParameter(e);
                    if (DateTime.Now.Ticks - waitableTick > RetryInterval)
                    {
                        break;
                    }
                }
            };
            worker.RunWorkerCompleted += (s, e) =>
            {
                try
                {
                    if (!e.Cancelled)
                    {
                        // e.Result is set by ReadParameter. If nothing set it, this cast throws,
                        // and the empty catch below swallows it, so the busy flags are still
                        // cleared.
                        var isSucceed = (bool)e.Result;
                        if (isSucceed)
                        {
                            try
                            {
                                // Building the output or navigating can throw. The exception is
                                // turned into a failure, so the error message is shown instead.
                                this.UpdateServiceOutput();
                                FunctionContext.FunctionClosing = null;
                                GoNext();
                            }
                            catch (Exception)
                            {
                                isSucceed = false;
                            }

                        }

                        if (!isSucceed)
                        {
                            // This handler runs on the thread that started the worker, so the
                            // message is set directly.
                            this.ProgressMessage = Resources.Resources.ErrorMsg_ReadService1Error;
                        }

                        FunctionContext.Dispatcher.BeginInvoke(new Action(() =>
                              {
                                  this.IsReadSucceed = isSucceed;
                              }));
                    }
                }
                catch { }
                // Both busy flags are cleared here whatever the outcome, which re-enables Refresh
                // after a failed or cancelled read.
                FunctionContext.IsBusy = false;
                this.IsBusy = false;

            };
            worker.RunWorkerAsync();
        }

        private void CancelUploadWorker()
        {
            if (worker != null)
            {
                if (worker.IsBusy)
                {
                    // Only asks the worker to stop. DoWork and ReadParameter check
                    // CancellationPending between requests, so a request already waiting for its
                    // answer is not cut short.
                    worker.CancelAsync();
                }
            }
        }
        private string GetServiceLoadingMessage(int ReadedNum, int BarMaximum)
        {
            return string.Format(Resources.Resources.Message_ServiceLoading, ReadedNum, BarMaximum);
        }
        /// <summary>
        /// Reads all parameters in order, one request at a time, and stores a bool in e.Result. The
        /// first failed request, a cancellation, or any exception stops the loop and gives false.
        /// </summary>
        private void ReadParameter(System.ComponentModel.DoWorkEventArgs e)
        {
            this.IsBusy = true;
            var isSucceed = false;
            // The event starts signaled and is reset before each request. The callback sets it,
            // and the worker blocks on it, so requests never overlap even if the agent answers on
            // another thread.
            var waitHandle = new System.Threading.ManualResetEvent(true);
            this.parameters.Clear();
            var requests = this.CreateReadParamRequests();
            // One request per parameter name, so 12 names give BarMaximum 12, and ReadedNum counts
            // up from 0 to 12 as answers arrive.
            this.BarMaximum = requests.Count();
            this.ReadedNum = 0;
            this.ProgressMessage = GetServiceLoadingMessage(ReadedNum, BarMaximum);
            if (this.worker.CancellationPending)
            {
                e.Cancel = true;
                return;
            }

            try
            {
                foreach (var request in requests)
                {
                    waitHandle.Reset();
                    FunctionContext.UIDataAccessAgent.ProcessMessage(new List<AdvanceFunctionRequestMessage>() { request },
                    (responses) =>
                    {
                        if (responses != null && responses.Count > 0)
                        {
                            // isSucceed is captured and shared by the callback and the loop. The
                            // loop reads it after the wait to decide whether to go on.
                            isSucceed = this.HandleReadParamResponse(responses[0]);
                            if (isSucceed)
                            {
                                // Values are stored only if the device reported success. A null
                                // value inside the response also counts as a failure.
                                isSucceed = this.HandleGetParamValueResponse(responses[0]);
                            }
                        }
                        else
                        {
                            isSucceed = false;
                        }
                        waitHandle.Set();
                        if (isSucceed)
                        {
                            if (!HasCommunicationError)
                            {
                                // The counter is incremented through the dispatcher, so the
                                // UI-bound progress changes on the UI thread. The worker does not
                                // wait for it, so the display can lag the reads.
                                FunctionContext.Dispatcher.BeginInvoke(new Action(() =>
                                    {
                                        this.ReadedNum++;
                                        this.ProgressMessage = GetServiceLoadingMessage(ReadedNum, BarMaximum);
                                    }));
                            }
                            else
                            {
                                HasCommunicationError = true;
                            }

                        }
                    });

                    // Blocks until the callback has set the event.
                    System.Threading.WaitHandle.WaitAny(new System.Threading.WaitHandle[] { waitHandle });
                    if (this.worker.CancellationPending)
                    {
                        e.Cancel = true;
                        isSucceed = false;
                        break;
                    }
                    if (!isSucceed)
                    {
                        break;
                    }
                }
            }
            catch
            {
                isSucceed = false;
            }
            e.Result = isSucceed;
            // On failure IsBusy stays true, so Refresh stays disabled through the retry loop until
            // RunWorkerCompleted clears it.
            if (isSucceed)
            {
                this.IsBusy = false;
            }

        }
        /// <summary>
        /// Sets the communication error flag only for a ReadParameter response whose error is
        /// CommunicationError. Any other response, including one of another type, clears it.
        /// Success needs a ReadParameter response with IsSucceed.
        /// </summary>
        private bool HandleReadParamResponse(AdvanceFunctionResponseMessage response)
        {
            var readParameterResponse = response as ReadParameterResponseMessage;
            if (readParameterResponse != null
                && readParameterResponse.ErrorInfo != null
                && readParameterResponse.ErrorInfo.Error == DataAccessError.CommunicationError)
            {
                HasCommunicationError = true;
            }
            else
            {
                HasCommunicationError = false;
            }
            return readParameterResponse != null && readParameterResponse.IsSucceed;
        }
        /// <summary>
        /// Copies each returned value into the dictionary. The first null value makes it return
        /// false. A response with no Responses list, or of another type, returns true and stores
        /// nothing.
        /// </summary>
        private bool HandleGetParamValueResponse(AdvanceFunctionResponseMessage response)
        {
            var readParameterResponse = response as ReadParameterResponseMessage;
            if (readParameterResponse != null && readParameterResponse.Responses != null)
            {
                foreach (var tmp in readParameterResponse.Responses)
                {
                    if (tmp.Value != null)
                    {
                        Console.WriteLine(tmp.Id + "-----------------------------------------" + tmp.Value?.ToString());
                        this.parameters.Add(tmp.Id, tmp.Value);
                    }
                    else
                    {
                        return false;
                    }
                }
            }
            return true;
        }
        /// <summary>
        /// Builds one request per parameter name, not a single batch. Subclasses can override it to
        /// change what is read. Its count sets the progress bar maximum.
        /// </summary>
        protected virtual List<AdvanceFunctionRequestMessage> CreateReadParamRequests()
        {
            var requests = new List<AdvanceFunctionRequestMessage>();
            foreach (var tmp in Variables.GetAllParameterNames())
            {
                requests.Add(new ReadParameterRequestMessage()
                {
                    Parameters = new List<string>()
                    {
                        tmp
                    }

                });
            }
            return requests;
        }
        private void UpdateServiceOutput()
        {
            // The output is cleared first, so a throw in Initialize leaves no output instead of
            // the old one.
            FunctionContext.ServiceOutput = null;
            ServiceOutput report = new ServiceOutput();
            report.ParameterReadedTime = DateTime.Now;
            report.Initialize(this.Variables, this.parameters);

            FunctionContext.ServiceOutput = report;
        }
        private RelayCommand refreshCommand;
        public ICommand RefreshCommand
        {
            get
            {
                if (refreshCommand == null)
                {
                    // Refresh runs the whole upload again. CanExecute follows IsBusy, so it is
                    // requeried whenever IsBusy changes.
                    refreshCommand = new RelayCommand(p => this.OnRefresh(), p => this.OnCanRefresh());
                }
                return refreshCommand;
            }
        }
        /// <summary>
        /// Refresh is blocked while a read runs, including its retries after a communication error.
        /// </summary>
        private bool OnCanRefresh()
        {
            return !this.IsBusy;
        }
        private void OnRefresh()
        {
            this.StartUpload();
        }
    }
}
