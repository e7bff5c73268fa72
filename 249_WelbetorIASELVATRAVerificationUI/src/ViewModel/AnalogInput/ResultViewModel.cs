/*
 * Backs the result step of the analog input wizard. The user triggers a device read, and the
 * measured value is put into a display copy of the shared analog input result and evaluated. Done
 * writes the checked result back into Context.VFResult before the data save. Three objects are
 * kept apart: DisResult.ResultData for editing and display, currentCheckedResult as the last
 * evaluated snapshot, and vfResult.AIResult as the shared one. Each is produced by a round trip
 * through SericalizedHelper. OnRefreshCheckDoneButton recomputes the Check and Done states when
 * the page is entered, when a check completes or when InputValue changes.
 */
using System.ComponentModel;
using System.Windows.Input;
using Welbetor.IA.WPF.Toolkit.MVVM.Commands;
using Welbetor.IA.WPF.Toolkit.Navigation;
using Welbetor.IA.SELVATRA.Verification.Datatypes;
using Welbetor.IA.SELVATRA.Verification.UI.Model;
using Welbetor.IA.SELVATRA.Verification.UI.ResultModel;
using Welbetor.IA.SELVATRA.Verification.UI.Utility;

namespace Welbetor.IA.SELVATRA.Verification.UI.ViewModel.AnalogInput
{
    public class ResultViewModel : BaseResultViewModel
    {
        #region Constructor
        public ResultViewModel(Wizard wizard, int id)
            :
            base(wizard, id)
        {
        }

        #endregion

        #region InvokeCustomAction

        public override void InvokeCustomAction(int actionId)
        {
            switch (actionId)
            {
                case (int)CustomActionIds.Back:
                    this.GoBack();
                    break;
                case (int)CustomActionIds.Done:
                    // Saving first means OnDataSaveAction runs with the new AIResult already in
                    // place.
                    SaveCurrentResult();
                    OnDataSaveAction();
                    break;
                case (int)CustomActionIds.Abort:
                    this.Cancel();
                    break;
                default:
                    base.InvokeCustomAction(actionId);
                    break;
            }
        }

        #endregion

        #region Check
        public override string Name
        {
            get { return Resources.Resources.Label_Page_Step_Testing; }
        }

        public override string Header
        {
            get
            {
                return string.Format("{0}({1})", Resources.Resources.Label_Enhanced_AI, Testing);
            }
        }

        public override void OnNext(IWizardPage from)
        {
            base.OnNext(from);
            // Seeds currentCheckedResult from the shared result, so if that result is already not
            // Blank, Done can be enabled before any new check.
            var aiRes = new AnalogInputItemResult();
            aiRes = (AnalogInputItemResult)SericalizedHelper.Desericalized(
                SericalizedHelper.Sericalized(vfResult.AIResult));
            currentCheckedResult = aiRes;
            OnRefreshCheckDoneButton();
        }


        bool isAIValueEditedNoErr = false;
        public bool IsAIValueEditedNoErr
        {
            get
            {
                return isAIValueEditedNoErr;
            }
            set
            {
                isAIValueEditedNoErr = value;
                this.AsyncRaisePropertyChanged("IsAIValueEditedNoErr");
            }
        }

        bool isAIValueEdited = false;

        void IsSettingValueEditedNoErr()
        {
            // isAIValueEdited is true when IsEqual, given a tolerance argument of 0.001, reports
            // that SettingValue and PreviousValue differ. IsAIValueEditedNoErr also requires no
            // input error and a non-Blank result.
            isAIValueEdited = !this.IsEqual(DisResult.ResultData.SettingValue, DisResult.ResultData.PreviousValue, 0.001);
            this.IsAIValueEditedNoErr = !DisResult.HasError && isAIValueEdited && (DisResult.ResultData.Result != VerificationResults.Blank);
        }

        private AnalogInputItemResult currentCheckedResult = new AnalogInputItemResult();
        private bool isCheckButtonEnable = true;


        private bool IsDoneButtonEnable()
        {
            // Done needs a non-Blank checked result and an unedited setting. Example: a checked
            // result that is not Blank, with SettingValue equal to PreviousValue, enables Done,
            // while an edited setting disables it.
            bool isEnable = false;
            if (currentCheckedResult.Result != VerificationResults.Blank
                && !isAIValueEdited)
            {
                isEnable = true;
            }
            return isEnable;
        }

        private bool HasInputError()
        {
            return DisResult.HasError;
        }

        private VFResult vfResult { get { return Context.VFResult; } }

        private AnalogInputDisplayResult disResult;
        public AnalogInputDisplayResult DisResult
        {
            get
            {
                // Built and subscribed once per view model on first read; later OnNext calls do
                // not reload it from AIResult.
                if (disResult == null)
                {
                    disResult = new AnalogInputDisplayResult();
                    var aiRes = new AnalogInputItemResult();
                    aiRes = (AnalogInputItemResult)SericalizedHelper.Desericalized(
                        SericalizedHelper.Sericalized(vfResult.AIResult));
                    disResult.ResultData = aiRes;
                    disResult.PropertyChanged += OnDisplayAIPropertyChanged;
                }
                return disResult;
            }
        }

        void OnDisplayAIPropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            // Only InputValue changes trigger a refresh; other property changes of the display
            // result are ignored.
            if (e.PropertyName== "InputValue")
            {
                this.OnRefreshCheckDoneButton();
            }
        }

        public bool IsCheckButtonEnable
        {
            get
            {
                return isCheckButtonEnable;
            }
            set
            {
                isCheckButtonEnable = value;
                this.RaisePropertyChanged("IsCheckButtonEnable");
            }
        }

        #endregion

        private void OnRefreshDoneButton()
        {
            this.EnableDisableButton(CustomActionIds.Done, IsDoneButtonEnable());
        }

        private void OnRefreshCheckDoneButton()
        {
            // Must run first, since IsDoneButtonEnable reads the isAIValueEdited flag this call
            // sets.
            IsSettingValueEditedNoErr();
            IsCheckButtonEnable = !HasInputError();
            this.EnableDisableButton(CustomActionIds.Done, IsDoneButtonEnable() && !HasInputError());
            this.RaiseFunctionChanged();
        }

        #region Check_Command
        private RelayCommand checkCommand;
        public ICommand CheckCommand
        {
            get
            {
                if (this.checkCommand == null)
                {
                    this.checkCommand = new RelayCommand(p => this.OncheckCommand(p), p => this.OnCancheckCommandd(p));
                }
                return this.checkCommand;
            }
        }
        private bool OnCancheckCommandd(object p)
        {
            return IsCheckButtonEnable;
        }


        AnalogInputSequence aiSequence;
        private void OncheckCommand(object p)
        {
            Context.StartUIBusy();
            // A new sequence is made on each click and FunctionClosing is replaced, so only the
            // latest check sets its own local closing flag.
            aiSequence = new AnalogInputSequence(this.Context);
            Context.IsBusy = true;
            var functionClose = false;
            Context.FunctionClosing = (sc, ec) =>
            {
                functionClose = true;
            };
            // Subscribed before ReadAIValue starts, so a completion raised during that call is not
            // missed.
            aiSequence.ReadWriteSequenceCompleted += (s1, e1) =>
            {
                Context.EndUIBusy();
                if (e1.Result == SequenceResultType.True)
                {
                    if (!DisResult.HasError)
                    {
                        // The measured value is taken from the shared result, not from the event
                        // arguments.
                        DisResult.ResultData.MeasuredValue = vfResult.AIResult.MeasuredValue;
                        DisResult.CalculateResult();
                        var aiRes = new AnalogInputItemResult();
                        aiRes = (AnalogInputItemResult)SericalizedHelper.Desericalized(
                            SericalizedHelper.Sericalized(DisResult.ResultData));
                        currentCheckedResult = aiRes;
                        OnRefreshCheckDoneButton();
                        // This call enables Done after the refresh, whatever the refresh computed.
                        EnableDisableButton(CustomActionIds.Done, true);
                    }
                }
                else if (functionClose)
                {
                    //device power off or disconnect
                    ConnectionErrorMessageUtility.ShowExceptionProcessCloseApp(Context);
                }
                else
                {
                    ConnectionErrorMessageUtility.ShowExceptionProcess(Context, Wizard);
                }
                // Reached on every branch, including a True result with an input error, where
                // nothing else changes.
                Context.IsBusy = false;
            };

            aiSequence.ReadAIValue();
        }
        #endregion

        #region Save

        private void SaveCurrentResult()
        {
            var aiRes = new AnalogInputItemResult();
            aiRes = (AnalogInputItemResult)SericalizedHelper.Desericalized(
            SericalizedHelper.Sericalized(currentCheckedResult));
            // Replaces the shared AIResult with the round-tripped snapshot of the last check.
            vfResult.AIResult = aiRes;
        }


        #endregion


    }
}
