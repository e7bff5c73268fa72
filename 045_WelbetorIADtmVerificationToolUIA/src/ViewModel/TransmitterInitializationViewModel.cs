/*
 * Backs a wizard page where a transmitter's analog-output verification is prepared. The user can
 * edit the span value or read it from the device, mark the verification as not applicable, or
 * start a device sequence that leads on to the next wizard step. TransmitterGroupModel keeps no
 * result data of its own: it reads and writes Transmitter1VerificationResult on the shared
 * VerificationToolResult.Instance. The page view model creates one group model on first use and
 * passes itself in, and the group model then calls back into it through IsStartAO, HasError,
 * RefreshButton and GoNextPage. Both commands are enabled only while the page's IsStartAO and
 * HasError are false, and each device call starts the busy state before it begins and ends it in
 * every completion branch.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Welbetor.IA.WPF.Toolkit.Navigation;
using System.Windows;
using System.Windows.Input;
using Welbetor.IA.VerificationTool.UI;
using Welbetor.IA.VerificationTool.UI.ResultModel;
using Welbetor.IA.WPF.Toolkit.MVVM;
using Welbetor.IA.VerificationTool.Datatypes;
using Welbetor.IA.VerificationTool.Resources;
using Welbetor.IA.WPF.Toolkit.MVVM.Commands;
using Fdt.Dtm.CommonComponent.Contract;
using Welbetor.IA.VerificationTool.UI.Model;
using Welbetor.IA.VerificationTool.UI.ViewModel;

namespace Welbetor.IA.Dtm.VerificationTool.UI.AXG.HART.ViewModel
{
    public class TransmitterGroupModel : DataErrorInfoObject
    {
        /// <summary>
        /// Cached wrapper list that is rebuilt on every DisplayResults read and reset to null when
        /// CheckedNA changes. HasError and OnSpanValueChanged work only on this last-built list.
        /// </summary>
        List<TransmistterVerificationDisplayResult> displayResults;

        /// <summary>
        /// Holds the last value assigned through CheckedNA. The CheckedNA getter reads IsNA from
        /// the shared result instead.
        /// </summary>
        public bool checkedNA;

        /// <summary>
        /// The Results list that was saved when NA was checked, so that unchecking NA can restore
        /// it. While it is still null, unchecking creates a fresh Unverified set.
        /// </summary>
        List<AnalogOutputItemResult> currentResults;
        /// <summary>
        /// Text form of the span. The getter overwrites it with the formatted shared value, and the
        /// setter parses this previous text before it stores the new text.
        /// </summary>
        string spanValue;

        /// <summary>
        /// Get the <see cref="T:AOTypes"/>.
        /// </summary>
        public AOTypes AOType { get; private set; }
        /// <summary>
        /// Get the TransmitterInitializationViewModel.
        /// </summary>
        public TransmitterInitializationViewModel ViewModel { get; private set; }
        /// <summary>
        /// Initializes a new instance of the <see cref="TransmitterGroupModel"/> class.
        /// </summary>
        /// <param name="type">The <see cref="T:AOTypes"/>.</param>
        /// <param name="viewModel">The <see cref="T:TransmitterInitializationViewModel"/>.</param>
        public TransmitterGroupModel(AOTypes type, TransmitterInitializationViewModel viewModel)
        {
            this.AOType = type;
            this.ViewModel = viewModel;
        }
        /// <summary>
        /// Get or set the <see cref="T:TransmitterVerificationResult"/>.
        /// </summary>
        private TransmitterVerificationResult TransmitterResult
        {
            get
            {
                // Every instance reads and writes the same Transmitter1 result on the singleton,
                // and AOType is not used to pick it.
                return VerificationToolResult.Instance.Transmitter1VerificationResult;
            }
            set
            {
                VerificationToolResult.Instance.Transmitter1VerificationResult = value;
            }
        }

        private VerificationToolResult VerificationResult
        {
            get
            {
                return VerificationToolResult.Instance;
            }
        }
        /// <summary>
        /// Get the <see cref="T:TransmistterVerificationDisplayResult"/>.
        /// </summary>
        public List<TransmistterVerificationDisplayResult> DisplayResults
        {
            get
            {
                // Each read wraps every shared result item in a new display object with the
                // current SpanValue and replaces the cache. Any error state held by earlier
                // wrappers is therefore dropped.
                displayResults = TransmitterResult.Results.Select(item => new TransmistterVerificationDisplayResult() { ResultData = item, SpanValue = TransmitterResult.SpanValue }).ToList();
                return displayResults;
            }
        }

        /// <summary>
        /// Similar with DataErrorInfoObject property HasError.
        /// </summary>
        public override bool HasError
        {
            get
            {
                bool displayResultHasError = false;
                // Only checks wrappers from the most recent DisplayResults read. After an NA
                // toggle the cache is null, so only base errors count until the view reads
                // DisplayResults again.
                if (displayResults != null && displayResults.Count > 0)
                {
                    foreach (var item in displayResults)
                    {
                        if (item.HasError)
                        {
                            displayResultHasError = true;
                            break;
                        }
                    }
                }
                return base.HasError || displayResultHasError;
            }
        }

        /// <summary>
        /// Five rows at set points 0, 25, 50, 75 and 100, each marked NA and stamped with the
        /// current time. They replace the real results while NA is checked.
        /// </summary>
        private List<AnalogOutputItemResult> CreateVerificationResultNA()
        {
            return new List<AnalogOutputItemResult>()
            {
                new AnalogOutputItemResult{Name = Resources.Tramsmitter_Result_Name_0, SettingValue = 0, Result = VerificationResults.NA, LastTime = DateTime.Now },
                new AnalogOutputItemResult{Name = Resources.Tramsmitter_Result_Name_25, SettingValue = 25,  Result = VerificationResults.NA, LastTime = DateTime.Now },
                new AnalogOutputItemResult{Name = Resources.Tramsmitter_Result_Name_50, SettingValue = 50,  Result = VerificationResults.NA, LastTime = DateTime.Now },
                new AnalogOutputItemResult{Name = Resources.Tramsmitter_Result_Name_75, SettingValue = 75,  Result = VerificationResults.NA, LastTime = DateTime.Now },
                new AnalogOutputItemResult{Name = Resources.Tramsmitter_Result_Name_100, SettingValue = 100,  Result = VerificationResults.NA, LastTime = DateTime.Now },
            };
        }
        /// <summary>
        /// The same five set points marked Unverified with no LastTime. This set is used when NA is
        /// cleared and no saved list exists.
        /// </summary>
        private List<AnalogOutputItemResult> CreateInitializeVerificationResult()
        {
            List<AnalogOutputItemResult> item = null;
            item = new List<AnalogOutputItemResult>()
            {
                new AnalogOutputItemResult{Name = Resources.Tramsmitter_Result_Name_0, SettingValue = 0, Result = VerificationResults.Unverified},
                new AnalogOutputItemResult{Name = Resources.Tramsmitter_Result_Name_25, SettingValue = 25,  Result = VerificationResults.Unverified },
                new AnalogOutputItemResult{Name = Resources.Tramsmitter_Result_Name_50, SettingValue = 50,  Result = VerificationResults.Unverified},
                new AnalogOutputItemResult{Name = Resources.Tramsmitter_Result_Name_75, SettingValue = 75,  Result = VerificationResults.Unverified},
                new AnalogOutputItemResult{Name = Resources.Tramsmitter_Result_Name_100, SettingValue = 100,  Result = VerificationResults.Unverified},
            };
            return item;
        }
        /// <summary>
        /// Get or set a value indicating whether the verification is not applicable.
        /// </summary>
        public bool CheckedNA
        {
            get
            {
                return TransmitterResult.IsNA;
            }
            set
            {
                // The steps run in this order on purpose. The field is stored, the cache is
                // cleared, the results are swapped, and only then is DisplayResults raised, so
                // that the binding rebuilds its wrappers from the swapped list.
                checkedNA = value;
                displayResults = null;
                OnCheckedNAChanged();
                base.RaisePropertyChanged("DisplayResults");
                base.RaisePropertyChanged("CheckedNA");
                // CanExecute for both commands depends on CheckedNA, so WPF is asked to re-query
                // them.
                CommandManager.InvalidateRequerySuggested();
            }
        }
        /// <summary>
        /// Occurs when checked NA is changed.
        /// </summary>
        private void OnCheckedNAChanged()
        {
            // IsNA is written first so the CheckedNA getter already returns the new value when the
            // notifications are raised.
            this.TransmitterResult.IsNA = checkedNA;
            if (checkedNA)
            {
                // Keeps the live list, which may hold measured results, so that unchecking NA puts
                // it back.
                this.currentResults = this.TransmitterResult.Results;
                this.TransmitterResult.Results = CreateVerificationResultNA();
                displayResults = null;
            }
            else
            {

                if (this.currentResults != null)
                {
                    this.TransmitterResult.Results = this.currentResults;
                    displayResults = null;
                }
                else
                {
                    this.TransmitterResult.Results = CreateInitializeVerificationResult();
                    displayResults = null;
                }
            }
        }
        /// <summary>
        /// Get or set the span value.
        /// </summary>
        public string SpanValue
        {
            get
            {
                // Formats the shared value to two decimals in the current culture, so for example
                // 12.5 becomes "12.50".
                spanValue = TransmitterResult.SpanValue.ToString("F2");
                return spanValue;
            }
            set
            {

                double doubleSpanValue = 0;
                // This parses the previous text held in the field, not the incoming value. If the
                // previous text parses, the new input is stored only when it differs from the
                // rounded previous value by 0.005 or more. For example, previous "12.50" with
                // input "12.503" gives 0.003, so nothing is stored. Input "12.51" gives 0.01, so
                // it is stored and pushed to the wrappers.
                if (double.TryParse(spanValue, out doubleSpanValue))
                {
                    doubleSpanValue = Math.Round(doubleSpanValue, 2, MidpointRounding.AwayFromZero);
                    spanValue = value;
                    float inputSpanValue = 0f;
                    if (float.TryParse(value, out inputSpanValue))
                    {
                        // The error is cleared before the comparison, so a valid entry removes an
                        // earlier parse error even when the value is not stored.
                        this.RemoveDataError("SpanValue");
                        double difference = Math.Abs(doubleSpanValue - inputSpanValue);
                        difference = Math.Round(difference, 4);
                        if (difference >= 0.005)
                        {
                            this.TransmitterResult.SpanValue = inputSpanValue;
                            this.RemoveDataError("SpanValue");
                            OnSpanValueChanged(inputSpanValue);
                        }
                    }
                    else
                    {
                        // This error is keyed on SpanValue and raises base.HasError. Through the
                        // page's HasError it then disables Start, ReadSpanValue and Back.
                        this.AddDataError("SpanValue", "Please input a float value.");
                    }
                }
                else
                {
                    // The previous text did not parse, for example after an invalid entry, so any
                    // float input is stored without the 0.005 comparison.
                    spanValue = value;
                    float inputSpanValue = 0f;
                    if (float.TryParse(value, out inputSpanValue))
                    {
                        TransmitterResult.SpanValue = inputSpanValue;
                        this.RemoveDataError("SpanValue");
                        OnSpanValueChanged(inputSpanValue);
                    }
                    else
                    {
                        this.AddDataError("SpanValue", "Please input a float value.");
                    }
                }
                // These run on every branch, so the binding re-reads the formatted value and the
                // Back button follows the current error state.
                base.RaisePropertyChanged("SpanValue");
                this.ViewModel.RefreshButton();
            }
        }
        /// <summary>
        /// Occurs when span value is changed.
        /// </summary>
        /// <param name="spanValue">The span value.</param>
        private void OnSpanValueChanged(float spanValue)
        {
            // Only the wrappers in the cached list are updated here. A later DisplayResults read
            // builds new wrappers from TransmitterResult.SpanValue.
            foreach (var item in displayResults)
            {
                item.StrSpanValue = spanValue.ToString();
            }
        }
        /// <summary>
        /// Get the start command.
        /// </summary>
        public ICommand StartCommand
        {
            get
            {
                // The command is created once and the same instance is returned afterwards.
                if (startCommand == null)
                {
                    startCommand = new RelayCommand((parameter) => OnStartCommand(parameter), (p) => OnCanStartCommand(p));
                }
                return startCommand;
            }
        }

        private RelayCommand startCommand;

        private TransmitterSequence transmitterSequence;

        public FunctionContext FunctionContext
        {
            get { return FunctionContext.Instance; }
        }
        /// <summary>
        /// Contains the business logic of the start command.
        /// </summary>
        /// <param name="parameter">The parameter.</param>
        private void OnStartCommand(object parameter)
        {
            // Busy is started here, and each result branch of the callbacks below ends it.
            FunctionContext.StartBusy();
            // The device sequence runs only after write protection has been released successfully.
            FunctionContext.WriteProtect.ReleaseWriteProtect((isReleased) =>
            {
                if (isReleased.Result == SequenceResultType.Success)
                {
                    // Setting this disables both commands and, through RefreshButton in the
                    // setter, the Back action while the sequence runs.
                    this.ViewModel.IsStartAO = true;
                    transmitterSequence = new TransmitterSequence();
                    // The completion handler is attached before the sequence is started below, so
                    // that its result is handled.
                    transmitterSequence.InitialReadWriteSequenceCompleted = (s, e) =>
                    {
                        // Busy and IsStartAO are reset first, whatever the result.
                        FunctionContext.EndBusy();
                        this.ViewModel.IsStartAO = false;
                        // On success the wizard advances. On cancel the page simply stays. Any
                        // other result goes to error handling.
                        if (e.Result.Result == SequenceResultType.Success)
                        {
                            this.ViewModel.GoNextPage(AOType);
                        }
                        else if (e.Result.Result == SequenceResultType.Cancel)
                        {
                            return;
                        }
                        else
                        {
                            // IsOnlyReaded decides between returning to the initial UI and
                            // checking whether to close the tool.
                            if (e.Result.IsOnlyReaded)
                            {
                                ConnectionErrorMessageUtility.ReturnInitailezedUI();
                            }
                            else
                            {
                                ConnectionErrorMessageUtility.CheckAndCloseVerificationTool();
                            }
                        }
                    };
                    transmitterSequence.ProcessParameterAdvancesetting();
                }
                else if (isReleased.Result == SequenceResultType.Cancel)
                {
                    // On a cancelled release the state is reset without showing a message.
                    this.ViewModel.IsStartAO = false;
                    FunctionContext.EndBusy();
                }
                else
                {
                    this.ViewModel.IsStartAO = false;
                    FunctionContext.EndBusy();
                    // The same IsOnlyReaded split as in the sequence failure path.
                    if (isReleased.IsOnlyReaded)
                    {
                        ConnectionErrorMessageUtility.ReturnInitailezedUI();
                    }
                    else
                    {
                        ConnectionErrorMessageUtility.CheckAndCloseVerificationTool();
                    }
                }
            });

        }
        /// <summary>
        /// Contains the enable logic of the start command.
        /// </summary>
        /// <param name="parameter">The parameter.</param>
        /// <returns>Returns true if the start command can execute, otherwise returns false.</returns>
        private bool OnCanStartCommand(object parameter)
        {
            // Start is enabled only when the verification is not NA, no sequence is running and
            // the page has no errors, including span text errors and errors in the cached
            // wrappers.
            return !CheckedNA && !this.ViewModel.IsStartAO && !this.ViewModel.HasError;
        }

        /// <summary>
        /// Get the read span value command.
        /// </summary>
        public ICommand ReadSpanValueCommand
        {
            get
            {
                if (readSpanValueCommand == null)
                {
                    readSpanValueCommand = new RelayCommand((parameter) => OReadSpanValueCommand(parameter), (p) => OnCanReadSpanValueCommand(p));
                }
                return readSpanValueCommand;
            }
        }

        private RelayCommand readSpanValueCommand;
        private void OReadSpanValueCommand(object parameter)
        {
            FunctionContext.StartBusy();
            // This replaces any earlier sequence in the field. The completion handler reads the
            // span from this same instance.
            transmitterSequence = new TransmitterSequence();
            transmitterSequence.ReadWriteSequenceCompleted = (s, e) =>
            {
                FunctionContext.EndBusy();
                // IsStartAO is cleared here even though this command does not set it.
                this.ViewModel.IsStartAO = false;
                if (e.Result == SequenceResultType.Success)
                {
                    // The device value is written to the shared result first. It is kept even when
                    // the SpanValue setter below finds the text within 0.005 of the previous text
                    // and skips storing.
                    VerificationResult.Transmitter1VerificationResult.SpanValue = transmitterSequence.GetVelocityCheckValue();
                    this.SpanValue = VerificationResult.Transmitter1VerificationResult.SpanValue.ToString("F2");
                    base.RaisePropertyChanged("SpanValue");
                    this.ViewModel.RefreshButton();
                }
                else if (e.Result == SequenceResultType.Cancel)
                {

                }
                else
                {
                    // Any non-cancel failure here returns to the initial UI, without the
                    // IsOnlyReaded check used by Start.
                    ConnectionErrorMessageUtility.ReturnInitailezedUI();
                }

            };
            transmitterSequence.ReadSpanValueAgain();
        }
        /// <summary>
        /// Contains the enable logic of read span value command.
        /// </summary>
        /// <param name="parameter">The parameter.</param>
        /// <returns>Returns true if the read span value command can execute, otherwise returns false.</returns>
        private bool OnCanReadSpanValueCommand(object parameter)
        {
            // Uses the same enable rule as the Start command.
            return !CheckedNA && !this.ViewModel.IsStartAO && !this.ViewModel.HasError;
        }
    }

    public class TransmitterInitializationViewModel : EnhancedWizardPage
    {
        /// <summary>
        /// Get the <see cref="T:TransmitterGroupModel"/>.
        /// </summary>
        public TransmitterGroupModel TransmitterAO1
        {
            get
            {
                // Created once, with AOTypes.Transmitter1_Ctem and this page as its owner.
                if (transmitterAO1 == null)
                {
                    transmitterAO1 = new TransmitterGroupModel(AOTypes.Transmitter1_Ctem, this);
                }
                return transmitterAO1;
            }
        }

        /// <summary>
        /// Get the bool value if has error in all.
        /// </summary>
        public override bool HasError
        {
            // Combines the page's own errors with the group model's span and display-result
            // errors. RefreshButton and both commands rely on this value.
            get { return base.HasError || this.TransmitterAO1.HasError; }
        }

        private TransmitterGroupModel transmitterAO1;
        private bool isStartAO;
        /// <summary>
        /// Get or set a value indicating whether start transmitter AO is started.
        /// </summary>
        public bool IsStartAO
        {
            get { return isStartAO; }
            set
            {
                // Every assignment refreshes the Back button and notifies the view, even when the
                // value is unchanged.
                isStartAO = value;
                base.RaisePropertyChanged("IsStartAO");
                this.RefreshButton();
            }
        }
        /// <summary>
        /// Initializes a new instance of the <see cref="TransmitterInitializationViewModel"/> class.
        /// </summary>
        /// <param name="wizard">The <see cref="T:Wizard"/>.</param>
        /// <param name="id">The id.</param>
        public TransmitterInitializationViewModel(Wizard wizard, int id)
              : base(wizard, id)
        {
            // The ID given here is the key that RefreshButton uses to find the Back action.
            this.specificActions = new List<YApplicationSpecificActionItemCustom>(){ 
                    new YApplicationSpecificActionItemCustom((int)CustomActionIds.Back, Resources.Label_Back, Resources.Label_Back, true, true)          
                };
        }
        /// <summary>
        /// To go next page.
        /// </summary>
        /// <param name="aoType"></param>
        public void GoNextPage(AOTypes aoType)
        {
            // The target step always comes from VerificationSteps.TransmitterAO1.
            this.Wizard.GoNext((int)VerificationSteps.TransmitterAO1);
        }
        /// <summary>
        /// Refresh the user interface for buttons' state.
        /// </summary>
        public void RefreshButton()
        {
            // Looks up the Back action by the ID set in the constructor. If it is not found, only
            // the change notification below runs.
            var backAction = specificActions.Find(item => item.ID == (int)CustomActionIds.Back);
            if (backAction != null)
            {
                // Back is enabled only while no sequence is running and the page has no errors.
                backAction.Enabled = !this.IsStartAO && !this.HasError;
            }
            this.RaiseFunctionChanged();
        }
    }
}
