/*
 * Starts a tune-at-zero run on the device and then polls its status until the run ends. The
 * command sends the context's write pre-operations and an empty tune request. Success of that
 * sequence starts a BackgroundWorker loop that triggers a one-item status-read sequence about
 * every five seconds. Each read stores the device status in TuningAtZeroStatus. A Successed or
 * Falied status, a read failure, FunctionClosing or Dispose cancels the worker. When the loop
 * ends, ReReadInitInfomationEventHandler is raised, and each successful read sequence sets
 * Context.IsBusy to false.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Threading;
using Welbetor.IA.Device.AdvFunc.UI.Model;
using Welbetor.IA.WPF.Toolkit.MVVM.Commands;
using Welbetor.IA.SELVATRA.Maintenance.Datatypes;
using Welbetor.IA.SELVATRA.Maintenance.UI.Model;
using Welbetor.IA.Device.AdvFunc.UI.Extensions;

namespace Welbetor.IA.SELVATRA.Maintenance.UI.ViewModel
{
    public class TuneatZeroViewModel : ComponentViewModelBase
    {
        /// <summary>
        /// This is a public delegate field rather than an event; the null check lets it run with no
        /// subscriber.
        /// </summary>
        public EventHandler ReReadInitInfomationEventHandler;

        private void RaiseReReadInitInformationEvent()
        {
            if (this.ReReadInitInfomationEventHandler != null)
            {
                this.ReReadInitInfomationEventHandler(this, new EventArgs());
            }
        }

        #region Properties
        private TuningAtZeroStatusType tuningAtZeroStatus;
        /// <summary>
        /// Holds the last status read from the device and notifies the view on each assignment.
        /// </summary>
        public TuningAtZeroStatusType TuningAtZeroStatus
        {
            get
            {
                return this.tuningAtZeroStatus;
            }
            set
            {
                this.tuningAtZeroStatus = value;
                this.RaisePropertyChanged("TuningAtZeroStatus");
            }
        }
        #endregion

        #region Commands
        private RelayCommand executeTuneAtZeroCommand;
        public System.Windows.Input.ICommand ExecuteTuneAtZeroCommand
        {
            get
            {
                if (executeTuneAtZeroCommand == null)
                {
                    // Built once, on first access; execution is blocked while there is an error or
                    // the view is busy.
                    executeTuneAtZeroCommand = new RelayCommand(OnExecuteTuneAtZero, OnCanExecuteTuneAtZeroCommand);
                }
                return executeTuneAtZeroCommand;
            }
        }

        public bool OnCanExecuteTuneAtZeroCommand(object parameter)
        {
            return (!HasError) && (!IsBusy);
        }

        public void OnExecuteTuneAtZero(object parameter)
        {
            // A run is not started again while the status is Executing.
            if (this.TuningAtZeroStatus != TuningAtZeroStatusType.Executing)
            {
                // Pre-operations run first; polling only begins from OnActionSequenceCompleted,
                // that is, after the tune request succeeded.
                var actionSequence = new ActionSequence();
                actionSequence.ActItems.AddRange(this.Context.WritePreOperations);
                actionSequence.ActItems.Add(new ActionSequenceItem()
                {
                    ExecuteAct = ExecuteTuneatZero,
                    FailedAct = OnExecuteTuneatZeroFailed,
                });
                actionSequence.OnSuccessCompleted = OnActionSequenceCompleted;
                actionSequence.Execute();
            }
        }

        private void ExecuteTuneatZero(ExecuteActionCallback onWrote)
        {
            var item = new WriteTuneatZeroRequestMessage()
            {
            };
            this.Context.ProcessMessage<WriteTuneatZeroRequestMessage, WriteTuneatZeroResponseMessage>(item,
            (resp) =>
            {
                // The request carries no fields, and onWrote is handed straight on, so the
                // device's answer alone decides the sequence's outcome.
                resp.ExecuteResponseCallBack(onWrote);
            }, 3);
        }

        private void OnExecuteTuneatZeroFailed(ExecuteActionCallbackArgs args)
        {
            // Both kinds of failure are reported the same way.
            if (args.HasCommunicatinError)
            {
                this.OnCommunicationHasError();
            }
            else
            {
                this.OnCommunicationHasError();
            }
        }

        private void OnActionSequenceCompleted()
        {
            this.StartReadTuningAtZeroStatus();
        }

        private void OnActionReadSequenceCompleted()
        {
            this.Context.IsBusy = false;

        }

        public override IDataUpdater DataUpdater
        {
            get { return null; }
        }

        /// <summary>
        /// This is called from the worker thread inside OnProgressWorkerDoWork. Each call builds
        /// and runs a fresh single-read sequence.
        /// </summary>
        public void OnExecuteRefreshTuneAtZeroStatus()
        {
            new ActionSequence()
            {
                ActItems = 
                {
                    new ActionSequenceItem()
                    {
                        ExecuteAct = ReadTuningAtZeroStatusFromDevice,
                        FailedAct = OnReadTuningAtZeroStatusFromDeviceFailed,
                    },
                },

                OnSuccessCompleted = OnActionReadSequenceCompleted,
            }.Execute();
        }

        private void ReadTuningAtZeroStatusFromDevice(ExecuteActionCallback onWrote)
        {
            var item = new ReadTuningAtZeroStatusRequestMessage()
            {
            };
            this.Context.ProcessMessage<ReadTuningAtZeroStatusRequestMessage, ReadTuningAtZeroStatusResponseMessage>(item,
               (resp) =>
               {
                   resp.ExecuteResponseCallBack((r, args) =>
                   {
                       if (r)
                       {
                           // The status is stored before testing, so the view shows the final
                           // result even though polling stops here.
                           this.TuningAtZeroStatus = resp.TuningAtZeroStatus;
                           // Successed and Falied end the run, so polling stops on either.
                           if ((this.TuningAtZeroStatus == TuningAtZeroStatusType.Successed) ||
                               (this.TuningAtZeroStatus == TuningAtZeroStatusType.Falied))
                           {
                               CancelWorker();
                           }
                       }
                       // onWrote is called whether or not the read succeeded.
                       onWrote(r, args);
                   });
               }, 3);
        }

        private void OnReadTuningAtZeroStatusFromDeviceFailed(ExecuteActionCallbackArgs args)
        {
            // A failed read stops polling before the error is reported.
            CancelWorker();
            if (args.HasCommunicatinError)
            {
                this.OnCommunicationHasError();
            }
            else
            {
                this.OnCommunicationHasError();
            }
        }

        private void StartReadTuningAtZeroStatus()
        {
            // Any earlier worker is cancelled first, so the field refers to one polling loop. The
            // worker passes itself as the argument, so DoWork can still see its own cancellation
            // after CancelWorker clears the field.
            this.CancelWorker();
            this.readTuningAtZeroStatusWorker = new BackgroundWorker() { WorkerReportsProgress = true, WorkerSupportsCancellation = true };
            readTuningAtZeroStatusWorker.DoWork += OnProgressWorkerDoWork;
            readTuningAtZeroStatusWorker.RunWorkerCompleted += OnProgressWorkerRunWorkerCompleted;
            readTuningAtZeroStatusWorker.RunWorkerAsync(readTuningAtZeroStatusWorker);
        }

        private void OnProgressWorkerDoWork(object sender, DoWorkEventArgs e)
        {
            bool functionClose = false;
            // A handler is added on each run. FunctionClosing sets the local flag that ends the
            // loop.
            this.Context.FunctionClosing += (object sc, EventArgs ec) =>
            {
                functionClose = true;
                this.CancelWorker();
            };
            DateTime now = DateTime.Now;
            DateTime interval = now;
            // The loop wakes every 10 ms and refreshes once more than 5 s have passed since the
            // last refresh. Starting at t=0, reads fall near 5.01 s, 10.02 s and so on; none
            // happens immediately.
            while (!e.Cancel && !functionClose)
            {
                if ((e.Argument == null) || (e.Argument as BackgroundWorker).CancellationPending)
                {
                    // Setting e.Cancel marks the run as cancelled; RunWorkerCompleted still fires.
                    e.Cancel = true;
                    break;
                }
                now = DateTime.Now;
                if ((now - interval) > new TimeSpan(0, 0, 0, 5))
                {
                    this.OnExecuteRefreshTuneAtZeroStatus();
                    interval = now;
                }
                Thread.Sleep(10);
            }
        }

        private void OnProgressWorkerRunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            // This runs however the loop ended: a final status, a failure, closing or Dispose.
            RaiseReReadInitInformationEvent();
        }

        BackgroundWorker readTuningAtZeroStatusWorker;

        private void CancelWorker()
        {
            if (readTuningAtZeroStatusWorker != null)
            {
                // CancelAsync only requests a stop; the loop notices within about 10 ms. Clearing
                // the field makes later calls a no-op for that worker.
                readTuningAtZeroStatusWorker.CancelAsync();
                readTuningAtZeroStatusWorker = null;
            }
        }
        #endregion

        public override void Dispose()
        {
            // Dispose stops any polling loop.
            this.CancelWorker();
        }
    }
}
