/*
 * Keeps an editable alarm-time number in step with the device. Typed text and device readings both
 * go through PrognosisAlarmTimeValue. That property parses the text into a ushort and flags an
 * unsaved edit when the number differs from the stored parameter. The set command builds an
 * ActionSequence: the context's write pre-operations run first, then the device write. A
 * successful response updates the data source cache, the stored parameter and the roll-back file.
 * When the whole sequence succeeds, AlarmTimeSetEventHandler is raised. Dispose detaches from the
 * data source event.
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
    public class PrognosisAlarmTimeViewModel : ComponentViewModelBase
    {

        private string prognosisAlarmTimeValue = string.Empty;


        private PrognosisAlarmTimeData dataSource;

        public PrognosisAlarmTimeData DataSource
        {
            get { return this.dataSource; }
            // Moves the DataUpdatedEvent subscription from the old source to the new one, so only
            // the current source drives this view model; assigning null just detaches.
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
        /// Routes the device value through the text property, so a device reading is parsed and
        /// edit-checked exactly like user input.
        /// </summary>
        private void dataSource_DataUpdatedEvent(object sender, EventArgs e)
        {
            if (this.DataSource != null)
            {
                this.PrognosisAlarmTimeValue = this.DataSource.PrognosisAlarmTimeValue.ToString();
            }
        }

        /// <summary>
        /// A public delegate field rather than an event. It is invoked only after every item of the
        /// write sequence has succeeded.
        /// </summary>
        public EventHandler AlarmTimeSetEventHandler;

        private void RaiseAlarmTimeSetEvent()
        {
            if (AlarmTimeSetEventHandler != null)
            {
                this.AlarmTimeSetEventHandler(this, new EventArgs());
            }
        }

        /// <summary>
        /// The base class reads device data through this. It returns the same object as DataSource,
        /// or null when none is set.
        /// </summary>
        public override IDataUpdater DataUpdater
        {
            get
            {
                return this.DataSource;
            }
        }

        private ushort prognosisAlarmTime;
        /// <summary>
        /// Setting this directly bypasses ParseInput and the edit-flag check.
        /// </summary>
        public ushort PrognosisAlarmTime
        {
            get { return this.prognosisAlarmTime; }
            set
            {
                this.prognosisAlarmTime = value;
                this.RaisePropertyChanged("PrognosisAlarmTime");
                this.RaisePropertyChanged("PrognosisAlarmTimeValue");
            }
        }

        /// <summary>
        /// The raw text is stored first. ParseInput receives the backing field by ref, so it can
        /// replace the stored text.
        /// </summary>
        public string PrognosisAlarmTimeValue
        {
            get { return this.prognosisAlarmTimeValue; }
            set
            {
                this.prognosisAlarmTimeValue = value;
                double prognosisLevelValue;
                // The number is updated only when parsing succeeds, with format F0 and a maximum
                // of 65535. Otherwise the previous number stays; for example, typing 70000 leaves
                // prognosisAlarmTime unchanged.
                if (this.ParseInput("PrognosisAlarmTimeValue", ref this.prognosisAlarmTimeValue, "F0", out prognosisLevelValue, valid_max_value: 65535))
                {
                    this.prognosisAlarmTime = (ushort)prognosisLevelValue;
                }
                this.CheckPrognosisAlarmTimeValueChangeStatus();
                this.AsyncRaisePropertyChanged("PrognosisAlarmTime");
                this.AsyncRaisePropertyChanged("PrognosisAlarmTimeValue");
            }
        }

        /// <summary>
        /// Raises the edit flag only when there is no error and the number differs from
        /// Context.Parameters.PrognosisAlarmTime by more than 0.1. For whole numbers that means any
        /// difference: stored 30 against entered 31 gives true, and 30 against 30 gives false. Any
        /// error clears the flag.
        /// </summary>
        public void CheckPrognosisAlarmTimeValueChangeStatus()
        {
            if (this.HasError == false)
            {
                if (Math.Abs((this.Context.Parameters.PrognosisAlarmTime.Value - this.prognosisAlarmTime)) > 0.1)
                {
                    this.IsPrognosisAlarmTimeValueEdit = true;
                }
                else
                {
                    this.IsPrognosisAlarmTimeValueEdit = false;
                }
            }
            else
            {
                this.IsPrognosisAlarmTimeValueEdit = false;
            }
        }


        private bool isPrognosisAlarmTimeValueEdit;

        public bool IsPrognosisAlarmTimeValueEdit
        {
            get { return this.isPrognosisAlarmTimeValueEdit; }
            set
            {
                this.isPrognosisAlarmTimeValueEdit = value;
                this.AsyncRaisePropertyChanged("IsPrognosisAlarmTimeValueEdit");
            }
        }


        private RelayCommand setPrognosisAlarmTimeCommand;

        public System.Windows.Input.ICommand SetPrognosisAlarmTimeCommand
        {
            get
            {
                if (this.setPrognosisAlarmTimeCommand == null)
                {
                    this.setPrognosisAlarmTimeCommand = new RelayCommand((o) => this.OnSetPrognosisAlarmTime(o),
                        (o) => this.OnCanSetPrognosisAlarmTime(o));
                }
                return this.setPrognosisAlarmTimeCommand;
            }
        }

        /// <summary>
        /// The write is disabled while the input has an error or the view model is busy.
        /// </summary>
        public bool OnCanSetPrognosisAlarmTime(object parameter)
        {
            return !this.HasError && !IsBusy;
        }
        /// <summary>
        /// The context is marked busy before the sequence starts. The pre-operations are added
        /// ahead of the device write so they execute first.
        /// </summary>
        public void OnSetPrognosisAlarmTime(object parameter)
        {
            this.Context.IsBusy = true;
            var actionSequence = new ActionSequence();
            actionSequence.ActItems.AddRange(this.Context.WritePreOperations);
            actionSequence.ActItems.Add(new ActionSequenceItem()
            {
                ExecuteAct = WritePrognosisAlarmTimeToDevice,
                FailedAct = this.OnWritePrognosisAlarmTimeToDeviceFailed,
            });
            actionSequence.OnSuccessCompleted = this.OnActionSequenceCompleted;
            actionSequence.Execute();
        }
        private void WritePrognosisAlarmTimeToDevice(ExecuteActionCallback onWrote)
        {
            // Captures the value at send time. The cache and parameter then receive the value that
            // was sent, even if the field changes before the response arrives.
            var prognosisAlarmTimeToSet=this.PrognosisAlarmTime;
            this.Context.ProcessMessage<WritePrognosisAlarmTimeRequestMessage, WritePrognosisAlarmTimeResponseMessage>(
                new WritePrognosisAlarmTimeRequestMessage() { PrognosisAlarmTimeValue = PrognosisAlarmTime },
                (resp) =>
                {
                    resp.ExecuteResponseCallBack((r, args) =>
                    {
                        // The parameter is updated before the edit check, so the flag drops to
                        // false once the device has accepted the value. After that the roll-back
                        // file is written.
                        if (r)
                        {
                            this.DataSource.PrognosisAlarmTimeValue = prognosisAlarmTimeToSet;
                            this.Context.Parameters.PrognosisAlarmTime.Value = prognosisAlarmTimeToSet;
                            CheckPrognosisAlarmTimeValueChangeStatus();
                            this.Context.Parameters.WriteRollBackParameterToFile();
                        }
                        // onWrote is called on success and on failure, so the sequence either
                        // continues or reaches its failure handler.
                        onWrote(r, args);
                    });
                });
        }

        /// <summary>
        /// Registered as the FailedAct of the write item; it reports through
        /// OnCommunicationHasError.
        /// </summary>
        private void OnWritePrognosisAlarmTimeToDeviceFailed(ExecuteActionCallbackArgs args)
        {
            if (args.HasCommunicatinError)
            {
                this.OnCommunicationHasError();
            }
            else
                OnCommunicationHasError();
        }

        private void OnActionSequenceCompleted()
        {
            this.RaiseAlarmTimeSetEvent();
        }

        /// <summary>
        /// Detaches from the current source so the data source no longer holds a reference to this
        /// view model.
        /// </summary>
        public override void Dispose()
        {
            if (this.dataSource != null)
            {
                this.dataSource.DataUpdatedEvent -= this.dataSource_DataUpdatedEvent;
            }
        }
    }
}
