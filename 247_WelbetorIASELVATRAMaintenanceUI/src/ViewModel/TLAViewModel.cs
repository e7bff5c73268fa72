/*
 * Holds the editable TLA value and sends it to the device. The TLADisplayValue text is the entry
 * point for both user input and device updates. It is parsed into the TLAValue float, and that
 * float is compared with Context.Parameters.TLA to set IsTLADisplayValueEdit. SetTLACommand chains
 * the context's write pre-operations with a write request. A successful reply copies the sent
 * value into the data source and the stored parameters, and then saves the roll-back file.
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
    public class TLAViewModel : ComponentViewModelBase
    {
        #region Properties

        #region DataSource
        /// <summary>
        /// Change the source only through DataSource, so the event subscription moves with it.
        /// </summary>
        private TLAData dataSource;

        public TLAData DataSource
        {
            get { return dataSource; }
            // Detaching from the previous source first keeps a replaced source from updating this
            // view model; null leaves no subscription.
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
        /// Device data is turned into text and fed through the TLADisplayValue setter, reusing its
        /// parse, range and edit-flag logic.
        /// </summary>
        void dataSource_DataUpdatedEvent(object sender, EventArgs e)
        {
            if (this.DataSource != null)
            {
                this.TLADisplayValue = this.DataSource.TLAValue.ToString();
            }
        }

        public override IDataUpdater DataUpdater
        {
            // Null until DataSource is set.
            get { return this.DataSource; }
        }

        #endregion

        #region TlaValue

        float tlaValue;
        public float TLAValue
        {
            get { return tlaValue; }
            // A direct assignment only raises notifications; the display text and edit flag are
            // left as they were.
            set
            {
                tlaValue = value;
                RaisePropertyChanged("TlaValue");
                RaisePropertyChanged("TLADisplayValue");
            }
        }

        string tlaDisplayValue = string.Empty;
        public string TLADisplayValue
        {
            get { return tlaDisplayValue; }
            // ParseInput gets the text by ref, the "F1" format, bounds 0.1 and 20, and an
            // inclusive range predicate. Only a true result overwrites the float, so "12" yields
            // 12.0, and rejected input leaves the previous float untouched. Notifications are
            // raised asynchronously afterwards.
            set
            {
                tlaDisplayValue = value;
                double d;
                if (this.ParseInput("TLADisplayValue", ref tlaDisplayValue, "F1", out d, 0.1, 20, (Func<double, double, double, bool>)((double r, double min_value, double max_value) => r >= min_value && r <= max_value), true, true))
                {
                    tlaValue = (float)d;
                }
                CheckTLADisplayValueChangeStatus();
                AsyncRaisePropertyChanged("TLAValue");
                AsyncRaisePropertyChanged("TLADisplayValue");
            }
        }

        /// <summary>
        /// The flag is false whenever HasError is set. Otherwise it is true exactly when
        /// ValueIsEqual, with argument 1, reports a difference between the device parameter and the
        /// local value.
        /// </summary>
        public void CheckTLADisplayValueChangeStatus()
        {
            if (!this.HasError)
            {
                if (ValueIsEqual(this.Context.Parameters.TLA.Value, this.tlaValue, 1))
                {
                    this.IsTLADisplayValueEdit = false;
                }
                else
                {
                    this.IsTLADisplayValueEdit = true;
                }
            }
            else
            {
                this.IsTLADisplayValueEdit = false;
            }
        }

        bool isTLADisplayValueyEdit;
        public bool IsTLADisplayValueEdit
        {
            get
            {
                return this.isTLADisplayValueyEdit;
            }
            set
            {
                this.isTLADisplayValueyEdit = value;
                AsyncRaisePropertyChanged("IsTLADisplayValueEdit");
            }
        }

        RelayCommand setTLACommand;
        public ICommand SetTLACommand
        {
            get
            {
                if (this.setTLACommand == null)
                {
                    // The command is created lazily; it is disabled during errors or while busy.
                    this.setTLACommand = new RelayCommand(new Action<object>(this.OnSetTLA), new Func<object, bool>(this.OnCanSetTLA));
                }
                return this.setTLACommand;
            }
        }

        public bool OnCanSetTLA(object parameter)
        {
            return (!this.HasError && !this.IsBusy);
        }


        public void OnSetTLA(object parameter)
        {
            // Busy is raised here and lowered by OnActionSequenceCompleted when the sequence
            // succeeds.
            this.Context.IsBusy = true;
            var actionSequence = new ActionSequence();
            actionSequence.ActItems.AddRange(this.Context.WritePreOperations);
            actionSequence.ActItems.Add(new ActionSequenceItem()
            {
                ExecuteAct = WriteTLAToDevice,
                FailedAct = OnWriteTLAToDeviceFailed,
            });
            actionSequence.OnSuccessCompleted = OnActionSequenceCompleted;
            actionSequence.Execute();
        }

        private void WriteTLAToDevice(ExecuteActionCallback onWrote)
        {
            // The value is read at the start; it is the one saved on success, so later edits
            // during the request do not leak into the stored parameter.
            var tlaVale = this.TLAValue;
            var item = new WriteTLARequestMessage()
            {
                TLAValue = this.TLAValue,
            };
            this.Context.ProcessMessage<WriteTLARequestMessage, WriteTLAResponseMessage>(item,
            (resp) =>
            {
                resp.ExecuteResponseCallBack((r, args) =>
                {
                    if (r)
                    {
                        this.DataSource.TLAValue = tlaVale;
                        // The parameter is updated before the status check so the edit flag clears
                        // against the newly written value.
                        this.Context.Parameters.TLA.Value = tlaVale;
                        this.CheckTLADisplayValueChangeStatus();
                        this.Context.Parameters.WriteRollBackParameterToFile();
                    }
                    // The outcome is forwarded in all cases so the sequence knows whether to
                    // continue.
                    onWrote(r, args);
                });
            }, 3);
        }

        private void OnWriteTLAToDeviceFailed(ExecuteActionCallbackArgs args)
        {
            // Both branches report through OnCommunicationHasError.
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
        /// Dispose removes the handler from the data source.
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
