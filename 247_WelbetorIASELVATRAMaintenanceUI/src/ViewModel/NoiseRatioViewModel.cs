/*
 * Manages the noise ratio and the noise balance mode (manual or auto) of the device. Text typed by
 * the user goes through NoiseRatioDisplay, which passes it to InputExtension.ParseInput with
 * format F2 and the range -2 to 2, and stores the result in noiseRatio when parsing succeeds.
 * SetNoiseRatioCommand runs an ActionSequence made of the context's pre-write steps, a write of
 * mode and ratio, and, in auto mode, a read of the device's auto ratio. After a successful auto
 * write, a BackgroundWorker calls RefreshNoiseRatio about every five seconds until it is cancelled
 * or the function closes. Device updates reach the display through DataSource's DataUpdatedEvent,
 * and successful writes are copied into Context.Parameters and saved to the rollback file.
 */
using System;
using System.ComponentModel;
using System.Linq;
using System.Windows.Input;
using Welbetor.IA.WPF.Toolkit.MVVM;
using Welbetor.IA.WPF.Toolkit.MVVM.Commands;
using Welbetor.IA.SELVATRA.Maintenance.UI.Model;
using Welbetor.IA.SELVATRA.Maintenance.Datatypes;
using System.Windows.Controls;
using System.Windows.Threading;
using System.Threading;
using Welbetor.IA.SELVATRA.Maintenance.Resources;
using System.Windows.Controls.DataVisualization.Charting;
using Welbetor.IA.Device.AdvFunc.UI.Model;
using Welbetor.IA.Device.AdvFunc.UI.Extensions;

namespace Welbetor.IA.SELVATRA.Maintenance.UI.ViewModel
{
    /// <summary>
    /// View model of the noise ratio setting.
    /// </summary>
    public class NoiseRatioViewModel : ComponentViewModelBase
    {
        #region Field

        /// <summary>
        /// Cache current noise ratio display text.
        /// </summary>
        private string noiseRatioDisplay = string.Empty;
        /// <summary>
        /// Cache current operation noise balance mode.
        /// </summary>
        private NoiseBalanceModes currentSetNoiseBalanceMode = NoiseBalanceModes.Manual;

        #endregion

        #region Sample DataSource.

        /// <summary>
        /// Backing field of DataSource; the setter keeps the event subscription in step with it.
        /// </summary>
        private AutoManulNoiseRatioData dataSource;
        /// <summary>
        /// Setting a new source moves the DataUpdatedEvent subscription from the old one, so only
        /// the current source drives the display; setting null just unsubscribes.
        /// </summary>
        public AutoManulNoiseRatioData DataSource
        {
            get { return this.dataSource; }
            set
            {
                if (this.dataSource != null)
                {
                    this.dataSource.DataUpdatedEvent -= this.dataSource_DataUpdatedEvent;
                }
                this.dataSource = value;
                if (this.dataSource != null)
                {
                    this.dataSource.DataUpdatedEvent += this.dataSource_DataUpdatedEvent;
                }
            }
        }

        private void dataSource_DataUpdatedEvent(object sender, EventArgs e)
        {
            if (DataSource != null)
            {
                // The source's mode decides both the selected set type and which ratio is shown.
                // Because the text goes through the NoiseRatioDisplay setter, it is parsed again
                // and also updates noiseRatio.
                if (DataSource.NoiseBalanceMode == NoiseBalanceModes.Auto)
                {
                    this.NoiseRaitoSetType = NoiseBalanceModes.Auto;
                    this.NoiseRatioDisplay = DataSource.NoiseRatioAuto.ToString();
                }
                else
                {
                    this.NoiseRaitoSetType = NoiseBalanceModes.Manual;
                    this.NoiseRatioDisplay = DataSource.NoiseRaitoManual.ToString();
                }
            }
        }

        /// <summary>
        /// Exposes DataSource as the updater through which this component's data is refreshed.
        /// </summary>
        public override IDataUpdater DataUpdater
        {
            get { return DataSource; }
        }

        #endregion

        #region Noise Ratio

        private float noiseRatio;
        /// <summary>
        /// Gets/sets Noise Ratio
        /// </summary>
        public float NoiseRatio
        {
            get { return this.noiseRatio; }
            set
            {
                // Setting the number directly leaves the noiseRatioDisplay text unchanged,
                // although change notifications are raised for both properties.
                this.noiseRatio = value;
                this.RaisePropertyChanged("NoiseRatio");
                this.RaisePropertyChanged("NoiseRatioDisplay");
            }
        }

        /// <summary>
        /// NoiseRatioDisplay
        /// </summary>
        public string NoiseRatioDisplay
        {
            get
            {
                return noiseRatioDisplay;
            }
            set
            {
                noiseRatioDisplay = value;
                double outValue;
                // The text is passed by ref, so ParseInput can rewrite it. When parsing returns
                // false, noiseRatio keeps its previous value.
                if (InputExtension.ParseInput(this, "NoiseRatioDisplay", ref noiseRatioDisplay, "F2", out outValue, -2d, 2d,
                    (r, min_value, max_value) => { return r >= min_value && r <= max_value; }, true, true))
                {
                    this.noiseRatio = (float)outValue;
                }
                // The edit flag is recomputed after every text change, including text that fails
                // to parse.
                CheckNoiseRatioDisplayChangeStatus();
                // Asynchronous notifications are used because this setter is also reached from
                // device response callbacks.
                this.AsyncRaisePropertyChanged("NoiseRatio");
                this.AsyncRaisePropertyChanged("NoiseRatioDisplay");
            }
        }

        public void CheckNoiseRatioDisplayChangeStatus()
        {
            // The flag is true only when there is no validation error, the stored mode is Manual,
            // and noiseRatio differs from the stored ratio as judged by ValueIsEqual with 2.
            if (!HasError && Context.Parameters.NoiseBalanceMode.Value == NoiseBalanceModes.Manual)
            {
                if (ValueIsEqual(Context.Parameters.NoiseRatio.Value, this.noiseRatio, 2))
                {
                    this.IsNoiseRatioDisplayEdit = false;
                    return;
                }
                this.IsNoiseRatioDisplayEdit = true;
                return;
            }
            this.IsNoiseRatioDisplayEdit = false;
        }

        private bool isNoiseRatioDisplayEdit = false;

        public bool IsNoiseRatioDisplayEdit
        {
            get { return isNoiseRatioDisplayEdit; }
            set
            {
                isNoiseRatioDisplayEdit = value;
                AsyncRaisePropertyChanged("IsNoiseRatioDisplayEdit");
            }
        }

        private NoiseBalanceModes noiseRaitoSetType;


        /// <summary>
        /// Gets/sets Noise Raito Set Type
        /// </summary>
        public NoiseBalanceModes NoiseRaitoSetType
        {
            get { return this.noiseRaitoSetType; }
            set
            {
                noiseRaitoSetType = value;
                AsyncRaisePropertyChanged("NoiseRaitoSetType");
            }
        }

        /// <summary>
        /// SetNoiseRatioCommand
        /// </summary>
        private RelayCommand setNoiseRatioCommand;
        /// <summary>
        /// Gets If It Can Set Noise Ratio To Device Or Not
        /// </summary>
        public ICommand SetNoiseRatioCommand
        {
            get
            {
                if (setNoiseRatioCommand == null)
                {
                    setNoiseRatioCommand = new RelayCommand((para) => { OnSetNoiseRatio(para); }, (para) => OnCanSetNoiseRatio(para));
                }
                return setNoiseRatioCommand;
            }
        }

        /// <summary>
        /// OnCanSetNoiseRatio
        /// </summary>
        public bool OnCanSetNoiseRatio(object parameter)
        {
            // Setting is blocked while the input has errors or an operation is running.
            return !this.HasError && !IsBusy;
        }

        /// <summary>
        /// Process set noise ratio command.
        /// </summary>
        /// <param name="parameter"></param>
        public void OnSetNoiseRatio(object parameter)
        {
            // The parameter's text must name a NoiseBalanceModes member; any other text makes
            // Enum.Parse throw, and a null parameter throws on ToString.
            NoiseBalanceModes setMode = (NoiseBalanceModes)Enum.Parse(typeof(NoiseBalanceModes), parameter.ToString());
            // Stored so that WriteNoiseRaitoToDevice and the worker's completion handler use the
            // mode chosen by this command.
            currentSetNoiseBalanceMode = setMode;
            this.NoiseRaitoSetType = setMode;
            // Choosing manual stops the auto polling worker first; busy is cleared here and set
            // again just below.
            if (this.NoiseRaitoSetType == NoiseBalanceModes.Manual)
            {
                Context.IsBusy = false;
                CancelWorker();
            }
            ActionSequence operation = new ActionSequence();
            Context.IsBusy = true;
            // Step order is the context's pre-write operations, then the write, then the auto
            // read.
            operation.ActItems.AddRange(Context.WritePreOperations);
            operation.ActItems.Add(new ActionSequenceItem()
            {
                ExecuteAct = WriteNoiseRaitoToDevice,
                FailedAct = OnWriteNoiseRaitoToDeviceFailed
            });
            operation.ActItems.Add(new ActionSequenceItem()
            {
                ExecuteAct = ReadNoiseRaitoAutoFromDevice,
                FailedAct = OnReadNoiseRaitoAutoFromDeviceFailed
            });
            // This runs only when every step succeeds; failures go to each item's FailedAct.
            operation.OnSuccessCompleted = OnActionSequenceCompleted;
            operation.Execute();
        }

        /// <summary>
        /// Process msg to write noise raito.
        /// </summary>
        /// <param name="onWrote">Execution action when device responsed.</param>
        private void WriteNoiseRaitoToDevice(ExecuteActionCallback onWrote)
        {
            this.NoiseRaitoSetType = currentSetNoiseBalanceMode;
            // Mode and ratio are captured before the request, so the callback stores exactly the
            // values that were sent even if the fields change meanwhile.
            NoiseBalanceModes noiseBalanceModeToWrite = currentSetNoiseBalanceMode;
            float noiseRatioValueToWrite = this.NoiseRatio;
            Context.ProcessMessage<WriteNoiseRatioInfoRequestMessage, WriteNoiseRatioInfoResponseMessage>(new WriteNoiseRatioInfoRequestMessage()
            {
                NoiseRatio = noiseRatioValueToWrite,
                NoiseBalanceMode = noiseBalanceModeToWrite,
            }, (resp) =>
            {
                resp.ExecuteResponseCallBack((r, args) =>
                {
                    if (r)
                    {
                        // On success the mode is copied into the view, DataSource and Parameters.
                        // The ratio goes to the manual or auto slot by mode, and the rollback file
                        // is then rewritten.
                        this.NoiseRaitoSetType = noiseBalanceModeToWrite;
                        DataSource.NoiseBalanceMode = noiseBalanceModeToWrite;
                        Context.Parameters.NoiseBalanceMode.Value = noiseBalanceModeToWrite;
                        if (noiseBalanceModeToWrite == NoiseBalanceModes.Manual)
                        {
                            DataSource.NoiseRaitoManual = noiseRatioValueToWrite;
                            Context.Parameters.NoiseRatio.Value = noiseRatioValueToWrite;
                            CheckNoiseRatioDisplayChangeStatus();
                            Context.Parameters.WriteRollBackParameterToFile();
                        }
                        else
                        {
                            DataSource.NoiseRatioAuto = noiseRatioValueToWrite;
                            Context.Parameters.NoiseRatio.Value = noiseRatioValueToWrite;

                            CheckNoiseRatioDisplayChangeStatus();
                            Context.Parameters.WriteRollBackParameterToFile();
                        }
                    }
                    // The callback is also invoked on failure, so the sequence can call
                    // OnWriteNoiseRaitoToDeviceFailed.
                    onWrote(r, args);
                });
            }, 3);
        }

        /// <summary>
        /// Process write noise balance mode to device failed.
        /// </summary>
        /// <param name="args">Action sequence call back args.</param>
        private void OnWriteNoiseRaitoToDeviceFailed(ExecuteActionCallbackArgs args)
        {
            // Both branches end in the same communication error handling.
            if (args.HasCommunicatinError)
            {
                OnCommunicationHasError();
                return;
            }
            OnCommunicationHasError();
        }

        /// <summary>
        /// Process msg to read noise ratio auto value from device when noise balance mode to write is auto.
        /// </summary>
        /// <param name="onWrote">Execution action when device responsed.</param>
        private void ReadNoiseRatioInfoAutoFromDevice(ExecuteActionCallback onWrote)
        {
            // Used by the polling refresh. In auto mode it updates the whole DataSource and sets
            // both original and current parameter values, so the edit flag compares against fresh
            // device values. In manual mode it reports success with null args.
            if (this.NoiseRaitoSetType == NoiseBalanceModes.Auto)
            {
                DataSource.Update(Context, (r3, arg3) =>
                {
                    if (r3)
                    {
                        Context.Parameters.NoiseBalanceMode.OriginalValue = DataSource.NoiseBalanceMode;
                        Context.Parameters.NoiseRatio.OriginalValue = DataSource.NoiseRatio;
                        Context.Parameters.NoiseBalanceMode.Value = DataSource.NoiseBalanceMode;
                        Context.Parameters.NoiseRatio.Value = DataSource.NoiseRatio;
                        CheckNoiseRatioDisplayChangeStatus();
                    }
                    onWrote(r3, arg3);
                });
            }
            else
            {
                onWrote(true, null);
            }
        }

        /// <summary>
        /// Used by the set sequence and reads only the auto ratio. Assigning NoiseRatioDisplay
        /// parses the value again, which also updates noiseRatio.
        /// </summary>
        private void ReadNoiseRaitoAutoFromDevice(ExecuteActionCallback onWrote)
        {
            if (this.NoiseRaitoSetType == NoiseBalanceModes.Auto)
            {
                Context.ProcessMessage<ReadNoiseRatioAutoRequestMessage, ReadNoiseRatioAutoResponseMessage>(new ReadNoiseRatioAutoRequestMessage(), (resp) =>
                {
                    resp.ExecuteResponseCallBack((r, args) =>
                    {
                        if (r)
                        {
                            DataSource.NoiseRatioAuto = resp.NoiseRatioAuto;
                            Context.Parameters.NoiseRatio.Value = resp.NoiseRatioAuto;
                            this.NoiseRatioDisplay = resp.NoiseRatioAuto.ToString();
                        }
                        onWrote(r, args);
                    });
                }, 3);
            }
            else
            {
                onWrote(true, null);
            }
        }

        /// <summary>
        /// Process msg to read noise ratio fromm device failed.
        /// </summary>
        /// <param name="args">Action sequence call back args.</param>
        private void OnReadNoiseRaitoAutoFromDeviceFailed(ExecuteActionCallbackArgs args)
        {
            // Any failed read stops polling and clears busy before the error is handled.
            Context.IsBusy = false;
            CancelWorker();
            if (args.HasCommunicatinError)
            {
                OnCommunicationHasError();
                return;
            }
            OnCommunicationHasError();
        }

        private void OnActionSequenceCompleted()
        {
            // Polling starts only after an auto-mode set sequence has fully succeeded.
            if (NoiseRaitoSetType == NoiseBalanceModes.Auto)
            {
                StartRefreshNoiseRatioAuto();
            }
            Context.IsBusy = false;
        }

        #endregion

        #region Refresh Noise Ratio Auto Process Workder.

        /// <summary>
        /// A one-step sequence started from the worker thread about every five seconds; the loop
        /// does not wait for it to finish.
        /// </summary>
        public void RefreshNoiseRatio()
        {
            ActionSequence operation = new ActionSequence()
            {
                ActItems = { 
                    new ActionSequenceItem(){
                        ExecuteAct=ReadNoiseRatioInfoAutoFromDevice,
                        FailedAct=OnReadNoiseRaitoAutoFromDeviceFailed}
                },
                OnSuccessCompleted = OnActionRefreshNoiseRatioSequenceCompleted
            };
            operation.Execute();

        }
        private void OnActionRefreshNoiseRatioSequenceCompleted()
        {
            // If manual mode was chosen while a read was in flight, polling stops here.
            if (NoiseRaitoSetType == NoiseBalanceModes.Manual)
            {
                CancelWorker();
            }
        }

        private BackgroundWorker refreshNoiseRatioAutoWorker;

        /// <summary>
        /// Start refresh noise ratio when noise balance mode is auto.
        /// </summary>
        public void StartRefreshNoiseRatioAuto()
        {
            // Cancelling only requests a stop, so the old loop ends at its next check, within
            // about one 10 ms sleep.
            CancelWorker();
            refreshNoiseRatioAutoWorker = new BackgroundWorker();
            refreshNoiseRatioAutoWorker.WorkerReportsProgress = true;
            refreshNoiseRatioAutoWorker.WorkerSupportsCancellation = true;

            refreshNoiseRatioAutoWorker.DoWork += new DoWorkEventHandler(OnProgressWorkerDoWork);
            refreshNoiseRatioAutoWorker.RunWorkerCompleted += new RunWorkerCompletedEventHandler(OnProgressWorkerRunWorkerCompleted);

            refreshNoiseRatioAutoWorker.RunWorkerAsync();
        }

        /// <summary>
        /// Noise raito auto process DoWork
        /// </summary>
        private void OnProgressWorkerDoWork(object sender, DoWorkEventArgs e)
        {
            bool functionClose = false;
            EventHandler FunctionContextOnClosing = (object sc, EventArgs ec) =>
            {
                functionClose = true;
            };
            // This replaces the context's FunctionClosing handler with one that sets a local flag,
            // which ends the loop when the function closes.
            Context.FunctionClosing = FunctionContextOnClosing;

            DateTime endTimeLast = DateTime.Now;
            DateTime endTime = endTimeLast;
            // The loop checks for cancellation and closing every 10 ms and refreshes once more
            // than five seconds have passed. Starting at t=0, the first refresh comes at about
            // 5.01 s and later ones about five seconds apart.
            while (!e.Cancel && !functionClose)
            {
                if (((BackgroundWorker)sender).CancellationPending)
                {
                    // Setting e.Cancel marks the run as cancelled in RunWorkerCompleted.
                    e.Cancel = true;
                    return;
                }
                endTime = DateTime.Now;
                if (endTime - endTimeLast > new TimeSpan(0, 0, 0, 5))
                {
                    RefreshNoiseRatio();
                    endTimeLast = endTime;
                }
                Thread.Sleep(10);
            }
        }

        /// <summary>
        /// Noise raito auto process RunWorkerCompleted
        /// </summary>
        private void OnProgressWorkerRunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            // Busy is cleared when the worker ends, but only if the last mode chosen through the
            // command was Auto.
            if (currentSetNoiseBalanceMode == NoiseBalanceModes.Auto)
            {
                Context.IsBusy = false;
            }
        }

        /// <summary>
        /// Cancel work when window closed or set noise balance mode to manual.
        /// </summary>
        private void CancelWorker()
        {
            if (refreshNoiseRatioAutoWorker != null)
            {
                // CancelAsync is requested only while the worker runs; it sets
                // CancellationPending, which the loop polls.
                if (refreshNoiseRatioAutoWorker.IsBusy)
                {
                    refreshNoiseRatioAutoWorker.CancelAsync();
                }
            }
        }

        #endregion

        #region IDispose

        /// <summary>
        /// overrid dispose
        /// </summary>
        public override void Dispose()
        {
            // Detaches from the data source and requests a stop of polling, so neither keeps
            // updating this view model.
            if (dataSource != null)
            {
                dataSource.DataUpdatedEvent -= this.dataSource_DataUpdatedEvent;
            }
            CancelWorker();
        }

        #endregion
    }
}
