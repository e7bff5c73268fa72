/*
 * Runs the first page of the verification wizard. When the page is entered, it either reads the
 * device configuration through a sequence and saves it, or restores the data-lock selection from
 * the stored result. The shared VerificationResult on the base page sits at the centre.
 * GetDeviceConfigInfoFromReadParemeter fills its IO-type flags. The Enhanced, StandardResults and
 * StandardStatusResults getters build new display lists from it on every read, so raising their
 * change notifications makes the view fetch them again. List entries and commands move the wizard
 * to step pages, and the data-lock commands set the flag and save the dataset.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Welbetor.IA.Device.AdvFunc.UI;
using Welbetor.IA.VerificationTool.UI.Model;
using Welbetor.IA.VerificationTool.Datatypes;
using Welbetor.IA.VerificationTool.Resources;
using Welbetor.IA.WPF.Toolkit.MVVM.Commands;
using Welbetor.IA.WPF.Toolkit.MVVM;
using Welbetor.IA.WPF.Toolkit.Navigation;
using System.Globalization;
using System.Threading;
using System.Windows.Input;

namespace Welbetor.IA.Dtm.VerificationTool.UI.CA.HART.ViewModel
{
    public class InitializationViewModel : Welbetor.IA.VerificationTool.UI.ViewModel.WizardPageBase
    {
        #region Field
        /// <summary>
        /// A new sequence is created for each config read and kept here, so its completion handler
        /// and GetDeviceConfigInfoFromReadParemeter can query the values it read.
        /// </summary>
        private Welbetor.IA.VerificationTool.UI.Model.GeneralEnhancedVerificationSequence generalSequence;
        /// <summary>
        /// Reassigned by every save, so it refers only to the most recent
        /// VerificationResultsAccess.
        /// </summary>
        private VerificationResultsAccess resultAccess;
        private object content;

        private RelayCommand startStandardCommand;
        private RelayCommand onSelectOnCommand;
        private RelayCommand onSelectOffCommand;
        /// <summary>
        /// Holds IsDataTamperProof as it stood the last time OnNext took the stored-result path.
        /// The read-config path leaves it unchanged.
        /// </summary>
        private bool isLastDataTamperProof;

        /// <summary>
        /// Stays NAN until OnNext chooses ON or OFF.
        /// </summary>
        private DataTamperProof selectedDataTamperProof = DataTamperProof.NAN;
        #endregion

        /// <summary>
        /// The constructor of InitializeViewModel
        /// </summary>
        /// <param name="wizard">It is a wizard object that manages the whole test procedure</param>
        /// <param name="id">The wizard page id for routing the wizard</param>
        public InitializationViewModel(Wizard wizard, int id)
            : base(wizard, id)
        {
            // The page serves as its own Content, so a view bound to Content receives this view
            // model.
            this.Content = this;
        }

        /// <summary>
        /// Runs when the wizard moves onto this page. With ReadConfigData the lock is forced OFF
        /// and the device is read. Otherwise the selection mirrors the stored flag: a stored true
        /// gives ON and IsLastDataTamperProof true.
        /// </summary>
        public override void OnNext(IWizardPage from)
        {
            base.OnNext(from);
            if(base.VerificationResult.DataLoadOption == EnumDataLoadOptionType.ReadConfigData)
            {
                // On this path only the selection is set. The stored IsDataTamperProof flag and
                // IsLastDataTamperProof are left as they are.
                this.SelectedDataTamperProof = DataTamperProof.OFF;
                // IsNoDataTamperProof is computed from VerificationResult and has no field of its
                // own, so its notification is raised by hand wherever the flag may have changed.
                this.RaisePropertyChanged("IsNoDataTamperProof");
                this.ReadDeviceConfigInfo();
                return;
            }

            if (base.VerificationResult.IsDataTamperProof)
            {
                this.SelectedDataTamperProof = DataTamperProof.ON;
            }
            else
            {
                this.SelectedDataTamperProof = DataTamperProof.OFF;
            }
            this.IsLastDataTamperProof = base.VerificationResult.IsDataTamperProof;
            this.RaisePropertyChanged("IsNoDataTamperProof");
        }

        /// <summary>
        /// Read device config information
        /// </summary>
        private void ReadDeviceConfigInfo()
        {
            // The busy state begun here ends only inside the completion callback. On failure it
            // ends at once; on success it ends after the dataset save returns.
            base.VerificationContext.StartBusy();

            this.generalSequence = new Welbetor.IA.VerificationTool.UI.Model.GeneralEnhancedVerificationSequence(base.VerificationContext);
            // The handler is attached before ReadDeviceConfigInfo is called at the end, so it is
            // in place however soon the sequence completes.
            this.generalSequence.SequenceCompleted = (s, e) =>
            {
                if (e.Result)
                {
                    // The read values are copied into the shared result before the save starts, so
                    // the saved dataset includes them.
                    this.GetDeviceConfigInfoFromReadParemeter();

                    this.resultAccess = new VerificationResultsAccess(base.VerificationContext);
                    this.resultAccess.SaveToDataset((result, message) =>
                    {
                        base.VerificationContext.EndBusy();

                        if (!result)
                        {
                            ConnectionErrorMessageUtility.CloseVerificationTool(base.VerificationContext);
                        }
                    });

                    // These getters rebuild their lists from the flags just filled, so raising
                    // them makes the view query them again. The notifications go out right after
                    // the save starts, not when it finishes.
                    this.RaisePropertyChanged("Enhanced");
                    this.RaisePropertyChanged("StandardResults");
                    this.RaisePropertyChanged("StandardStatusResults");
                }
                else
                {
                    // After a failed read the busy state is ended before the tool is closed.
                    base.VerificationContext.EndBusy();
                    ConnectionErrorMessageUtility.CloseVerificationTool(base.VerificationContext);
                }
            };

            this.generalSequence.ReadDeviceConfigInfo();
        }

        /// <summary>
        /// Copies each IO type and validity value from the sequence into VerificationResult; the
        /// validity flags decide which rows Enhanced shows. The pulse value is cast to int and
        /// counts as valid only above zero, so 0 hides the pulse row and 2 shows it.
        /// </summary>
        private void GetDeviceConfigInfoFromReadParemeter()
        {
            // A display not installed removes the
            // indicator row from StandardStatusResults.
            base.VerificationResult.IsDisplayIntalled = this.generalSequence.IsDisplayIntalled();
            base.VerificationResult.AnalogInputType = this.generalSequence.GetIOTypAnalogInputType();
            base.VerificationResult.IsIOTypeAIValid = this.generalSequence.GetIOTypeAnalogInputValid();
            base.VerificationResult.IsIOTypeAOValid = this.generalSequence.GetIOTypeAnalogOutputValid();
            base.VerificationResult.IsIOTypePlsValid = (int)this.generalSequence.GetIOTypePulseOutputValid() > 0;
            base.VerificationResult.AnalogOutput1Type = this.generalSequence.GetIOTypAnalogOutput1Type();
            base.VerificationResult.AnalogOutput2Type = this.generalSequence.GetIOTypAnalogOutput2Type();
            base.VerificationResult.IsIOTypeAO1Valid = this.generalSequence.GetIOTypeAO1Valid();
            base.VerificationResult.IsIOTypeAO2Valid = this.generalSequence.GetIOTypeAO2Valid();
            base.VerificationResult.PulseOutput1Type = this.generalSequence.GetIOTypePulseOutput1Type();
            base.VerificationResult.PulseOutput2Type = this.generalSequence.GetIOTypePulseOutput2Type();
            base.VerificationResult.PulseOutput1Valid = this.generalSequence.GetIOTypePulseOutput1Valid();
            base.VerificationResult.PulseOutput2Valid = this.generalSequence.GetIOTypePulseOutput2Valid();            
            base.VerificationResult.Transmitter1VerificationResult.SpanValue = this.generalSequence.GetVelocityCheckValue();
            
            base.VerificationResult.TransmitterType = this.generalSequence.GetTransmitterType();
            // AXG1A and AXG4A each have their own message getter. Any other transmitter type gets
            // an empty message.
            if (base.VerificationResult.TransmitterType == EnumTransmitterType.AXG1A)
            {
                base.VerificationResult.InputOutputTerminalMessage = this.generalSequence.GetAXG1AInputOutputTerminalMessage();
            }
            else if (base.VerificationResult.TransmitterType == EnumTransmitterType.AXG4A)
            {
                base.VerificationResult.InputOutputTerminalMessage = this.generalSequence.GetAXG4AInputOutputTerminalMessage();
            }
            else
            {
                base.VerificationResult.InputOutputTerminalMessage = string.Empty;
            }

            // This is set only on the successful read path, after every field above has been
            // filled.
            base.VerificationResult.IsInitializeSuccessed = true;
        }

        /// <summary>
        /// An object of analog output verification result [R/O]
        /// </summary>
        public Welbetor.IA.VerificationTool.Datatypes.VerificationResult AnalogOutputVerificationResult
        {
            get
            {
                // Fetched from VerificationResult on each get and not cached here; the same holds
                // for the other total-result properties below.
                return base.VerificationResult.GetAnalogOutputToatalResult();
            }
        }

        /// <summary>
        /// An object of analog input verification result [R/O]
        /// </summary>
        public Welbetor.IA.VerificationTool.Datatypes.VerificationResult AnalogInputVerificationResult
        {
            get
            {
                return base.VerificationResult.GetAnalogInputToatalResult();
            }
        }

        /// <summary>
        /// An object of pulse output verification result [R/O]
        /// </summary>
        public Welbetor.IA.VerificationTool.Datatypes.VerificationResult PulseOutputVerificationResult
        {
            get
            {
                return base.VerificationResult.GetPulseOutputToatalResult();
            }
        }

        /// <summary>
        /// An object of transmitter verification result [R/O]
        /// </summary>
        public VerificationResult TransmitterVerificationResult
        {
            get
            {
                return base.VerificationResult.GetTransmitterToatalResult();
            }
        }

        /// <summary>
        /// An object of insulation resistance verification result [R/O]
        /// </summary>
        public VerificationResult InsResistanceVerificationResult
        {
            get
            {
                return base.VerificationResult.GetInsResistanceToatalResult();
            }
        }

        /// <summary>
        /// Gets a list object of enhanced verification view model [R/O]
        /// </summary>
        public IList<EnhancedVerificationViewModel> Enhanced
        {
            // Builds a new list on every read in a fixed order: AO, pulse, AI, transmitter,
            // insulation. Rows whose IO type is flagged invalid are left out, so a Coriolis sensor
            // with only AI valid yields a single row.
            get
            {
                var result = new List<EnhancedVerificationViewModel>();

                // Add analog output verification result
                if (base.VerificationResult.IsIOTypeAOValid)
                {
                    // Each initializer reads AnalogOutputVerificationResult several times, and
                    // each read calls the total getter again.
                    result.Add(
                        new EnhancedVerificationViewModel()
                        {
                            Name = this.AnalogOutputVerificationResult.Name,
                            Result = this.AnalogOutputVerificationResult.Result,
                            LastTime = GetDateTimeToString(this.AnalogOutputVerificationResult.Result, this.AnalogOutputVerificationResult.LastTime),
                            CommandAction = p =>
                            {
                                // The analog output check first rolls back device parameters. It
                                // opens the next page only after the rollback succeeds.
                                base.VerificationContext.StartBusy();

                                // Set before StartRollBackParameter, so it is in place when the
                                // rollback reports back.
                                base.RollBackManager.RollbackCompleted = (s, e) =>
                                {
                                    base.VerificationContext.EndBusy();
                                    // Success opens AO initialization, Cancel leaves the page as
                                    // it is, and any other result closes the tool.
                                    if (e.Result == SequenceResultType.Success)
                                    {
                                        base.Wizard.GoNext((int)VerificationSteps.AnalogOutputInitialization);
                                    }
                                    else if (e.Result != SequenceResultType.Cancel)
                                    {
                                        ConnectionErrorMessageUtility.CloseVerificationTool(base.VerificationContext);
                                    }
                                };

                                base.RollBackManager.StartRollBackParameter();
                            }
                        });
                }

                // Add pulse output verification result
                if (base.VerificationResult.IsIOTypePlsValid)
                {
                    result.Add(
                        new EnhancedVerificationViewModel()
                        {
                            Name = this.PulseOutputVerificationResult.Name,
                            Result = this.PulseOutputVerificationResult.Result,
                            LastTime = GetDateTimeToString(this.PulseOutputVerificationResult.Result, this.PulseOutputVerificationResult.LastTime),
                            CommandAction = p =>
                            {
                                // Pulse, AI, transmitter and insulation rows go straight to their
                                // step with no rollback.
                                base.Wizard.GoNext((int)VerificationSteps.PulseOutputInitialization);
                            }
                        });
                }

                // Add analog input verification result
                if (base.VerificationResult.IsIOTypeAIValid)
                {
                    result.Add(
                        new EnhancedVerificationViewModel()
                        {
                            Name = this.AnalogInputVerificationResult.Name,
                            Result = this.AnalogInputVerificationResult.Result,
                            LastTime = GetDateTimeToString(this.AnalogInputVerificationResult.Result, this.AnalogInputVerificationResult.LastTime),
                            CommandAction = p =>
                            {
                                base.Wizard.GoNext((int)VerificationSteps.AnalogInputInitialization);
                            }
                        });
                }

                // Both the transmitter and insulation resistance checks are hidden for Coriolis flow
                // sensors.
                if (VerificationResult.FlowSensorType != EnumFlowSensorType.CoriolisFlowmeter)
                {
                    // Add transmitter verification result
                    result.Add(
                        new EnhancedVerificationViewModel()
                        {
                            Name = this.TransmitterVerificationResult.Name,
                            Result = this.TransmitterVerificationResult.Result,
                            LastTime = GetDateTimeToString(this.TransmitterVerificationResult.Result, this.TransmitterVerificationResult.LastTime),
                            CommandAction = p =>
                            {
                                base.Wizard.GoNext((int)VerificationSteps.TransmitterInitialization);
                            }
                        });
                }

                if (VerificationResult.FlowSensorType != EnumFlowSensorType.CoriolisFlowmeter)
                {
                    // Add insulation resistance verification result
                    result.Add(
                        new EnhancedVerificationViewModel()
                        {
                            Name = this.InsResistanceVerificationResult.Name,
                            Result = this.InsResistanceVerificationResult.Result,
                            LastTime = GetDateTimeToString(this.InsResistanceVerificationResult.Result, this.InsResistanceVerificationResult.LastTime),
                            CommandAction = p =>
                            {
                                base.Wizard.GoNext((int)VerificationSteps.InsResistanceInitialization);
                            }
                        });
                }

                return result;
            }
        }

        /// <summary>
        /// Returns an empty string for Unexecuted, so a check that never ran shows no time. Any
        /// other result shows DateTime.ToString(), which formats the time in the current culture.
        /// </summary>
        private string GetDateTimeToString(VerificationResults result, DateTime datetime)
        {
            string str = string.Empty;

            if (result == VerificationResults.Unexecuted)
            {
                str = string.Empty;
            }
            else
            {
                str = datetime.ToString();
            }

            return str;
        }

        public List<StandardVerificationDisplayResult> StandardResults
        {
            get
            {
                return this.GetStandardResults();
            }
        }

        private StandardVerificationResult CircuitTotalResult
        {
            get
            {
                return base.VerificationResult.GetCircuitTotalResult();
            }
        }

        /// <summary>
        /// Builds a single circuit row. The flow and no-flow times are blanked independently, so
        /// with flow run and no-flow Unexecuted only the flow column shows a time. Each
        /// CircuitTotalResult access calls GetCircuitTotalResult again.
        /// </summary>
        private List<StandardVerificationDisplayResult> GetStandardResults()
        {
            var standardResults = new List<StandardVerificationDisplayResult>();
            var circuit = new StandardVerificationDisplayResult();
            circuit.Id = this.CircuitTotalResult.Id.ToString();
            circuit.Name = this.CircuitTotalResult.Name;
            circuit.FlowResult = this.CircuitTotalResult.FlowResult;
            circuit.NoFlowResult = this.CircuitTotalResult.NoFlowResult;

            if (this.CircuitTotalResult.FlowResult == VerificationResults.Unexecuted)
            {
                circuit.FlowLastTime = string.Empty;
            }
            else
            {
                circuit.FlowLastTime = this.CircuitTotalResult.FlowLastTime.ToString();
            }
            if (this.CircuitTotalResult.NoFlowResult == VerificationResults.Unexecuted)
            {
                circuit.NoFlowLastTime = string.Empty;
            }
            else
            {
                circuit.NoFlowLastTime = this.CircuitTotalResult.NoFlowLastTime.ToString();
            }
            standardResults.Add(circuit);

            return standardResults;
        }

        public List<VerificationDisplayResult> StandardStatusResults
        {
            get
            {
                return this.GetStandardStatusResults();
            }
        }

        /// <summary>
        /// Builds two or three rows: device status, then indicator status only if a display is
        /// installed, then physical appearance. For each row, LastTime is blank when the result is
        /// Unexecuted.
        /// </summary>
        private List<VerificationDisplayResult> GetStandardStatusResults()
        {
            var standardInitResults = new List<VerificationDisplayResult>();

            var totalResults = new List<VerificationResult>();
            totalResults.Add(base.VerificationResult.GetDeviceStatusTotalResult());

            if (base.VerificationResult.IsDisplayIntalled)
            {
                totalResults.Add(base.VerificationResult.GetIndicatorStatusTotalResult());
            }

            totalResults.Add(base.VerificationResult.GetPhysicalAppearanceTotalResult());

            foreach (var result in totalResults)
            {
                var presentResult = new VerificationDisplayResult();
                presentResult.Id = result.Id.ToString();
                presentResult.Name = result.Name;
                presentResult.Result = result.Result;

                if (result.Result == VerificationResults.Unexecuted)
                {
                    presentResult.LastTime = string.Empty;
                }
                else
                {
                    presentResult.LastTime = result.LastTime.ToString();
                }

                // VerificationModel is passed to the view as its string form.
                presentResult.VerificationModel = result.VerificationModel.ToString();
                standardInitResults.Add(presentResult);
            }

            return standardInitResults;
        }

        public object Content
        {
            get
            {
                return this.content;
            }
            set
            {
                this.content = value;
                this.RaisePropertyChanged("Content");
            }
        }

        public ICommand StartStandardCommand
        {
            get
            {
                // Created on the first get and reused after that; the same holds for the select
                // commands below.
                if (startStandardCommand == null)
                {
                    startStandardCommand = new RelayCommand(p => OnStartStandardCommand(p),
                                                           p => this.OnCanStartStandardCommand(p));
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
            base.Wizard.GoNext((int)VerificationSteps.Standard);
        }

        public ICommand GenerateTestReportCommand
        {
            get
            {
                // Unlike the other commands, this one is created anew on every get.
                return new RelayCommand(p => { base.Wizard.GoNext((int)VerificationSteps.GeneralReport); });
            }
        }


        public override string Name
        {
            get
            {
                return string.Empty;
            }
        }

        /// <summary>
        /// Raises the change notification when the value differs. It then always raises it again
        /// from a delegate started with BeginInvoke, off the calling thread, so even setting OFF
        /// when it is already OFF sends one late notification to the bound controls.
        /// </summary>
        public DataTamperProof SelectedDataTamperProof
        {
            get
            {
                return this.selectedDataTamperProof;
            }
            set
            {
                if (this.selectedDataTamperProof != value)
                {
                    this.selectedDataTamperProof = value;
                    this.RaisePropertyChanged("SelectedDataTamperProof");
                }

                Func<bool> asynTask = () =>
                {
                    this.RaisePropertyChanged("SelectedDataTamperProof");
                    return true;
                };
                asynTask.BeginInvoke(null, null);
            }
        }

        public ICommand OnSelectOnCommand
        {
            get
            {
                if(this.onSelectOnCommand == null)
                {
                    this.onSelectOnCommand = new RelayCommand(p => this.OnSelectOn(p));
                }

                return this.onSelectOnCommand;
            }
        }

        /// <summary>
        /// The whole handler runs in a delegate started with BeginInvoke, so the message box is
        /// shown from a worker thread, not the thread that ran the command. OK sets the flag and
        /// saves; if the save fails, the flag and selection go back to OFF and the tool is closed.
        /// Cancel just sets both to OFF.
        /// </summary>
        private void OnSelectOn(object p)
        {
            Func<bool> asynTask = () =>
            {
                CultureInfo currentCulture = Thread.CurrentThread.CurrentUICulture;
                // Copies the dispatcher thread's UI culture onto this worker thread, so the
                // resource texts used for the message box come in the interface's language.
                Thread.CurrentThread.CurrentUICulture = new CultureInfo(this.VerificationContext.Dispatcher.Thread.CurrentUICulture.Name);
                if (this.VerificationContext.UIFrame.ShowMessageBox(Resources.Message_Set_Tamper_Proof, Resources.Label_Data_Lock,
                    System.Windows.MessageBoxButton.OKCancel, System.Windows.MessageBoxImage.Asterisk) == System.Windows.MessageBoxResult.OK)
                {
                    // The flag is set before saving, so the saved dataset carries the lock.
                    base.VerificationResult.IsDataTamperProof = true;

                    this.RaisePropertyChanged("IsNoDataTamperProof");
                    base.VerificationContext.StartBusy();

                    this.resultAccess = new VerificationResultsAccess(base.VerificationContext);
                    this.resultAccess.SaveToDataset((result, message) =>
                    {
                        base.VerificationContext.EndBusy();
                        if (!result)
                        {
                            // Undoes the earlier set when the save fails, keeping the flag and
                            // selection consistent with what was stored.
                            base.VerificationResult.IsDataTamperProof = false;
                            this.SelectedDataTamperProof = DataTamperProof.OFF;
                            this.RaisePropertyChanged("IsNoDataTamperProof");
                            ConnectionErrorMessageUtility.CloseVerificationTool(base.VerificationContext);
                        }
                    });
                }
                else
                {
                    base.VerificationResult.IsDataTamperProof = false;

                    this.SelectedDataTamperProof = DataTamperProof.OFF;
                    this.RaisePropertyChanged("IsNoDataTamperProof");
                }
                // Puts back the worker thread's previous UI culture, by name.
                Thread.CurrentThread.CurrentUICulture = new CultureInfo(currentCulture.Name);
                return true;
            };
            asynTask.BeginInvoke(null, null);
        }

        public ICommand OnSelectOffCommand
        {
            get
            {
                if (this.onSelectOffCommand == null)
                {
                    this.onSelectOffCommand = new RelayCommand(p => this.OnSelectOff(p));
                }

                return this.onSelectOffCommand;
            }
        }

        /// <summary>
        /// Runs on the calling thread without any confirmation. The save callback only ends the
        /// busy state; a failed save neither closes the tool nor restores the flag.
        /// </summary>
        private void OnSelectOff(object p)
        {
            base.VerificationResult.IsDataTamperProof = false;
            base.VerificationContext.StartBusy();

            this.resultAccess = new VerificationResultsAccess(base.VerificationContext);
            this.resultAccess.SaveToDataset((result, message) =>
            {
                base.VerificationContext.EndBusy();
            });

            // Raised right after the save starts, not when it completes.
            this.RaisePropertyChanged("IsNoDataTamperProof");
        }

        public bool IsNoDataTamperProof
        {
            get
            {
                return !base.VerificationResult.IsDataTamperProof;
            }
        }

        /// <summary>
        /// In the code shown it is set only from OnNext. The setter raises its notification even
        /// when the value is unchanged.
        /// </summary>
        public bool IsLastDataTamperProof
        {
            get
            {
                return this.isLastDataTamperProof;
            }

            set
            {
                this.isLastDataTamperProof = value;
                this.RaisePropertyChanged("IsLastDataTamperProof");
            }
        }
    }
}
