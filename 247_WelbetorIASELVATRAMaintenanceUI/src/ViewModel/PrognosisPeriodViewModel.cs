/*
 * Keeps an editable prognosis-period number in step with the device. Typed text and device
 * readings both flow through PrognosisPeriodValue, which parses the text into a ushort and flags
 * an unsaved edit against the stored parameter. The set command builds an ActionSequence of the
 * context's write pre-operations followed by the device write. A successful response updates the
 * cache, the stored parameter and the roll-back file. When the whole sequence succeeds,
 * PeriodSetEventHandler is raised and Context.IsBusy is cleared.
 */
using System;
using Welbetor.IA.Device.AdvFunc.UI.Model;
using Welbetor.IA.WPF.Toolkit.MVVM;
using Welbetor.IA.WPF.Toolkit.MVVM.Commands;
using Welbetor.IA.SELVATRA.Maintenance.Datatypes;
using Welbetor.IA.SELVATRA.Maintenance.Resources;
using Welbetor.IA.SELVATRA.Maintenance.UI.Model;
using Welbetor.IA.Device.AdvFunc.UI.Extensions;

namespace Welbetor.IA.SELVATRA.Maintenance.UI.ViewModel
{
    public class PrognosisPeriodViewModel : ComponentViewModelBase
    {

        private string prognosisPeriodValue = string.Empty;


        private PrognosisPeriodData dataSource;

        public PrognosisPeriodData DataSource
        {
            get { return this.dataSource; }
            // Moves the DataUpdatedEvent subscription from the old source to the new one;
            // assigning null just detaches.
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

        /// <summary>
        /// Device readings go through the text property, so they are parsed and edit-checked like
        /// user input.
        /// </summary>
        private void dataSource_DataUpdatedEvent(object sender, EventArgs e)
        {
            if (this.DataSource != null)
            {
                this.PrognosisPeriodValue = this.DataSource.PrognosisPeriodValue.ToString();
            }
        }

        /// <summary>
        /// The base class reads device data through this; it is the same object as DataSource.
        /// </summary>
        public override IDataUpdater DataUpdater
        {
            get
            {
                return this.DataSource;
            }
        }

        private ushort prognosisPeriod;
        /// <summary>
        /// Setting this directly bypasses ParseInput and the edit-flag check.
        /// </summary>
        public ushort PrognosisPeriod
        {
            get { return this.prognosisPeriod; }
            set
            {
                this.prognosisPeriod = value;
                this.RaisePropertyChanged("PrognosisPeriod");
                this.RaisePropertyChanged("PrognosisPeriodValue");
            }
        }

        /// <summary>
        /// The raw text is stored first. ParseInput receives the backing field by ref, so it can
        /// replace the stored text.
        /// </summary>
        public string PrognosisPeriodValue
        {
            get { return this.prognosisPeriodValue; }
            set
            {
                this.prognosisPeriodValue = value;
                double prognosisLevelValue;
                // Unlike the alarm-time input, two positional limits, 1 and 65535, follow the out
                // argument. 65535 is also the largest value the ushort cast below can hold.
                if (this.ParseInput("PrognosisPeriodValue", ref this.prognosisPeriodValue, "F0",out prognosisLevelValue,1, 65535))
                {
                    // Assigned only when parsing succeeds; otherwise the previous period stays.
                    this.prognosisPeriod = (ushort)prognosisLevelValue;
                }
                this.CheckPrognosisPeriodValueChangeStatus();
                this.AsyncRaisePropertyChanged("PrognosisPeriod");
                this.AsyncRaisePropertyChanged("PrognosisPeriodValue");
            }
        }

        /// <summary>
        /// Any error clears the flag. Without an error, a difference above 0.1 from
        /// Context.Parameters.PrognosisPeriod marks an edit; for example, stored 60 against entered
        /// 61 gives true.
        /// </summary>
        public void CheckPrognosisPeriodValueChangeStatus()
        {
            if (this.HasError == false)
            {
                if (Math.Abs((this.Context.Parameters.PrognosisPeriod.Value - this.prognosisPeriod)) > 0.1)
                {
                    this.IsPrognosisPeriodValueEdit = true;
                }
                else
                {
                    this.IsPrognosisPeriodValueEdit = false;
                }
            }
            else
            {
                this.IsPrognosisPeriodValueEdit = false;
            }
        }


        private bool isPrognosisPeriodValueEdit;

        public bool IsPrognosisPeriodValueEdit
        {
            get { return this.isPrognosisPeriodValueEdit; }
            set
            {
                this.isPrognosisPeriodValueEdit = value;
                this.AsyncRaisePropertyChanged("IsPrognosisPeriodValueEdit");
            }
        }


        /// <summary>
        /// Command
        /// </summary>
        private RelayCommand setPrognosisPeriodCommand;

        public System.Windows.Input.ICommand SetPrognosisPeriodCommand
        {
            get
            {
                if (this.setPrognosisPeriodCommand == null)
                {
                    this.setPrognosisPeriodCommand = new RelayCommand((o) => this.OnSetPrognosisPeriod(o),
                        (o) => this.OnCanSetPrognosisPeriod(o));
                }
                return this.setPrognosisPeriodCommand;
            }
        }

        /// <summary>
        /// The write is disabled while the input has an error or the view model is busy.
        /// </summary>
        public bool OnCanSetPrognosisPeriod(object parameter)
        {
            return !this.HasError && !IsBusy;
        }

        /// <summary>
        /// A public delegate field rather than an event. It is invoked after the whole write
        /// sequence succeeds.
        /// </summary>
        public EventHandler PeriodSetEventHandler;

        /// <summary>
        /// The context is marked busy first. The pre-operations are queued ahead of the device
        /// write so they execute first.
        /// </summary>
        public void OnSetPrognosisPeriod(object parameter)
        {
            this.Context.IsBusy = true;
            var actionSequence = new ActionSequence();
            actionSequence.ActItems.AddRange(this.Context.WritePreOperations);
            actionSequence.ActItems.Add(new ActionSequenceItem()
            {
                ExecuteAct = WritePrognosisPeriodToDevice,
                FailedAct = this.OnWritePrognosisPeriodToDeviceFailed,
            });
            actionSequence.OnSuccessCompleted = this.OnActionSequenceCompleted;
            actionSequence.Execute();
        }

        private void WritePrognosisPeriodToDevice(ExecuteActionCallback onWrote)
        {
            this.Context.ProcessMessage<WritePrognosisPeriodRequestMessage, WritePrognosisPeriodResponseMessage>(
                new WritePrognosisPeriodRequestMessage() { PrognosisPeriodValue = this.PrognosisPeriod },
                (resp) =>
                {
                    resp.ExecuteResponseCallBack((r, args) =>
                    {
                        // The parameter is updated before the edit check, so the flag clears after
                        // acceptance; then the roll-back file is written.
                        if (r)
                        {
                            DataSource.PrognosisPeriodValue = this.PrognosisPeriod;
                            this.Context.Parameters.PrognosisPeriod.Value = this.PrognosisPeriod;
                            CheckPrognosisPeriodValueChangeStatus();
                            this.Context.Parameters.WriteRollBackParameterToFile();
                        }
                        // Always called, so the sequence either continues or reaches its failure
                        // handler.
                        onWrote(r, args);
                    });
                });
        }

        /// <summary>
        /// Registered as the FailedAct of the write item; it reports through
        /// OnCommunicationHasError.
        /// </summary>
        private void OnWritePrognosisPeriodToDeviceFailed(ExecuteActionCallbackArgs args)
        {
            if (args.HasCommunicatinError)
            {
                this.OnCommunicationHasError();
            }
            else
                OnCommunicationHasError();
        }

        /// <summary>
        /// Listeners are notified before busy is cleared, so they run while the context still
        /// reports busy.
        /// </summary>
        private void OnActionSequenceCompleted()
        {
            this.RaisePeriodSetEventHandler();
            this.Context.IsBusy = false;
        }

        /// <summary>
        /// Detaches from the current source so it no longer holds a reference to this view model.
        /// </summary>
        public override void Dispose()
        {
            if (this.dataSource != null)
            {
                this.dataSource.DataUpdatedEvent -= this.dataSource_DataUpdatedEvent;
            }
        }

        /// <summary>
        /// Invokes the delegate only when something is assigned, passing this view model as sender.
        /// </summary>
        private void RaisePeriodSetEventHandler()
        {
            if (this.PeriodSetEventHandler!=null)
            {
                this.PeriodSetEventHandler(this,new EventArgs());
            }
        }
    }
}
