/*
 * Lets the user edit one signal-level value and write it to the device. Text typed into
 * SignalLevelValue, or pushed in by the data source's update event, is parsed into the float
 * SignalLevel. That float is compared with the value held in Context.Parameters to decide whether
 * an unsent edit exists. SetSignalLevelCommand runs the context's write pre-operations and then a
 * write request. On a positive response the data source, the stored parameter and the roll-back
 * file take the sent value.
 */
using System;
using System.Collections.Generic;
using Welbetor.IA.WPF.Toolkit.MVVM.Commands;
using Welbetor.IA.SELVATRA.Maintenance.UI.Model;
using System.Windows.Input;
using Welbetor.IA.WPF.Toolkit.MVVM;
using Welbetor.IA.Device.AdvFunc.UI.Model;
using Welbetor.IA.SELVATRA.Maintenance.Datatypes;
using Welbetor.IA.Device.AdvFunc.UI.Extensions;

namespace Welbetor.IA.SELVATRA.Maintenance.UI.ViewModel
{
    public class SignalLevelViewModel : ComponentViewModelBase
    {
        #region Properties

        #region DataSource
        /// <summary>
        /// The update-event subscription follows this field, so it must only be changed through
        /// DataSource.
        /// </summary>
        private SignalLevelData dataSource;

        public SignalLevelData DataSource
        {
            get { return dataSource; }
            // The old source is unsubscribed before being replaced; otherwise it would keep
            // driving this view model. A null value is allowed and simply leaves nothing
            // subscribed.
            set
            {
                if (dataSource != null)
                {
                    dataSource.DataUpdatedEvent -= dataSource_DataUpdatedEvent;
                }
                dataSource = value;
                if (dataSource != null)
                {
                    dataSource.DataUpdatedEvent += dataSource_DataUpdatedEvent;
                }
            }
        }

        /// <summary>
        /// Device readings are routed through the SignalLevelValue setter so they get the same
        /// parsing, range check and edit-flag update as typed text.
        /// </summary>
        void dataSource_DataUpdatedEvent(object sender, EventArgs e)
        {
            if (this.DataSource != null)
            {
                this.SignalLevelValue = this.DataSource.SignalLevel.ToString();
            }
        }

        /// <summary>
        /// The base class reaches the data source through this property; it is null until
        /// DataSource is assigned.
        /// </summary>
        public override IDataUpdater DataUpdater
        {
            get { return this.DataSource; }
        }

        #endregion

        #region Signal Level

        float signalLevel;
        public float SignalLevel
        {
            get { return signalLevel; }
            // Assigning the float directly neither reformats the text nor rechecks the edit flag;
            // it only raises change notifications for both properties.
            set
            {
                signalLevel = value;
                RaisePropertyChanged("SignalLevel");
                RaisePropertyChanged("SignalLevelValue");
            }
        }

        string signalLevelValue = string.Empty;
        public string SignalLevelValue
        {
            get { return signalLevelValue; }
            // The raw text is stored first and passed by ref, so ParseInput may rewrite it. It
            // receives the bounds 0.1 and 20 and an inclusive range test. The float changes only
            // when ParseInput returns true; for example, "5" gives 5.0, while text that fails
            // keeps the last accepted value.
            set
            {
                signalLevelValue = value;
                double d;
                if (this.ParseInput("SignalLevelValue", ref signalLevelValue, "F1", out d, 0.1, 20, (Func<double, double, double, bool>)((double r, double min_value, double max_value) => r >= min_value && r <= max_value), true, true))
                {
                    signalLevel = (float)d;
                }
                this.CheckSignalLevelValueChangeStatus();
                AsyncRaisePropertyChanged("SignalLevel");
                AsyncRaisePropertyChanged("SignalLevelValue");
            }
        }

        /// <summary>
        /// While HasError is set, the flag is forced false. Otherwise it is true only when
        /// ValueIsEqual, called with tolerance argument 1, finds the device parameter and the local
        /// float different.
        /// </summary>
        public void CheckSignalLevelValueChangeStatus()
        {
            if (!this.HasError)
            {
                if (ValueIsEqual(this.Context.Parameters.SignalLevel.Value, this.signalLevel, 1))
                {
                    this.IsSignalLevelValueEdit = false;
                }
                else
                {
                    this.IsSignalLevelValueEdit = true;
                }
            }
            else
            {
                this.IsSignalLevelValueEdit = false;
            }
        }

        bool isSignalLevelValueEdit;
        public bool IsSignalLevelValueEdit
        {
            get
            {
                return this.isSignalLevelValueEdit;
            }
            set
            {
                this.isSignalLevelValueEdit = value;
                AsyncRaisePropertyChanged("IsSignalLevelValueEdit");
            }
        }

        RelayCommand setSignalLevelCommand;
        public ICommand SetSignalLevelCommand
        {
            get
            {
                if (this.setSignalLevelCommand == null)
                {
                    // The command is built once, on first access; its can-execute test blocks it
                    // while there is an error or the view is busy.
                    this.setSignalLevelCommand = new RelayCommand(new Action<object>(this.OnSetSL), new Func<object, bool>(this.OnCanSetSL));
                }
                return this.setSignalLevelCommand;
            }
        }

        public bool OnCanSetSL(object parameter)
        {
            return (!this.HasError && !this.IsBusy);
        }


        public void OnSetSL(object parameter)
        {
            // Busy is set before the sequence starts and is cleared in OnActionSequenceCompleted.
            this.Context.IsBusy = true;
            var actionSequence = new ActionSequence();
            // The context's pre-operations run ahead of the write item.
            actionSequence.ActItems.AddRange(this.Context.WritePreOperations);
            actionSequence.ActItems.Add(new ActionSequenceItem()
            {
                ExecuteAct = WriteSignalLevelToDevice,
                FailedAct = OnWriteSignalLevelToDeviceFailed,
            });
            actionSequence.OnSuccessCompleted = OnActionSequenceCompleted;
            actionSequence.Execute();
        }

        private void WriteSignalLevelToDevice(ExecuteActionCallback onWrote)
        {
            // The value is captured once, so what is stored on success is exactly what was sent,
            // even if the user edits during the round trip.
            var signalLevel = this.SignalLevel;
            var item = new WriteSignalLevelRequestMessage()
            {
                SignalLevel = signalLevel,
            };
            this.Context.ProcessMessage<WriteSignalLevelRequestMessage, WriteSignalLevelResponseMessage>(item,
            (resp) =>
            {
                resp.ExecuteResponseCallBack((r, args) =>
                {
                    if (r)
                    {
                        // The stored parameter must be updated before the status check, so the
                        // check compares against the new value and clears the edit flag.
                        this.DataSource.SignalLevel = signalLevel;
                        this.Context.Parameters.SignalLevel.Value = signalLevel;
                        this.CheckSignalLevelValueChangeStatus();
                        this.Context.Parameters.WriteRollBackParameterToFile();
                    }
                    // onWrote is called for both outcomes so the sequence can move on or fail.
                    onWrote(r, args);
                });
            }, 3);
        }

        private void OnWriteSignalLevelToDeviceFailed(ExecuteActionCallbackArgs args)
        {
            // Every failure, whether communication or not, goes to OnCommunicationHasError.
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
            this.Context.IsBusy = false;
        }

        #endregion
        #endregion

        /// <summary>
        /// Dispose detaches the update handler from the current data source.
        /// </summary>
        public override void Dispose()
        {
            if (dataSource != null)
            {
                dataSource.DataUpdatedEvent -= dataSource_DataUpdatedEvent;
            }
        }
    }
}
