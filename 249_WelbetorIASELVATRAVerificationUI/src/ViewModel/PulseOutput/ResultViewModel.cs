using System;
using Welbetor.IA.WPF.Toolkit.Navigation;
using Welbetor.IA.SELVATRA.Verification.UI.Model;
using Welbetor.IA.SELVATRA.Verification.Datatypes;
using Welbetor.IA.WPF.Toolkit.MVVM.Commands;
using System.Windows.Input;
using Welbetor.IA.SELVATRA.Verification.UI.Utility;
using System.Windows;
using YVerificationResult = Welbetor.IA.SELVATRA.Verification.Datatypes.VerificationResults;
using Welbetor.IA.SELVATRA.Verification.UI.ResultModel;

namespace Welbetor.IA.SELVATRA.Verification.UI.ViewModel.PulseOutput
{
    /// <summary>
    /// ResultViewModel
    /// </summary>
    public class ResultViewModel : BaseResultViewModel
    {
        #region Field

        /// <summary>
        /// is PO value edited or not
        /// </summary>
        private bool isPOValueEditedNoErr = false;

        /// <summary>
        /// is PO value edited
        /// </summary>
        private bool isPOValueEdited = false;

        /// <summary>
        /// Current 1000 Hz result for checking
        /// </summary>
        private AnalogOutputItemResult currentCheckedResult1000Hz = new AnalogOutputItemResult();

        /// <summary>
        /// 1000 Hz Result
        /// </summary>
        private PulseOutputDisplayResult disResult1000Hz = null;

        #endregion

        #region Constructor

        /// <summary>
        /// Initializes a new instance of the <see cref="ResultViewModel"/> class.
        /// </summary>
        /// <param name="wizard">The wizard.</param>
        /// <param name="id">The id.</param>
        public ResultViewModel(Wizard wizard, int id)
            : base(wizard, id)
        {
        }

        #endregion

        #region override method

        /// <summary>
        /// Gets the name.
        /// </summary>
        public override string Name
        {
            get
            {
                return Resources.Resources.Label_Page_Step_Testing;
            }
        }

        #region header
        /// <summary>
        /// Gets or sets the header.
        /// </summary>
        public override string Header
        {
            get { return string.Format("{0}({1})", Resources.Resources.Label_Enhanced_PO, Testing); }
        }
        #endregion

        /// <summary>
        /// Called when [next].
        /// </summary>
        /// <param name="from">From.</param>
        public override void OnNext(IWizardPage from)
        {
            base.OnNext(from);

            AnalogOutputItemResult temp = new AnalogOutputItemResult();
            // A deep copy made by serializing and deserializing, so later edits on the display
            // never change the stored result until Done saves it.
            temp = (AnalogOutputItemResult)SericalizedHelper.Desericalized(SericalizedHelper.Sericalized(this.vfResult.POResult));
            this.currentCheckedResult1000Hz = temp;
            // Recomputes the edited flag and button states against the copy just taken.
            this.OnRefreshCheckDoneButton();
        }

        /// <summary>
        /// Called when [refresh done button].
        /// </summary>
        private void OnRefreshDoneButton()
        {
            this.EnableDisableButton(CustomActionIds.Done, this.IsDoneButtonEnable());
        }

        #endregion

        #region IsPOValueEdited
        /// <summary>
        /// Gets or sets a value indicating whether this instance is PO value edited.
        /// </summary>
        /// <value>
        ///   <c>true</c> if this instance is PO value edited; otherwise, <c>false</c>.
        /// </value>
        public bool IsPOValueEditedNoErr
        {
            get
            {
                return this.isPOValueEditedNoErr;
            }
            set
            {
                this.isPOValueEditedNoErr = value;
                this.AsyncRaisePropertyChanged("IsPOValueEditedNoErr");
            }
        }

        /// <summary>
        /// Method for check is po measured value edited
        /// </summary>
        private void IsPOMeasuredValueEditedNoErr()
        {
            // The measured value counts as edited when it differs from the previous value by more
            // than 0.001; for example 12.3456 against 12.3450 is not an edit, but 12.347 is.
            this.isPOValueEdited = !IsEqual(this.DisResult1000Hz.ResultData.MeasuredValue, this.DisResult1000Hz.ResultData.PreviousValue, 0.001);
            // True only when input is valid, the value was edited and a result already exists.
            this.IsPOValueEditedNoErr = !this.DisResult1000Hz.HasError
                && this.isPOValueEdited && this.DisResult1000Hz.ResultData.Result != YVerificationResult.Blank;
        }

        /// <summary>
        /// Determins if done button is enable.
        /// </summary>
        /// <returns></returns>
        private bool IsDoneButtonEnable()
        {
            bool isDoneEnable = false;
            // Done needs a checked result, and no edit made after it, since that edit has not been
            // checked yet.
            if (this.currentCheckedResult1000Hz.Result != YVerificationResult.Blank
                && !this.isPOValueEdited)
            {
                isDoneEnable = true;
            }
            return isDoneEnable;
        }

        /// <summary>
        /// Determines if has input error .
        /// </summary>
        /// <returns></returns>
        private bool HasInputError()
        {
            return this.DisResult1000Hz.HasError;
        }

        #endregion

        #region Current Result

        /// <summary>
        /// Get the Verification Result
        /// </summary>
        private UI.Model.VFResult vfResult
        {
            get
            {
                return this.Context.VFResult;
            }
        }


        #region DVResult1

        /// <summary>
        /// Gets the 1000 Hz display result.
        /// </summary>
        public PulseOutputDisplayResult DisResult1000Hz
        {
            get
            {
                // Built once from a deep copy of the stored result, so the display can be edited
                // without changing the saved data.
                if (this.disResult1000Hz == null)
                {
                    this.disResult1000Hz = new PulseOutputDisplayResult(this.Context);
                    AnalogOutputItemResult temp = new AnalogOutputItemResult();
                    temp = (AnalogOutputItemResult)SericalizedHelper.Desericalized(
                        SericalizedHelper.Sericalized(this.vfResult.POResult));
                    this.disResult1000Hz.ResultData = temp;
                    // Changes to the measured value drive the button refresh.
                    this.disResult1000Hz.PropertyChanged += new System.ComponentModel.PropertyChangedEventHandler(OnDisplayPOPropertyChanged);
                }
                return this.disResult1000Hz;
            }

        }

        #endregion
        #endregion

        /// <summary>
        /// Called when [refresh check done button].
        /// </summary>
        private void OnRefreshCheckDoneButton()
        {
            // Must run first, because IsDoneButtonEnable reads the isPOValueEdited flag it sets.
            this.IsPOMeasuredValueEditedNoErr();

            this.IsCheckButtonEnable = !this.HasInputError();
            // Invalid input disables both Check and Done.
            this.EnableDisableButton(CustomActionIds.Done, this.IsDoneButtonEnable() && !this.HasInputError());

            this.RaiseFunctionChanged();
        }

        /// <summary>
        /// Called when [display PResult property changed].
        /// </summary>
        /// <param name="sender">The sender.</param>
        /// <param name="e">The <see cref="System.ComponentModel.PropertyChangedEventArgs"/> instance containing the event data.</param>
        private void OnDisplayPOPropertyChanged(object sender, System.ComponentModel.PropertyChangedEventArgs e)
        {
            switch (e.PropertyName)
            {
                // Only the measured value affects the edit state; other property changes are
                // ignored.
                case "MeasuredValue":
                    this.OnRefreshCheckDoneButton();
                    break;
            }
        }


        #region check

        /// <summary>
        /// Gets or sets a value indicating whether this instance is check button enable.
        /// </summary>
        /// <value>
        ///   <c>true</c> if this instance is check button enable; otherwise, <c>false</c>.
        /// </value>
        public bool IsCheckButtonEnable
        {
            get { return this.isCheckButtonEnable; }
            set
            {
                this.isCheckButtonEnable = value;
                this.RaisePropertyChanged("IsCheckButtonEnable");
            }
        }

        /// <summary>
        /// Gets the check command.
        /// </summary>
        public ICommand CheckCommand
        {
            get
            {
                if (this.checkCommand == null)
                {
                    this.checkCommand = new RelayCommand(
                        (p) =>
                        {
                            this.OncheckCommand(p);
                        },
                        (p) =>
                        {
                            return this.OnCancheckCommandd(p);
                        });
                }
                return this.checkCommand;
            }
        }
        #endregion

        /// <summary>
        /// on cancheckcommandd
        /// </summary>
        /// <param name="p">p</param>
        /// <returns>result</returns>
        private bool OnCancheckCommandd(object p)
        {
            return this.IsCheckButtonEnable;
        }

        /// <summary>
        /// On checkcommand
        /// </summary>
        /// <param name="p">p</param>
        private void OncheckCommand(object p)
        {
            // check
            this.GoToStopTest(() =>
            {
                // reset current
                this.CurrentPOResult = null;

                // do 1000 Hz measurement
                if (!this.DisResult1000Hz.HasError)
                {
                    // With input errors, nothing is calculated and the last checked result stays
                    // in place.
                    this.DisResult1000Hz.CalculateResult();
                    AnalogOutputItemResult temp = new AnalogOutputItemResult();
                    temp = (AnalogOutputItemResult)SericalizedHelper.Desericalized(
                        SericalizedHelper.Sericalized(this.DisResult1000Hz.ResultData));
                    this.currentCheckedResult1000Hz = temp;
                    this.OnRefreshCheckDoneButton();
                    // Done is turned on after a check even if the refresh above left it off.
                    this.EnableDisableButton(CustomActionIds.Done, true);
                }
            });
        }

        #region currentPOResult
        /// <summary>
        /// Gets or sets the currentPO result.
        /// </summary>
        /// <value>The current PO result.</value>
        public AnalogOutputItemResult CurrentPOResult
        {
            get
            {
                if (this.currentPOResult == null)
                {
                    this.currentPOResult = new AnalogOutputItemResult();
                }
                return this.currentPOResult;
            }
            set
            {
                this.currentPOResult = value;
                this.RaisePropertyChanged("CurrentPOResult");
            }
        }
        #endregion

        #region  IsPOSetted
        /// <summary>
        /// Gets or sets a value indicating whether [is PO setted].
        /// </summary>
        /// <value><c>true</c> if [is PO setted]; otherwise, <c>false</c>.</value>
        public bool IsPOSetted
        {
            get
            {
                return this.isPOSetted;
            }
            set
            {
                this.isPOSetted = value;
                this.RaisePropertyChanged("IsPOSetted");
            }
        }
        #endregion

        #region SetPOCommand

        /// <summary>
        /// Gets the set command.
        /// </summary>
        public ICommand SetPOCommand
        {
            get
            {
                if (this.setPOCommand == null)
                {
                    this.setPOCommand = new RelayCommand(
                        (p) =>
                        {
                            this.OnSetPOCommand(p);
                        },
                        (p) =>
                        {
                            return this.OnCanSetPOCommand(p);
                        });
                }
                return this.setPOCommand;
            }
        }

        /// <summary>
        /// Called when [can set PO command].
        /// </summary>
        /// <param name="p">parameter</param>
        /// <returns>result</returns>
        private bool OnCanSetPOCommand(object p)
        {
            return true;
        }

        /// <summary>
        /// Called when [set PO command].
        /// </summary>
        /// <param name="p">parameter</param>
        private void OnSetPOCommand(object p)
        {
            // The same object as the display data, not a copy, so later edits change the value the
            // worker writes.
            this.CurrentPOResult = this.DisResult1000Hz.ResultData;
            this.IsPOSetted = true;
            // Starts the repeated write; the worker reads CurrentPOResult.SettingValue on each
            // pass.
            this.ExecuteRepeatTestWorker.StartWriteSettingValue();
        }
        
        #endregion

        #region Do the command
        /// <summary>
        /// Invokes the custom action.
        /// </summary>
        /// <param name="actionId">The action id.</param>
        public override void InvokeCustomAction(int actionId)
        {
            switch (actionId)
            {
                case (int)CustomActionIds.Back:
                    this.DoBackAction();
                    break;
                case (int)CustomActionIds.Done:
                    this.DoDoneAction();
                    break;
                case (int)CustomActionIds.Abort:
                    this.DoAbortAction();
                    break;
                default:
                    base.InvokeCustomAction(actionId);
                    break;
            }
        }

        /// <summary>
        /// back.
        /// </summary>
        protected virtual void DoBackAction()
        {
            // Any running write is stopped and the device taken out of the test before leaving the
            // page.
            this.GoToStopTest(() =>
            {
                this.ResetCurrentValue();

                //default action back
                this.GoBack();
            });
        }

        /// <summary>
        /// Done
        /// </summary>
        protected virtual void DoDoneAction()
        {
            this.GoToStopTest(() =>
            {
                // The checked result is saved first, so the data save below includes it.
                this.SaveCurrentResult();

                this.OnDataSaveAction();
            });
        }

        /// <summary>
        /// Abort
        /// </summary>
        protected virtual void DoAbortAction()
        {
            // Run off the UI thread through a delegate BeginInvoke, so the caller is not blocked
            // while the message box waits for an answer.
            Action asyncActionAbort = () =>
            {
                MessageBoxResult result = this.Context.UIFrame.ShowMessageBox(
                    Resources.Resources.Message_Abort,
                    Resources.Resources.Caption_Abort,
                    MessageBoxButton.OKCancel,
                    MessageBoxImage.Warning);

                // Only OK aborts; Cancel leaves the test running.
                if (result == MessageBoxResult.OK)
                {
                    this.GoToStopTest(() =>
                    {
                        this.ResetCurrentValue();

                        //default abort action
                        this.Finish();
                    });
                }
            };

            asyncActionAbort.BeginInvoke(null, null);
        }
        #endregion

        #region ExecuteRepeatTestWorker
        /// <summary>
        /// Gets the execute repeat test worker.
        /// </summary>
        internal ExecuteRepeatActionWorker ExecuteRepeatTestWorker
        {
            get
            {
                // Created lazily with its three callbacks wired in: initialize, one write, and
                // completion.
                if (this.executeRepeatTestWorker == null)
                {
                    this.executeRepeatTestWorker = new ExecuteRepeatActionWorker(this.Context);
                    this.executeRepeatTestWorker.InitializeRepeatAction = this.InitializeWriteSettingValue;
                    this.executeRepeatTestWorker.ExecuteRepeatActionOneTime = this.WriteSetttingValue;
                    this.executeRepeatTestWorker.RepeatTestWorkerCompleted = this.OnWriteSettingValueCompleted;
                }
                return this.executeRepeatTestWorker;
            }
        }
        /// <summary>
        /// The execute repeat test worker
        /// </summary>
        internal ExecuteRepeatActionWorker executeRepeatTestWorker = null;

        #endregion

        #region reset current value
        /// <summary>
        /// Saves the current result.
        /// </summary>
        private void SaveCurrentResult()
        {
            AnalogOutputItemResult temp = new AnalogOutputItemResult();
            // A deep copy is stored, so later checks do not change the saved result.
            temp = (AnalogOutputItemResult)SericalizedHelper.Desericalized(SericalizedHelper.Sericalized(this.currentCheckedResult1000Hz));
            this.vfResult.POResult = temp;
        }

        /// <summary>
        /// Resets the current value.
        /// </summary>
        private void ResetCurrentValue()
        {
            this.CurrentPOResult = null;
        }
        #endregion

        #region Write and read

        /// <summary>
        /// Sets the device to STOP test.
        /// </summary>
        /// <param name="callback">The CALLBACK.</param>
        private void SetDeviceToStopTest(Action callback)
        {
            // The busy state is ended in the completion handler below, whatever the result.
            this.Context.StartUIBusy();
            this.Context.IsBusy = true;
            bool functionClose = this.functionClose;
            // Records whether the application began closing before or during the sequence, to
            // choose which error message to show.
            this.Context.FunctionClosing = (sc, ec) =>
            {
                functionClose = true;
            };
            this.poSequence.ReadWriteSequenceCompleted = delegate(
                   object s1, SequenceCompletedEventArgs<SequenceResultType> e1)
            {
                Context.EndUIBusy();

                // On failure the callback is skipped and an error is shown; on Cancel nothing
                // happens.
                if (e1.Result == SequenceResultType.False)
                {
                    if (functionClose)
                    {
                        ConnectionErrorMessageUtility.ShowExceptionProcessCloseApp(Context);
                    }
                    else
                    {
                        ConnectionErrorMessageUtility.ShowExceptionProcess(Context, this.Wizard);
                    }
                }
                else if (e1.Result != SequenceResultType.Cancel)
                {
                    if (callback != null)
                    {
                        callback();
                    }
                }

                // Cleared in every case, including after an error.
                this.Context.IsBusy = false;
            };
            // The handler must be set before the interrupt starts, or the completion event could
            // be missed.
            this.poSequence.InterruptPOTest();
        }

        /// <summary>
        /// Initializes the write setting value.
        /// </summary>
        private void InitializeWriteSettingValue()
        {
            // A new sequence for each write run; SetDeviceToStopTest uses it later, so it must run
            // after this.
            this.poSequence = new PulseOutputSequence(this.Context);
            
            this.Context.IsBusy = true;
           
            // Closing the application cancels the repeat worker and sets the field that
            // OnWriteSettingValueCompleted reads.
            this.Context.FunctionClosing = (sc, ec) =>
            {
                this.functionClose = true;
                this.ExecuteRepeatTestWorker.CancelWorker();
            };
        }

        /// <summary>
        /// Writes the settting value.
        /// </summary>
        /// <param name="callback">The callback.</param>
        private void WriteSetttingValue(Action<RepeatActionEventArgs> callback)
        {
            if (this.poSequence != null)
            {
                this.poSequence.ReadWriteSequenceCompleted =
                    delegate(object s1, SequenceCompletedEventArgs<SequenceResultType> e1)
                    {
                        bool isError = false;
                        Context.EndUIBusy();
                        // Only True counts as success; both Cancel and False report failure to the
                        // worker.
                        if (e1.Result == SequenceResultType.True)
                        {
                            isError = false;
                        }
                        else if (e1.Result == SequenceResultType.Cancel)
                        {
                            isError = true;
                        }
                        else
                        {
                            isError = true;
                        }

                        callback(new RepeatActionEventArgs(!isError));
                    };

                // If CurrentPOResult is null nothing is written, and the callback is never called
                // for this pass.
                if (this.CurrentPOResult != null)
                {
                    this.poSequence.WritePOSetttingValue(this.CurrentPOResult.SettingValue);
                }
            }
            else
            {
                // Without a sequence the pass fails at once.
                callback(new RepeatActionEventArgs(false));
            }
        }

        /// <summary>
        /// Called when [write setting value completed].
        /// </summary>
        /// <param name="args">The args.</param>
        private void OnWriteSettingValueCompleted(RepeatActionResultArgs args)
        {
            // A cancelled run means the stop was requested, so the device is put into the stop
            // state and the saved callback runs afterwards.
            if (args.Cancelled)
            {
                // Passes the action saved by GoToStopTest; this can be null when cancelled by the
                // app closing.
                this.SetDeviceToStopTest(this.OnTestStopped);
            }
            else
            {
                this.Context.IsBusy = false;
                if (this.functionClose)
                {
                    ConnectionErrorMessageUtility.ShowExceptionProcessCloseApp(Context);
                }
                else
                {
                    ConnectionErrorMessageUtility.ShowExceptionProcess(Context, this.Wizard);
                }
            }
        }
        /// <summary>
        /// The po sequence
        /// </summary>
        PulseOutputSequence poSequence = null;
        /// <summary>
        /// The function close
        /// </summary>
        bool functionClose = false;
        /// <summary>
        /// The on test stopped
        /// </summary>
        Action OnTestStopped = null;

        /// <summary>
        /// Gotoes to stop test.
        /// </summary>
        /// <param name="callback">The callback.</param>
        private void GoToStopTest(Action callback)
        {
            // While the worker is busy the callback is deferred until the device has been stopped;
            // otherwise it runs at once.
            if (this.ExecuteRepeatTestWorker.IsWorkerBusy())
            {
                this.OnTestStopped = callback;
                this.ExecuteRepeatTestWorker.CancelWorker();
            }
            else
            {
                if (callback != null)
                {
                    callback();
                }
            }
        }

        #endregion

        #region field
        /// <summary>
        /// The check command
        /// </summary>
        private RelayCommand checkCommand = null;

        /// <summary>
        /// Whether the check button is enable
        /// </summary>
        private bool isCheckButtonEnable = true;

        /// <summary>
        /// currentPOResult
        /// </summary>
        AnalogOutputItemResult currentPOResult = null;

        /// <summary>
        /// is po setted 
        /// </summary>
        bool isPOSetted = false;

        /// <summary>
        /// The set po command
        /// </summary>
        private RelayCommand setPOCommand = null;

        #endregion
    }
}
