/*
 * Drives the status-output test result page. Open and close display results start as copies of the
 * stored VFResult items, the user edits them and checks them, and Done writes the checked copies
 * back. Copies are made with a SericalizedHelper serialize-then-deserialize round trip, which the
 * code treats as a deep copy, so edits stay apart from the stored results until SaveCurrentResult.
 * The Set commands put an item into CurrentSOResult and start a repeat worker that runs the
 * matching device sequence. Check, Back, Done and Abort each go through GoToStopTest, which stops
 * a running worker and device test before running the requested action.
 */
using System;
using System.Linq;
using Welbetor.IA.WPF.Toolkit.Navigation;
using Rs = Welbetor.IA.SELVATRA.Verification.Resources.Resources;
using Welbetor.IA.SELVATRA.Verification.UI.ResultModel;
using Welbetor.IA.SELVATRA.Verification.Datatypes;
using Welbetor.IA.WPF.Toolkit.MVVM.Commands;
using System.Windows.Input;
using Welbetor.IA.SELVATRA.Verification.UI.Utility;
using System.Windows;
using Welbetor.IA.SELVATRA.Verification.UI.Model;
using System.ComponentModel;

namespace Welbetor.IA.SELVATRA.Verification.UI.ViewModel.StatusOutput
{
    /// <summary>
    /// Result page control wizard navigation flow.
    /// </summary>
    public class ResultViewModel : BaseResultViewModel
    {
        /// <summary>
        /// Backs a flag that is true when the close display result has no input error, its measured
        /// value differs from the previous value and its result is not Blank. It is only assigned
        /// in IsSelectedItemChangedNoErr.
        /// </summary>
        private bool isSelectedCloseItemChangedNoErr;

        /// <summary>
        /// Indicate the selected close checkbox is changed without hasErr
        /// </summary>
        public bool IsSelectedCloseItemChangedNoErr
        {
            get { return isSelectedCloseItemChangedNoErr; }
            set
            {
                isSelectedCloseItemChangedNoErr = value;
                // Notifies through the asynchronous raise, unlike the other properties here, which
                // use RaisePropertyChanged.
                AsyncRaisePropertyChanged("IsSelectedCloseItemChangedNoErr");
            }
        }

        private bool isSelectedOpenItemChangedNoErr;

        /// <summary>
        /// Indicate the selected open checkbox is changed without hasErr
        /// </summary>
        public bool IsSelectedOpenItemChangedNoErr
        {
            get { return isSelectedOpenItemChangedNoErr; }
            set
            {
                isSelectedOpenItemChangedNoErr = value;
                AsyncRaisePropertyChanged("IsSelectedOpenItemChangedNoErr");
            }
        }

        /// <summary>
        /// Raw changed flags without the error or Blank conditions. IsDoneButtonEnable reads them,
        /// so they must be recomputed before it is called.
        /// </summary>
        private bool isSelectedCloseItemChanged;
        private bool isSelectedOpenItemChanged;

        /// <summary>
        /// Recomputes both the raw changed flags and the NoErr flags from the current display data.
        /// Example: measured 5 and previous 5 gives changed false and NoErr false. Measured 6 and
        /// previous 5, with no error and a non-Blank result, gives NoErr true.
        /// </summary>
        private void IsSelectedItemChangedNoErr()
        {
            isSelectedCloseItemChanged = !(DisCloseResult.ResultData.MeasuredValue == DisCloseResult.ResultData.PreviousValue);
            isSelectedOpenItemChanged = !(DisOpenResult.ResultData.MeasuredValue == DisOpenResult.ResultData.PreviousValue);
            IsSelectedCloseItemChangedNoErr = !DisCloseResult.HasError && isSelectedCloseItemChanged && DisCloseResult.ResultData.Result != VerificationResults.Blank;
            IsSelectedOpenItemChangedNoErr = !DisOpenResult.HasError && isSelectedOpenItemChanged && DisOpenResult.ResultData.Result != VerificationResults.Blank;
        }

        public ResultViewModel(Wizard wizard, int id) : base(wizard, id)
        {
        }

        public override string Name
        {
            get { return Rs.Label_Page_Step_Testing; }
        }

        public override string Header
        {
            get
            {
                return string.Format("{0}({1})", Rs.Label_Enhanced_SO, Testing);
            }
        }

        /// <summary>
        /// On every forward entry, the checked snapshots are reset from the stored VFResult. The
        /// lazily built display results are not rebuilt, so earlier edits stay on screen while the
        /// snapshots start fresh.
        /// </summary>
        public override void OnNext(Welbetor.IA.WPF.Toolkit.Navigation.IWizardPage from)
        {
            base.OnNext(from);

            StatusOutputItemResult resultOpen = new StatusOutputItemResult();
            resultOpen = (StatusOutputItemResult)SericalizedHelper.Desericalized(SericalizedHelper.Sericalized(vfResult.SOResultOpen));
            this.currentCheckedOpenResult = resultOpen;

            StatusOutputItemResult resultClose = new StatusOutputItemResult();
            resultClose = (StatusOutputItemResult)SericalizedHelper.Desericalized(SericalizedHelper.Sericalized(vfResult.SOResultClose));
            this.currentCheckedCloseResult = resultClose;

            // Refreshes the buttons last, because the Done rule reads the snapshots assigned just
            // above.
            OnRefreshCheckDoneButton();
        }

        /// <summary>
        /// Refresh the status of done button, set to enable if a checked result exists and no item result's input value differs from the previous value, or set to disable.
        /// </summary>
        private void OnRefreshDoneButton()
        {
            IsSelectedItemChangedNoErr();
            this.EnableDisableButton(CustomActionIds.Done, IsDoneButtonEnable());
        }

        /// <summary>
        /// Refresh the status of check button and done button, set to disable if inputed value has error,set to true otherwise.
        /// </summary>
        private void OnRefreshCheckDoneButton()
        {
            // Must run first: IsDoneButtonEnable reads the changed flags that this call sets.
            IsSelectedItemChangedNoErr();
            IsCheckButtonEnable = !HasInputError();
            // Done needs the IsDoneButtonEnable rule to hold and neither side to have an input
            // error. For example, an error on the open side disables Done even when the close
            // snapshot is valid.
            this.EnableDisableButton(CustomActionIds.Done, IsDoneButtonEnable() && !HasInputError());
            // Pushes the new button states out to the frame.
            RaiseFunctionChanged();
        }

        /// <summary>
        /// This method will return true when a checked result exists and neither selected value has changed.
        /// </summary>
        /// <returns></returns>
        private bool IsDoneButtonEnable()
        {
            // True only when at least one checked snapshot is not Blank and neither display value
            // differs from its previous value. Example: open snapshot Blank, close snapshot
            // non-Blank, both unchanged gives true. Editing either value so it differs gives
            // false.
            bool result = false;
            if (currentCheckedOpenResult.Result != VerificationResults.Blank
                || currentCheckedCloseResult.Result != VerificationResults.Blank)
            {
                if (!isSelectedCloseItemChanged && !isSelectedOpenItemChanged)
                {
                    result = true;
                }
            }

            return result;
        }

        /// <summary>
        /// This method will return true when the open or close input value has error.
        /// </summary>
        /// <returns></returns>
        private bool HasInputError()
        {
            return DisOpenResult.HasError || DisCloseResult.HasError;
        }

        /// <summary>
        /// Shorthand for the context's stored results, which the OnNext, the display getters and
        /// SaveCurrentResult read or overwrite.
        /// </summary>
        private VFResult vfResult
        {
            get
            {
                return Context.VFResult;
            }
        }

        private StatusOutputDisplayResult disOpenResult;

        /// <summary>
        /// Display open result.
        /// </summary>
        public StatusOutputDisplayResult DisOpenResult
        {
            get
            {
                // Built on first read from a copy of the stored open result. The handler is
                // attached only here, so it is subscribed once.
                if (disOpenResult == null)
                {
                    disOpenResult = new StatusOutputDisplayResult();
                    StatusOutputItemResult result = new StatusOutputItemResult();
                    result = (StatusOutputItemResult)SericalizedHelper.Desericalized(SericalizedHelper.Sericalized(vfResult.SOResultOpen));
                    disOpenResult.ResultData = result;
                    disOpenResult.PropertyChanged += OnDisplayOpenPropertyChanged;
                }

                return disOpenResult;
            }
        }

        /// <summary>
        /// Refresh the status of check button and done button when each item result's input value has changed.
        /// </summary>
        private void OnDisplayOpenPropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            // Only a CurrentItem change refreshes the buttons. Other property names are ignored.
            if (e.PropertyName == ("CurrentItem"))
            {
                OnRefreshCheckDoneButton();
            }
        }

        private StatusOutputDisplayResult disCloseResult;

        /// <summary>
        /// Display close result.
        /// </summary>
        public StatusOutputDisplayResult DisCloseResult
        {
            get
            {
                if (disCloseResult == null)
                {
                    disCloseResult = new StatusOutputDisplayResult();
                    StatusOutputItemResult result = new StatusOutputItemResult();
                    result = (StatusOutputItemResult)SericalizedHelper.Desericalized(SericalizedHelper.Sericalized(vfResult.SOResultClose));
                    disCloseResult.ResultData = result;
                    disCloseResult.PropertyChanged += OnDisplayClosePropertyChanged;
                }

                return disCloseResult;
            }
        }

        /// <summary>
        /// Refresh the status of check button and done button when each item result's input value has changed.
        /// </summary>
        private void OnDisplayClosePropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            if (e.PropertyName == ("CurrentItem"))
            {
                OnRefreshCheckDoneButton();
            }
        }

        /// <summary>
        /// The item the device sequence acts on. WriteSetttingValue matches its Name against the
        /// open and close labels.
        /// </summary>
        private StatusOutputItemResult currentSOResult;

        /// <summary>
        /// Current selected SO result item
        /// </summary>
        public StatusOutputItemResult CurrentSOResult
        {
            get
            {
                // The getter never returns null: after it is set to null, the next read creates an
                // empty item.
                if (currentSOResult == null)
                {
                    currentSOResult = new StatusOutputItemResult();
                }
                return currentSOResult;
            }
            set
            {
                currentSOResult = value;
                RaisePropertyChanged("CurrentSOResult");
            }
        }

        /// <summary>
        /// Checked snapshots that Done saves and the Done rule reads. They start as empty items and
        /// are replaced by OnNext and by Check.
        /// </summary>
        private StatusOutputItemResult currentCheckedOpenResult = new StatusOutputItemResult();
        private StatusOutputItemResult currentCheckedCloseResult = new StatusOutputItemResult();

        private bool isCheckButtonEnable = true;

        /// <summary>
        /// Get or set whether check button is enabled
        /// </summary>
        public bool IsCheckButtonEnable
        {
            get
            {
                return isCheckButtonEnable;
            }
            set
            {
                isCheckButtonEnable = value;
                RaisePropertyChanged("IsCheckButtonEnable");
            }
        }

        private RelayCommand checkCommand;

        public ICommand CheckCommand
        {
            get
            {
                if (checkCommand == null)
                {
                    // The command itself can always execute, so enabling is left to
                    // IsCheckButtonEnable.
                    checkCommand = new RelayCommand(
                                    (p) => { this.OnCheckCommand(p); },
                                    (p) => { return this.OnCanCheckCommandd(p); }
                                    );
                }
                return checkCommand;
            }
        }

        private bool OnCanCheckCommandd(object p)
        {
            return true;
        }

        /// <summary>
        /// Runs after any running test has stopped. Each side is calculated and snapshotted only
        /// when it has no input error, so a side with an error keeps its earlier snapshot. Example:
        /// open in error and close valid updates only the close snapshot, and Done stays disabled.
        /// </summary>
        private void OnCheckCommand(object p)
        {
            GoToStopTest(new Action(() =>
            {
                CurrentSOResult = null;
                if (!DisOpenResult.HasError)
                {
                    DisOpenResult.CalculateResult();
                    StatusOutputItemResult result = new StatusOutputItemResult();
                    result = (StatusOutputItemResult)SericalizedHelper.Desericalized(SericalizedHelper.Sericalized(DisOpenResult.ResultData));
                    currentCheckedOpenResult = result;
                }

                if (!DisCloseResult.HasError)
                {
                    DisCloseResult.CalculateResult();
                    StatusOutputItemResult result = new StatusOutputItemResult();
                    result = (StatusOutputItemResult)SericalizedHelper.Desericalized(SericalizedHelper.Sericalized(DisCloseResult.ResultData));
                    currentCheckedCloseResult = result;
                }
                OnRefreshCheckDoneButton();
                // When both sides are error-free, Done is forced on even if the changed-value rule
                // in IsDoneButtonEnable disabled it.
                if (!DisOpenResult.HasError && !DisCloseResult.HasError)
                {
                    EnableDisableButton(CustomActionIds.Done, true);
                }
            }));
        }

        /// <summary>
        /// Set true by SetOpenCommand and not cleared anywhere in this class.
        /// </summary>
        private bool isOpenSetted;

        /// <summary>
        /// Indicate the open test setted.
        /// </summary>
        public bool IsOpenSetted
        {
            get
            {
                return isOpenSetted;
            }
            set
            {
                isOpenSetted = value;
                RaisePropertyChanged("IsOpenSetted");
            }
        }

        private bool isCloseSetted;

        /// <summary>
        /// Indicate the close test setted.
        /// </summary>
        public bool IsCloseSetted
        {
            get
            {
                return isCloseSetted;
            }
            set
            {
                isCloseSetted = value;
                RaisePropertyChanged("IsCloseSetted");
            }
        }

        private RelayCommand setOpenCommand;

        public ICommand SetOpenCommand
        {
            get
            {
                if (setOpenCommand == null)
                {
                    setOpenCommand = new RelayCommand(
                                    (p) => { this.OnSetOpenCommand(p); },
                                    (p) => { return this.OnCanSetOpenCommand(p); }
                                    );
                }
                return setOpenCommand;
            }
        }

        private bool OnCanSetOpenCommand(object p)
        {
            return true;
        }

        /// <summary>
        /// Points CurrentSOResult at the display result's own data object, not a copy, then starts
        /// the worker. The worker's run step picks the open sequence by matching that item's Name.
        /// </summary>
        private void OnSetOpenCommand(object p)
        {
            CurrentSOResult = DisOpenResult.ResultData;
            IsOpenSetted = true;
            ExecuteRepeatTestWorker.StartWriteSettingValue();
        }

        private RelayCommand setCloseCommand;

        public ICommand SetCloseCommand
        {
            get
            {
                if (setCloseCommand == null)
                {
                    setCloseCommand = new RelayCommand(
                                    (p) => { this.OnSetCloseCommand(p); },
                                    (p) => { return this.OnCanSetCloseCommand(p); }
                                    );
                }
                return setCloseCommand;
            }
        }

        private bool OnCanSetCloseCommand(object p)
        {
            return true;
        }

        /// <summary>
        /// Same path as the open set, but for the close display result and the close sequence.
        /// </summary>
        private void OnSetCloseCommand(object p)
        {
            CurrentSOResult = DisCloseResult.ResultData;
            IsCloseSetted = true;
            ExecuteRepeatTestWorker.StartWriteSettingValue();
        }

        /// <summary>
        /// Button IDs: 1 goes back, 4 is Done and 5 aborts. Other IDs go to the base page.
        /// </summary>
        public override void InvokeCustomAction(int actionId)
        {
            switch (actionId)
            {
                case 1:
                    DoBackAction();
                    break;
                case 4:
                    DoDoneAction();
                    break;
                case 5://CancelActionId
                    DoAbortAction();
                    break;
                default:
                    base.InvokeCustomAction(actionId);
                    break;
            }
        }

        /// <summary>
        /// Stops any test, clears the selected item and goes back without saving the checked
        /// snapshots.
        /// </summary>
        protected virtual void DoBackAction()
        {
            GoToStopTest(new Action(() =>
            {
                ResetCurrentValue();
                GoBack();
            }));
        }

        /// <summary>
        /// Stops any test, copies the checked snapshots into VFResult, and only then starts the
        /// dataset save.
        /// </summary>
        protected virtual void DoDoneAction()
        {
            GoToStopTest(new Action(() =>
            {
                SaveCurrentResult();
                OnDataSaveAction();
            }));
        }

        /// <summary>
        /// The confirmation runs through BeginInvoke so the caller is not held while the dialog is
        /// open. The test is stopped and the wizard finished only when the user clicks OK.
        /// </summary>
        protected virtual void DoAbortAction()
        {
            Action abortAction = new Action(() =>
            {
                if (Context.UIFrame.ShowMessageBox(Rs.Message_Abort, Rs.Caption_Abort, MessageBoxButton.OKCancel, MessageBoxImage.Exclamation) == MessageBoxResult.OK)
                {
                    GoToStopTest(new Action(() =>
                    {
                        ResetCurrentValue();
                        Finish();
                    }));
                }
            });

            abortAction.BeginInvoke(null, null);
        }

        #region Excute Repeat Test

        /// <summary>
        /// Created on first access and wired to the three methods below.
        /// </summary>
        internal ExecuteRepeatActionWorker executeRepeatTestWorker;

        internal ExecuteRepeatActionWorker ExecuteRepeatTestWorker
        {
            get
            {
                if (executeRepeatTestWorker == null)
                {
                    // The worker calls InitializeWriteSettingValue once to start,
                    // WriteSetttingValue for each run and OnWriteSettingValueCompleted at the end.
                    executeRepeatTestWorker = new ExecuteRepeatActionWorker(Context)
                    {
                        InitializeRepeatAction = InitializeWriteSettingValue,
                        ExecuteRepeatActionOneTime = WriteSetttingValue,
                        RepeatTestWorkerCompleted = OnWriteSettingValueCompleted
                    };
                }
                return executeRepeatTestWorker;
            }
        }

        /// <summary>
        /// Saves the checked snapshots, not the display data, so edits that were never checked are
        /// not saved.
        /// </summary>
        private void SaveCurrentResult()
        {
            //Deep copy the checked results.
            StatusOutputItemResult resultOpen = new StatusOutputItemResult();
            resultOpen = (StatusOutputItemResult)SericalizedHelper.Desericalized(SericalizedHelper.Sericalized(this.currentCheckedOpenResult));
            vfResult.SOResultOpen = resultOpen;
            StatusOutputItemResult resultClose = new StatusOutputItemResult();
            resultClose = (StatusOutputItemResult)SericalizedHelper.Desericalized(SericalizedHelper.Sericalized(this.currentCheckedCloseResult));
            vfResult.SOResultClose = resultClose;
        }

        private void ResetCurrentValue()
        {
            CurrentSOResult = null;
        }

        /// <summary>
        /// Created by InitializeWriteSettingValue. SetDeviceToStopTest uses it without a null
        /// check, so the worker must have been initialized first.
        /// </summary>
        private StatusOutputSequence soSequence;
        /// <summary>
        /// Set when the function closes while the worker runs. It decides whether the close-app
        /// error message is used.
        /// </summary>
        private bool functionClose;

        private void InitializeWriteSettingValue()
        {
            soSequence = new StatusOutputSequence(Context);
            Context.IsBusy = true;
            // Closing the function during the worker marks the close and cancels the worker.
            Context.FunctionClosing = (sc, ec) =>
            {
                functionClose = true;
                ExecuteRepeatTestWorker.CancelWorker();
            };
        }

        /// <summary>
        /// Maps the sequence outcome to the worker callback: True is success, while Cancel and any
        /// other result count as failure.
        /// </summary>
        private void WriteSetttingValue(Action<RepeatActionEventArgs> callback)
        {
            if (soSequence != null)
            {
                // The handler is installed before the sequence starts, so its completion is not
                // missed.
                soSequence.ReadWriteSequenceCompleted = (s1, e1) =>
                {
                    bool cancelled = false;
                    Context.EndUIBusy();
                    if (e1.Result == SequenceResultType.True)
                    {
                        cancelled = false;
                    }
                    else if (e1.Result == SequenceResultType.Cancel)
                    {
                        cancelled = true;
                    }
                    else
                    {
                        cancelled = true;
                    }
                    // The argument is true on success.
                    callback(new RepeatActionEventArgs(!cancelled));
                };
                if (CurrentSOResult != null)
                {
                    if (CurrentSOResult.Name.Equals(Rs.Label_Open))
                    {
                        soSequence.OPenTest();
                        Context.StartUIBusy();
                    }
                    else if (CurrentSOResult.Name.Equals(Rs.Label_Close))
                    {
                        soSequence.CloseTest();
                        Context.StartUIBusy();
                    }
                }
            }
            else
            {
                // With no sequence, the run reports failure immediately.
                callback(new RepeatActionEventArgs(false));
            }
        }

        /// <summary>
        /// Interrupts the device test. A False result shows a connection error, Cancel does nothing
        /// more, and any other result runs the callback. IsBusy is cleared in all three cases.
        /// </summary>
        private void SetDeviceToStopTest(Action callback)
        {
            Context.StartUIBusy();
            Context.IsBusy = true;
            // Starts from the field, so a close that cancelled the worker is kept; a close during
            // the stop sequence is recorded only for this callback.
            bool functionClose = this.functionClose;
            Context.FunctionClosing = (sc, ec) =>
            {
                functionClose = true;
            };
            // Replaces the handler set by WriteSetttingValue, so the interrupt's completion is
            // routed here.
            soSequence.ReadWriteSequenceCompleted = (s1, e1) =>
            {
                Context.EndUIBusy();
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
                Context.IsBusy = false;
            };
            // Started last, after both handlers are in place.
            soSequence.InterruptSOTest();
        }

        /// <summary>
        /// A cancelled completion takes the stop path and runs the action saved by GoToStopTest.
        /// Any other completion ends busy and shows a connection error.
        /// </summary>
        private void OnWriteSettingValueCompleted(RepeatActionResultArgs args)
        {
            if(args.Cancelled)
            {
                SetDeviceToStopTest(OnTestStopped);
                return;
            }

            Context.IsBusy = false;
            if (functionClose)
            {
                ConnectionErrorMessageUtility.ShowExceptionProcessCloseApp(Context);
            }
            else
            {
                ConnectionErrorMessageUtility.ShowExceptionProcess(Context, this.Wizard);
            }
        }

        /// <summary>
        /// If the worker is busy, the action is saved and the worker cancelled, and the action runs
        /// later from SetDeviceToStopTest. Otherwise the action runs at once. Only one saved action
        /// is kept, so a second call while busy replaces the first.
        /// </summary>
        private void GoToStopTest(Action callback)
        {
            if (ExecuteRepeatTestWorker.IsWorkerBusy())
            {
                OnTestStopped = callback;
                ExecuteRepeatTestWorker.CancelWorker();
            }
            else
            {
                if (callback != null)
                {
                    callback();
                }
            }
        }

        private Action OnTestStopped;
        #endregion
    }
}
