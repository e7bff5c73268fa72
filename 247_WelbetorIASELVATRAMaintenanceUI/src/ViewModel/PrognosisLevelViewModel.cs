/*
 * Keeps an editable prognosis-level number in step with the device. It works like the alarm-time
 * view model, but with a float value, two decimals and a maximum of 99999.9. Typed text and device
 * readings both pass through PrognosisLevelValue, which parses the text and compares the result
 * with the stored parameter to flag an unsaved edit. The set command runs the context's write
 * pre-operations, then the device write. A successful response updates the cache, the stored
 * parameter and the roll-back file, and full sequence success raises LevelSetEventHandler.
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
    public class PrognosisLevelViewModel : ComponentViewModelBase
    {
        private string prognosisLevelValue = string.Empty;


        private PrognosisLevelData dataSource;

        public PrognosisLevelData DataSource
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
        /// Device readings take the same parse-and-check path as user input, because they go
        /// through the text property.
        /// </summary>
        private void dataSource_DataUpdatedEvent(object sender, EventArgs e)
        {
            if (this.DataSource != null)
            {
                this.PrognosisLevelValue = this.DataSource.PrognosisLevelValue.ToString();
            }
        }

        /// <summary>
        /// Unlike the alarm-time and period view models, this is a real event. It is raised only
        /// after the whole write sequence succeeds.
        /// </summary>
        public event EventHandler LevelSetEventHandler;

        private void RaiseLevelSetEvent()
        {
            if (LevelSetEventHandler != null)
            {
                this.LevelSetEventHandler(this, new EventArgs());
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

        private float prognosisLevel;
        /// <summary>
        /// Setting this directly bypasses ParseInput and the edit-flag check.
        /// </summary>
        public float PrognosisLevel
        {
            get { return this.prognosisLevel; }
            set
            {
                this.prognosisLevel = value;
                this.RaisePropertyChanged("PrognosisLevel");
                this.RaisePropertyChanged("PrognosisLevelValue");
            }
        }

        /// <summary>
        /// The raw text is stored first. ParseInput receives the backing field by ref, so it can
        /// replace the stored text.
        /// </summary>
        public string PrognosisLevelValue
        {
            get { return this.prognosisLevelValue; }
            set
            {
                this.prognosisLevelValue = value;
                double prognosisLevelValue;
                // Format F2, with a maximum of 99999.9. The float is updated only when parsing
                // succeeds; otherwise the previous number stays.
                if (this.ParseInput("PrognosisLevelValue", ref this.prognosisLevelValue, "F2", out prognosisLevelValue, valid_max_value: 99999.9))
                {
                    this.prognosisLevel = (float)prognosisLevelValue;
                }
                this.CheckPrognosisLevelValueChangeStatus();      
                this.AsyncRaisePropertyChanged("PrognosisLevel");
                this.AsyncRaisePropertyChanged("PrognosisLevelValue");
            }
        }

        /// <summary>
        /// Any error clears the flag. Without an error, the flag is true only when the level and
        /// Context.Parameters.PrognosisLevel are not equal according to ValueIsEqual.
        /// </summary>
        public void CheckPrognosisLevelValueChangeStatus()
        {
            if (this.HasError == false)
            {
                // ValueIsEqual is passed 2, in line with the two decimals of the F2 format.
                if (!this.ValueIsEqual(this.Context.Parameters.PrognosisLevel.Value, this.prognosisLevel, 2))
                {
                    this.IsPrognosisLevelValueEdit = true;
                }
                else
                {
                    this.IsPrognosisLevelValueEdit = false;
                }
            }
            else
            {
                this.IsPrognosisLevelValueEdit = false;
            }
        }


        private bool isPrognosisLevelValueEdit;

        public bool IsPrognosisLevelValueEdit
        {
            get { return this.isPrognosisLevelValueEdit; }
            set
            {
                this.isPrognosisLevelValueEdit = value;
                this.AsyncRaisePropertyChanged("IsPrognosisLevelValueEdit");
            }
        }

        private RelayCommand setPrognosisLevelCommand;

        public System.Windows.Input.ICommand SetPrognosisLevelCommand
        {
            get
            {
                if (this.setPrognosisLevelCommand == null)
                {
                    this.setPrognosisLevelCommand = new RelayCommand((o) => this.OnSetPrognosisLevel(o),
                        (o) => this.OnCanSetPrognosisLevel(o));
                }
                return this.setPrognosisLevelCommand;
            }
        }

        /// <summary>
        /// The write is disabled while the input has an error or the view model is busy.
        /// </summary>
        public bool OnCanSetPrognosisLevel(object parameter)
        {
            return !this.HasError && !IsBusy;
        }

        /// <summary>
        /// The context is marked busy first. The pre-operations are queued ahead of the device
        /// write so they execute first.
        /// </summary>
        public void OnSetPrognosisLevel(object parameter)
        {
            this.Context.IsBusy = true;
            var actionSequence = new ActionSequence();
            actionSequence.ActItems.AddRange(this.Context.WritePreOperations);
            actionSequence.ActItems.Add(new ActionSequenceItem()
            {
                ExecuteAct = WritePrognosisLevelToDevice,
                FailedAct = this.OnWritePrognosisLevelToDeviceFailed,
            });
            actionSequence.OnSuccessCompleted = this.OnActionSequenceCompleted;
            actionSequence.Execute(); 
        }

        /// <summary>
        /// Sends the current PrognosisLevel. The success callback stores PrognosisLevel as it is
        /// when the response arrives.
        /// </summary>
        private void WritePrognosisLevelToDevice(ExecuteActionCallback onWrote)
        {
            this.Context.ProcessMessage<WritePrognosisLevelRequestMessage, WritePrognosisLevelResponseMessage>(
                new WritePrognosisLevelRequestMessage() { PrognosisLevelValue = this.PrognosisLevel },
                (resp) =>
                {
                    resp.ExecuteResponseCallBack((r, args) =>
                    {
                        // The parameter is updated before the edit check, so the flag clears after
                        // acceptance; then the roll-back file is written.
                        if (r)
                        {
                            this.DataSource.PrognosisLevelValue = this.PrognosisLevel;
                            this.Context.Parameters.PrognosisLevel.Value = this.PrognosisLevel;
                            CheckPrognosisLevelValueChangeStatus();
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
        private void OnWritePrognosisLevelToDeviceFailed(ExecuteActionCallbackArgs args)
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
            this.RaiseLevelSetEvent();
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
    }
}
