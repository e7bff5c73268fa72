/*
 * Drives the wizard's initialization page. On Next, it either resets the shared verification
 * result and reads the device configuration into it, or restores the data tamper-proof selection
 * from the stored result. The summary properties and the Enhanced, StandardResults and
 * StandardStatusResults lists are rebuilt from VerificationToolResult.Instance on every read. Each
 * Enhanced entry carries the action that moves the wizard to that check's pages. The busy display
 * starts before each device read, rollback or dataset save and ends in their completion callbacks.
 * The tamper-proof commands set IsDataTamperProof on the shared result, save it to the dataset and
 * raise IsNoDataTamperProof so bindings re-read it.
 */
using System.Collections.Generic;
using Welbetor.IA.VerificationTool.UI.ViewModel;
using System.Windows.Input;
using Welbetor.IA.WPF.Toolkit.MVVM.Commands;
using Welbetor.IA.WPF.Toolkit.Navigation;
using Welbetor.IA.VerificationTool.Datatypes;
using Welbetor.IA.VerificationTool.UI.Model;
using System;
using System.Windows;
using Welbetor.IA.VerificationTool.Resources;

namespace Welbetor.IA.Dtm.VerificationTool.UI.AXG.HART.ViewModel
{
    public class InitializationViewModel : WizardPageBase
    {
        // Model Reference
        private GeneralEnhancedVerificationSequence generalSequence;
        /// <summary>
        /// Replaced with a new instance before every dataset save, so it only refers to the most
        /// recent save.
        /// </summary>
        private VerificationResultsAccess resultAccess;

        //Private Variables
        private object content;

        /// <summary>
        /// Created on first read of StartStandardCommand and reused afterwards.
        /// </summary>
        private RelayCommand startStandardCommand;

        private RelayCommand onSelectOnCommand;
        private RelayCommand onSelectOffCommand;

        /// <summary>
        /// Starts as NAN, meaning neither ON nor OFF is selected until OnNext sets it.
        /// </summary>
        private DataTamperProof selectedDataTamperProof = DataTamperProof.NAN;

        private bool isLastDataTamperProof = false;

        /// <summary>
        /// The page's Content is the view model itself, so the page binds to its own properties.
        /// </summary>
        public InitializationViewModel(Wizard wizard, int id) : base(wizard, id) {
            Content = this;
        }

        // Last Verification Result
        private VerificationToolResult VerificationResult {
            get {
                // Reads the static instance on every access, so once OnNext replaces
                // VerificationToolResult.Instance, all later reads here see the new object.
                return VerificationToolResult.Instance;
            }
        }

        /// <summary>
        /// Event process when the button "Next" clicked.
        /// </summary>
        /// <param name="from"></param>
        public override void OnNext(IWizardPage from)
        {
            // The base handling runs first, then the data load option on the stored result chooses
            // between a fresh device read and restoring the saved tamper-proof state.
            base.OnNext(from);

            // Read Device Config Information
            if (VerificationResult.DataLoadOption == EnumDataLoadOptionType.ReadConfigData) {
                // Keep Last
                EnumFlowSensorType lastFlowSensorType = VerificationResult.FlowSensorType;
                // These three values are copied out because the next step replaces the whole
                // result object with a default one.
                EnumDataLoadOptionType lastDataLoadOption = VerificationResult.DataLoadOption;
                string lastRollBackFilePath = VerificationResult.RollBackFilePath;

                // Clear Result
                VerificationToolResult.Instance = new VerificationToolResult();

                // Load Keep Value
                VerificationResult.FlowSensorType = lastFlowSensorType;
                // Only these three values survive the reset. Every other field, including
                // IsDataTamperProof, starts at the new object's defaults before the device read
                // fills it.
                VerificationResult.DataLoadOption = lastDataLoadOption;
                VerificationResult.RollBackFilePath = lastRollBackFilePath;
                // The selection is forced to OFF after the reset. The raise that follows makes
                // IsNoDataTamperProof re-read from the new result object.
                SelectedDataTamperProof = DataTamperProof.OFF;
                RaisePropertyChanged("IsNoDataTamperProof");

                // Read Device Config Info
                ReadDeviceConfigInfo();
            }
            else {
                // Mirrors the stored flag into the ON/OFF selection. For example, a stored
                // IsDataTamperProof of true selects ON and sets IsLastDataTamperProof to true.
                if (VerificationResult.IsDataTamperProof) {
                    SelectedDataTamperProof = DataTamperProof.ON;
                }
                else {
                    SelectedDataTamperProof = DataTamperProof.OFF;
                }
                IsLastDataTamperProof = VerificationResult.IsDataTamperProof;

                RaisePropertyChanged("IsNoDataTamperProof");
            }
        }

        // Read Device Configuration
        private void ReadDeviceConfigInfo() {
            // Screen Busy
            FunctionContext.StartBusy();

            // Read Device Config Info
            generalSequence = new GeneralEnhancedVerificationSequence();
            // The completion handler is assigned before the read starts, so it is in place when
            // the sequence reports back.
            generalSequence.SequenceCompleted = (s, e) => {
                // On success the busy display is not ended here. It ends in the save callback, so
                // the screen stays busy until the dataset save reports. A failed save closes the
                // tool.
                if (e.Result) {
                    GetDeviceConfigInfoFromReadParemeter();

                    // Save results to Dataset
                    resultAccess = new VerificationResultsAccess();
                    resultAccess.SaveToDataset((result, message) => {
                        FunctionContext.EndBusy();
                        if (!result) {
                            ConnectionErrorMessageUtility.CloseVerificationTool();
                        }
                    });

                    // These notifications are raised right after the save is started, not after it
                    // completes, so the lists rebuild from the values just copied in.
                    RaisePropertyChanged("Enhanced");
                    RaisePropertyChanged("StandardResults");
                    RaisePropertyChanged("StandardStatusResults");
                }
                else {
                    // A failed read ends the busy display and closes the tool without copying
                    // anything into the result.
                    FunctionContext.EndBusy();

                    ConnectionErrorMessageUtility.CloseVerificationTool();
                }
            };
            generalSequence.ReadDeviceConfigInfo();
        }

        // Get Config Info From Read Parameters Sequence
        private void GetDeviceConfigInfoFromReadParemeter() {
            // Display Setup
            VerificationResult.IsDisplayIntalled = generalSequence.IsDisplayIntalled();
            // Each value is copied from the completed sequence into the shared result. Later
            // summary properties and Enhanced decide which checks to offer from these values.
            VerificationResult.AnalogInputType = generalSequence.GetIOTypAnalogInputType();
            VerificationResult.IsIOTypeAIValid = generalSequence.GetIOTypeAnalogInputValid();

            // Get IO Option
            VerificationResult.IsIOTypeAOValid = generalSequence.GetIOTypeAnalogOutputValid();
            // The pulse output value is cast to int and tested against zero. For example, 0 gives
            // false, and 1 or 2 gives true.
            VerificationResult.IsIOTypePlsValid = (int) generalSequence.GetIOTypePulseOutputValid() > 0;
            VerificationResult.AnalogOutput1Type = generalSequence.GetIOTypAnalogOutput1Type();
            VerificationResult.AnalogOutput2Type = generalSequence.GetIOTypAnalogOutput2Type();
            VerificationResult.IsIOTypeAO1Valid = generalSequence.GetIOTypeAO1Valid();
            VerificationResult.IsIOTypeAO2Valid = generalSequence.GetIOTypeAO2Valid();
            VerificationResult.PulseOutput1Type = generalSequence.GetIOTypePulseOutput1Type();
            VerificationResult.PulseOutput2Type = generalSequence.GetIOTypePulseOutput2Type();
            VerificationResult.PulseOutput1Valid = generalSequence.GetIOTypePulseOutput1Valid();
            VerificationResult.PulseOutput2Valid = generalSequence.GetIOTypePulseOutput2Valid();

            // Get Velocity Check Value
            VerificationResult.Transmitter1VerificationResult.SpanValue = generalSequence.GetVelocityCheckValue();

            // Get Transmitter Type
            VerificationResult.TransmitterType = generalSequence.GetTransmitterType();

            // Only the AXG1A and AXG4A transmitter types get a terminal message from the sequence.
            // Any other type gets an empty string.
            if (VerificationResult.TransmitterType == EnumTransmitterType.AXG1A)
            {
                VerificationResult.InputOutputTerminalMessage = generalSequence.GetAXG1AInputOutputTerminalMessage();
            } 
            else if (VerificationResult.TransmitterType == EnumTransmitterType.AXG4A)
            {
                VerificationResult.InputOutputTerminalMessage = generalSequence.GetAXG4AInputOutputTerminalMessage();
            }
            else
            {
                VerificationResult.InputOutputTerminalMessage = string.Empty;
            }

            // Set last, only after every value above has been copied.
            VerificationResult.IsInitializeSuccessed = true;
        }

        #region - Result Summary -

        /// <summary>
        /// Analog Output Summary
        /// </summary>
        public VerificationResult AnalogOutputVerificationResult
        {
            // Each summary property calls the matching total-result method on every read and keeps
            // nothing between reads.
            get
            {
                return VerificationResult.GetAnalogOutputToatalResult();
            }
        }

        /// <summary>
        /// Analog Input Summary
        /// </summary>
        public VerificationResult AnalogInputVerificationResult
        {
            get
            {
                return VerificationResult.GetAnalogInputToatalResult();
            }
        }

        /// <summary>
        /// PulseOutput Summary
        /// </summary>
        public VerificationResult PulseOutputVerificationResult
        {
            get
            {
                return VerificationResult.GetPulseOutputToatalResult();
            }
        }

        /// <summary>
        /// Transmitter Summary
        /// </summary>
        public VerificationResult TransmitterVerificationResult
        {
            get
            {
                return VerificationResult.GetTransmitterToatalResult();
            }
        }

        /// <summary>
        /// Insulation Summary
        /// </summary>
        public VerificationResult InsResistanceVerificationResult
        {
            get
            {
                return VerificationResult.GetInsResistanceToatalResult();
            }
        }

        /// <summary>
        /// Get/set for Enhanced collection
        /// </summary>
        public IList<EnhancedVerificationViewModel> Enhanced
        {
            // A new list is built on every read, in the fixed order analog output, pulse output,
            // analog input, transmitter, insulation, with each entry added only if its condition
            // holds. For example, a Coriolis sensor with AO valid, pulse invalid and AI valid
            // yields two entries: analog output, then analog input.
            get
            {
                var enhanced = new List<EnhancedVerificationViewModel>();

                #region Analog Output

                if (VerificationResult.IsIOTypeAOValid)
                {
                    enhanced.Add(new EnhancedVerificationViewModel
                    {
                        Name = AnalogOutputVerificationResult.Name,
                        Result = AnalogOutputVerificationResult.Result,
                        LastTime = GetDateTimeToString(AnalogOutputVerificationResult.Result, AnalogOutputVerificationResult.LastTime),
                        CommandAction = (p) =>
                        {
                            // The completion handler is set by assignment, so it replaces any
                            // handler set earlier. It is set before StartRollBackParameter runs.
                            FunctionContext.StartBusy();

                            RollBackManager.RollbackCompleted = (s, e) =>
                            {
                                FunctionContext.EndBusy();

                                // Success moves to the analog output setup page. Cancel only ends
                                // the busy display and stays on this page. Any other result closes
                                // the tool.
                                if (e.Result == SequenceResultType.Success)
                                {
                                    Wizard.GoNext((int)EnumPages.AC_OUTPUT_CALIBRATION_SETUP);
                                }
                                else if (e.Result == SequenceResultType.Cancel) 
                                {
                                }
                                else
                                {
                                    ConnectionErrorMessageUtility.CloseVerificationTool();
                                }
                            };

                            RollBackManager.StartRollBackParameter();
                        }
                    });
                }

                #endregion

                #region Pulse Output

                if (VerificationResult.IsIOTypePlsValid)
                {
                    enhanced.Add(new EnhancedVerificationViewModel
                    {
                        Name = PulseOutputVerificationResult.Name,
                        Result = PulseOutputVerificationResult.Result,
                        LastTime = GetDateTimeToString(PulseOutputVerificationResult.Result, PulseOutputVerificationResult.LastTime),
                        CommandAction = (p) =>
                        {
                            // The pulse output and analog input entries go straight to their pages
                            // without a rollback step.
                            Wizard.GoNext((int)EnumPages.PULSE_OUTPUT_CALIBRATION_SETUP);
                        }
                    });
                }

                #endregion

                #region Analog Input

                if (VerificationResult.IsIOTypeAIValid)
                {
                    enhanced.Add(new EnhancedVerificationViewModel
                    {
                        Name = AnalogInputVerificationResult.Name,
                        Result = AnalogInputVerificationResult.Result,
                        LastTime = GetDateTimeToString(AnalogInputVerificationResult.Result, AnalogInputVerificationResult.LastTime),
                        CommandAction = (p) =>
                        {
                            Wizard.GoNext((int)EnumPages.AC_INPUT_CALIBRATION_AI_SELECTION);
                        }
                    });
                }
                #endregion

                #region Flow Velocity Check Parameters
                // The transmitter and insulation entries share this test, so both appear, or
                // neither does, depending on whether the sensor is Coriolis.
                if (VerificationResult.FlowSensorType != EnumFlowSensorType.CoriolisFlowmeter)
                {
                    enhanced.Add(new EnhancedVerificationViewModel
                        {
                            Name = TransmitterVerificationResult.Name,
                            Result = TransmitterVerificationResult.Result,
                            LastTime = GetDateTimeToString(TransmitterVerificationResult.Result, TransmitterVerificationResult.LastTime),
                            CommandAction = (p) =>
                            {
                                Wizard.GoNext((int)EnumPages.FLOW_HART_PARAM_MAGNETIC_BATCH);
                            }
                        });
                }
                #endregion

                #region Insulation Resistance
                if (VerificationResult.FlowSensorType != EnumFlowSensorType.CoriolisFlowmeter)
                {
                    enhanced.Add(new EnhancedVerificationViewModel
                        {
                            Name = InsResistanceVerificationResult.Name,
                            Result = InsResistanceVerificationResult.Result,
                            LastTime = GetDateTimeToString(InsResistanceVerificationResult.Result, InsResistanceVerificationResult.LastTime),
                            CommandAction = (p) =>
                            {
                                Wizard.GoNext((int)EnumPages.INS_RESISTANCE_INTRODUCTION);
                            }
                        });
                }
                #endregion

                return enhanced;
            }
        }

        /// <summary>
        /// Common process to generate time string from time
        /// </summary>
        /// <param name="result"></param>
        /// <param name="datetime"></param>
        /// <returns></returns>
        private string GetDateTimeToString(VerificationResults result, DateTime datetime)
        {
            // A result of NA gives an empty string. Any other result gives DateTime.ToString(),
            // formatted with the current culture.
            string returnString = string.Empty;

            if (result == VerificationResults.NA)
            {
                returnString = string.Empty;
            }
            else
            {
                returnString = datetime.ToString();
            }

            return returnString;
        }

        /// <summary>
        /// Get/set for Standard Verificatoin Result collection
        /// </summary>
        public List<StandardVerificationDisplayResult> StandardResults
        {
            // Returns a new list on every read, holding exactly one entry for the circuit total.
            get 
            {
                return GetStandardResults();
            }
        }

        private StandardVerificationResult CircuitTotalResult
        {
            get
            {
                return VerificationResult.GetCircuitTotalResult();
            }
        }
        
        /// <summary>
        /// Get standard results
        /// </summary>
        /// <returns></returns>
        private List<StandardVerificationDisplayResult> GetStandardResults()
        {
            var returnresults = new List<StandardVerificationDisplayResult>();

            var tempresultdisplay = new StandardVerificationDisplayResult();

            // CircuitTotalResult calls GetCircuitTotalResult on each access, so this method
            // fetches the total several times. The flow and no-flow times are handled
            // independently: for example, FlowResult NA with a real NoFlowResult gives an empty
            // FlowLastTime and a formatted NoFlowLastTime.
            tempresultdisplay.Id = CircuitTotalResult.Id.ToString();
            tempresultdisplay.Name = CircuitTotalResult.Name;
            tempresultdisplay.FlowResult = CircuitTotalResult.FlowResult;
            tempresultdisplay.NoFlowResult = CircuitTotalResult.NoFlowResult;
            if (CircuitTotalResult.FlowResult == VerificationResults.NA)
            {
                tempresultdisplay.FlowLastTime = string.Empty;
            }
            else
            {
                tempresultdisplay.FlowLastTime = CircuitTotalResult.FlowLastTime.ToString();
            }
            if (CircuitTotalResult.NoFlowResult == VerificationResults.NA)
            {
                tempresultdisplay.NoFlowLastTime = string.Empty;
            }
            else
            {
                tempresultdisplay.NoFlowLastTime = CircuitTotalResult.NoFlowLastTime.ToString();
            }

            returnresults.Add(tempresultdisplay);

            return returnresults;
        }

        /// <summary>
        /// Get/set for Verificatoin Result collection
        /// </summary>
        public List<VerificationDisplayResult> StandardStatusResults
        {
            get
            {
                return GetStandardStatusResults();
            }
        }
        
        /// <summary>
        /// Get standard state results
        /// </summary>
        /// <returns></returns>
        private List<VerificationDisplayResult> GetStandardStatusResults()
        {
            // Entries follow the order device, connection, indicator, physical appearance. The
            // indicator entry is included only when a display is installed, so the list has three
            // or four entries.
            var returnstatusresults = new List<VerificationDisplayResult>();

            var results = new List<VerificationResult>();

            results.Add(VerificationResult.GetDeviceStatusTotalResult());
            results.Add(VerificationResult.GetConnectionStatusTotalResult());

            if (VerificationResult.IsDisplayIntalled)
            {
                results.Add(VerificationResult.GetIndicatorStatusTotalResult());
            }

            results.Add(VerificationResult.GetPhysicalAppearanceTotalResult());
            
            foreach (VerificationResult result in results)
            {
                var returnstatusresult = new VerificationDisplayResult();

                returnstatusresult.Id = result.Id.ToString();
                returnstatusresult.Name = result.Name;
                returnstatusresult.Result = result.Result;
                // The same rule as GetDateTimeToString: an NA result shows no time.
                if (result.Result == VerificationResults.NA)
                {
                    returnstatusresult.LastTime = string.Empty;
                }
                else
                {
                    returnstatusresult.LastTime = result.LastTime.ToString();
                }
                // The model value is converted to its string form for display.
                returnstatusresult.VerificationModel = result.VerificationModel.ToString();

                returnstatusresults.Add(returnstatusresult);
            }

            return returnstatusresults;
        }

        #endregion

        public object Content
        {
            get { return content; }
            // The change is raised on every set, even when the value is the same.
            set
            {
                content = value;

                RaisePropertyChanged("Content");
            }
        }

        /// <summary>
        /// Command
        /// </summary>
        public ICommand StartStandardCommand
        {
            get
            {
                // The command is built once, and its can-execute check always returns true, so it
                // is always enabled.
                if (startStandardCommand == null)
                {
                    startStandardCommand = new RelayCommand(
                        (p) => { this.OnStartStandardCommand(p); },
                        (p) => { return this.OnCanStartStandardCommand(p); });
                }

                return startStandardCommand;
            }
        }

        private bool OnCanStartStandardCommand(object p)
        {
            return true;
        }

        private void OnStartStandardCommand(object p)
        {
            Wizard.GoNext((int)EnumPages.STD_CIRCUIT_CHECK);
        }

        /// <summary>
        /// Command
        /// </summary>
        public ICommand GenerateTestReportCommand
        {
            get
            {
                // A new command is returned on each read of the property.
                return new RelayCommand((p) =>
                {
                    Wizard.GoNext((int)EnumPages.REPORT);
                });
            }
        }

        public override string Name
        {
            // The page reports an empty name.
            get { return string.Empty; }
        }

        public DataTamperProof SelectedDataTamperProof
        {
            get
            {
                return selectedDataTamperProof;
            }

            set
            {
                // The change is raised at once only when the value differs. A second raise is then
                // queued through the delegate's BeginInvoke on every set, so listeners get an
                // asynchronous notification even when the value did not change.
                if (selectedDataTamperProof != value)
                {
                    selectedDataTamperProof = value;

                    RaisePropertyChanged("SelectedDataTamperProof");
                }

                new Action(() =>
                    {
                        RaisePropertyChanged("SelectedDataTamperProof");
                    }).BeginInvoke(null, null);
            }
        }

        public ICommand OnSelectOnCommand
        {
            get
            {
                // Built on first read and reused.
                if (onSelectOnCommand == null)
                {
                    onSelectOnCommand = new RelayCommand(
                        (p) =>
                        {
                            this.OnSelectOn(p);
                        });
                }

                return onSelectOnCommand;
            }
        }

        /// <summary>
        /// The confirmation runs inside a delegate started with BeginInvoke, so the command returns
        /// before the message box is answered.
        /// </summary>
        private void OnSelectOn(object p)
        {
            // Confirm
            new Action(() =>
                {
                    // Click OK
                    if (this.FunctionContext.UIFrame.ShowMessageBox(
                        Resources.Message_Set_Tamper_Proof,
                        Resources.Label_Data_Lock,
                        MessageBoxButton.OKCancel,
                        MessageBoxImage.Asterisk) == MessageBoxResult.OK)
                    {
                        // OK sets the flag and saves it. If the save fails, the flag and the
                        // selection revert to OFF, bindings are refreshed, and the tool closes.
                        VerificationResult.IsDataTamperProof = true;
                        RaisePropertyChanged("IsNoDataTamperProof");

                        // Save to dataset
                        FunctionContext.StartBusy();

                        // Save results to Dataset
                        resultAccess = new VerificationResultsAccess();
                        resultAccess.SaveToDataset((result, message) =>
                        {
                            FunctionContext.EndBusy();
                            if (!result)
                            {
                                VerificationResult.IsDataTamperProof = false;
                                SelectedDataTamperProof = DataTamperProof.OFF;
                                RaisePropertyChanged("IsNoDataTamperProof");
                                ConnectionErrorMessageUtility.CloseVerificationTool();
                            }
                        });
                    }
                    // Click Cancel
                    else
                    {
                        // Cancel reverts both the flag and the selection to OFF.
                        VerificationResult.IsDataTamperProof = false;
                        SelectedDataTamperProof = DataTamperProof.OFF;
                        RaisePropertyChanged("IsNoDataTamperProof");
                    }
                }).BeginInvoke(null, null);
        }

        public ICommand OnSelectOffCommand
        {
            get
            {
                if (onSelectOffCommand == null)
                {
                    // Built on first read and reused.
                    onSelectOffCommand = new RelayCommand(
                        (p) =>
                        {
                            this.OnSelectOff(p);
                        });
                }

                return onSelectOffCommand;
            }
        }

        private void OnSelectOff(object p)
        {
            // Clears the flag and starts a save. The callback only ends the busy display, whatever
            // the save result, and the IsNoDataTamperProof change is raised without waiting for
            // the save.
            VerificationResult.IsDataTamperProof = false;

            // Save to dataset
            FunctionContext.StartBusy();

            // Save results to Dataset
            resultAccess = new VerificationResultsAccess();
            resultAccess.SaveToDataset((result, message) =>
            {
                FunctionContext.EndBusy();
            });

            RaisePropertyChanged("IsNoDataTamperProof");
        }

        public bool IsNoDataTamperProof
        {
            get {
                // Derived from the shared result and has no setter, so code that changes
                // IsDataTamperProof raises this property's change itself.
                return VerificationResult.IsDataTamperProof == false;
            }
        }

        public bool IsLastDataTamperProof
        {
            get {
                return this.isLastDataTamperProof;
            }
            set {
                // Raises the change on every set, even when the value is unchanged.
                this.isLastDataTamperProof = value;

                RaisePropertyChanged("IsLastDataTamperProof");
            }
        }
    }
}
