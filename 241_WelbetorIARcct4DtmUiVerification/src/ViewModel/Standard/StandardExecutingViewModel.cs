/*
 * Runs a standard verification as a chain of four device requests: device failure, hardware
 * failure, sensor range and configuration. Each response callback parses its reply into the shared
 * verification result held by FunctionContext and, on success, sends the next request, so the
 * steps always run in that order and one at a time. The busy state starts before the first request
 * and ends either when the configuration step succeeds or at the first parse failure. A failure
 * shows an error box and finishes the wizard. After each successful step the StandardResults list
 * is re-announced so the view rebinds to the values parsed so far.
 */
namespace Welbetor.IA.Rcct4.Dtm.Ui.Verification2.ViewModel.Standard
{
    using System.Collections.Generic;
    using Welbetor.IA.Rcct4.Dtm.Ui.Verification2.Model;
    using Welbetor.IA.Rcct.Dtm.Message.Verification.Request;
    using Welbetor.IA.WPF.Toolkit.Navigation;
    using Welbetor.IA.Rcct.Dtm.Message.Verification.Response;
    using System.Windows;
    using Welbetor.IA.Rcct4.Dtm.Ui.Verification3.Model;
    using Properties = Welbetor.IA.Rcct4.Dtm.Ui.Verification3.Properties;
    using Welbetor.IA.Rcct4.Dtm.Ui.Verification3.ViewModel;
 
    /// <summary>
    /// Implements a ViewModel for the Executing Step.
    /// </summary>
    public class StandardExecutingViewModel : BaseExecutingPage
    {
        /// <summary>
        /// One parser is shared by all four callbacks; each of its Parse methods writes into
        /// vfResult and returns a bool that decides whether the chain continues or stops with an
        /// error.
        /// </summary>
        private ResponseProcess parseResponse = new ResponseProcess();

        /// <summary>
        /// Initializes a new instance of the <see cref="StandardExecutingViewModel"/> class.
        /// </summary>
        /// <param name="wizard">Instance of the wizard for which this is the ViewModel.</param>
        /// <param name="id">Id of this view-model as registered in the wizard.</param>
        public StandardExecutingViewModel(Wizard wizard, int id)
            : base(wizard, id)
        {
            // The Done entry differs from the others only in its fifth argument;
            // OnCheckConfigurationCompleted later calls EnableDisableButton for Done with true
            // once the last check succeeds.
            this.wizardActions = new List<WizardActionItem>()
            {
                new WizardActionItem((int)WizardActionId.Back, Properties.Resources.Label_Back, Properties.Resources.Label_Back, false, false, ActionItemPostion.Left),
                new WizardActionItem((int)WizardActionId.Next, Properties.Resources.Label_Next, Properties.Resources.Label_Next, false, false, ActionItemPostion.Right),
                new WizardActionItem((int)WizardActionId.Skip, Properties.Resources.Label_Skip, Properties.Resources.Label_Skip, false, false, ActionItemPostion.Right),
                new WizardActionItem((int)WizardActionId.Done, Properties.Resources.Label_OK, Properties.Resources.Label_OK, false, true, ActionItemPostion.Right),
                new WizardActionItem((int)WizardActionId.Abort, Properties.Resources.Label_Abort, Properties.Resources.Label_Abort, false, false, ActionItemPostion.Right)
            };
        }

        /// <summary>
        /// Invokes a wizard action.
        /// </summary>
        /// <param name="actionId">Id of the wizard action.</param>
        public override void InvokeWizardAction(int actionId)
        {
            // Done is handled here by advancing the wizard page; every other action id is left to
            // the base page.
            switch (actionId)
            {
                case (int)WizardActionId.Done:
                    this.GoNext();
                    break;

                default:
                    base.InvokeWizardAction(actionId);
                    break;
            }
        }

        /// <summary>
        /// Gets the verification result.
        /// </summary>
        private VFResult vfResult
        {
            get
            {
                // Reads through FunctionContext on every access, so the parser, the callbacks and
                // StandardResults all work on the same result object rather than a local copy.
                return FunctionContext.VFResult;
            }
        }

        /// <summary>
        /// Standards results.
        /// </summary>
        public List<VerificationDisplayResult> StandardResults
        {
            get
            {
                // A new list is built on every get, so each
                // RaisePropertyChanged("StandardResults") makes the view read the current parsed
                // values.
                var deviceFalureResult = this.vfResult.DeviceFailureResult;
                var hardwareFailureResult = this.vfResult.HardwareFailureResult;
                var sensorFailureResult = this.vfResult.SensorFailureResult;
                var configurationResult = this.vfResult.ConfigurationResult;
                // Rows are in the same order the requests are sent: device, hardware, sensor,
                // configuration. Rows for checks not yet run show whatever vfResult held before
                // this run.
                var outputs = new List<VerificationDisplayResult>()
                {
                    new VerificationDisplayResult()
                    {
                        // LastTime is formatted by GetDateTimeToString, which also receives the
                        // Result, so the shown time can depend on the check's outcome.
                        Name = deviceFalureResult.Name,
                        Result = deviceFalureResult.Result,
                        LastTime = GetDateTimeToString(deviceFalureResult.Result, deviceFalureResult.LastTime)
                    },
                    new VerificationDisplayResult()
                    {
                        Name = hardwareFailureResult.Name,
                        Result = hardwareFailureResult.Result,
                        LastTime = GetDateTimeToString(hardwareFailureResult.Result, hardwareFailureResult.LastTime)
                    },
                            new VerificationDisplayResult()
                    {
                        Name = sensorFailureResult.Name,
                        Result = sensorFailureResult.Result,
                        LastTime = GetDateTimeToString(sensorFailureResult.Result, sensorFailureResult.LastTime)
                    },
                    new VerificationDisplayResult()
                    {
                        Name = configurationResult.Name,
                        Result = configurationResult.Result,
                        LastTime = GetDateTimeToString(configurationResult.Result, configurationResult.LastTime)
                    }
                };

                return outputs;
            }
        }

        /// <summary>
        /// Handles the OnNext event of Wizard to Executing standard verification.
        /// </summary>
        /// <param name="from">The instance, where the OnNext was triggered from.</param>
        public override void OnNext(IWizardPage from)
        {           
            // The base page's OnNext runs first; only then does the verification chain start.
            base.OnNext(from);
            this.ExecuteStandardVerification();
        }

        /// <summary>
        /// Executes the standard verification.
        /// </summary>
        private void ExecuteStandardVerification()
        {
            // Each terminal branch of the callbacks pairs this StartBusy with an EndBusy, whether
            // the chain succeeds or fails.
            FunctionContext.StartBusy();
            // All four requests carry the same invokeId. The callback passed here continues the
            // chain, so this is the only request started directly.
            this.ProcessMessage(new CheckDeviceFailureReuqestMessage(this.invokeId), OnCheckDeviceFailureCompleted);
        }

        /// <summary>
        /// Callback procedure when checking device failure is completed.
        /// </summary>
        /// <param name="responseMessage">Response message contain the result status.</param>
        private void OnCheckDeviceFailureCompleted(Fdt.Dtm.DtmResponseMessage responseMessage)
        {
            // On success the next request is sent before the property change is raised, so the
            // view shows the device failure row while the hardware check is still pending.
            if (this.parseResponse.ParseDeviceFailureResonse(this.vfResult, responseMessage))
            {
                this.ProcessMessage(new CheckHardwareFailureReuqestMessage(this.invokeId), OnCheckHardwareFailureCompleted);
                this.RaisePropertyChanged("StandardResults");
            }
            else
            {
                // All four callbacks handle a failed parse the same way: end busy, show the report
                // generation error, then Finish. No later request is sent after a failure.
                FunctionContext.EndBusy();
                FunctionContext.FrameUi.ShowMessageBox(Welbetor.IA.Rcct4.Dtm.Ui.Verification3.Properties.Resources.VerificationReportGenerationError, Welbetor.IA.Rcct4.Dtm.Ui.Verification3.Properties.Resources.Rotamass, MessageBoxButton.OK, MessageBoxImage.Error);
                Finish();
            }
        }

        /// <summary>
        /// Callback procedure when checking hardware failure is completed.
        /// </summary>
        /// <param name="responseMessage">Response message contain the result status.</param>
        private void OnCheckHardwareFailureCompleted(Fdt.Dtm.DtmResponseMessage responseMessage)
        {
            // The second link in the chain: a successful hardware failure parse moves on to the
            // sensor range check.
            if (this.parseResponse.ParseHardwareFailureResponse(this.vfResult, responseMessage))
            {
                this.ProcessMessage(new CheckSensorRangeReuqestMessage(this.invokeId), OnCheckSensorRangeCompleted);
                this.RaisePropertyChanged("StandardResults");
            }
            else
            {
                // The hardware failure parse failed, so the chain stops here; the sensor range and
                // configuration checks are never requested.
                FunctionContext.EndBusy();
                FunctionContext.FrameUi.ShowMessageBox(Welbetor.IA.Rcct4.Dtm.Ui.Verification3.Properties.Resources.VerificationReportGenerationError,Welbetor.IA.Rcct4.Dtm.Ui.Verification3.Properties.Resources.Rotamass, MessageBoxButton.OK, MessageBoxImage.Error);
                Finish();
            }
        }

        /// <summary>
        /// Callback procedure when checking sensor range is completed.
        /// </summary>
        /// <param name="responseMessage">Response message contain the result status.</param>
        private void OnCheckSensorRangeCompleted(Fdt.Dtm.DtmResponseMessage responseMessage)
        {
            // The third link: a successful sensor range parse moves on to the configuration check,
            // the last request.
            if (this.parseResponse.ParseSensorRangeResponse(this.vfResult, responseMessage))
            {
                this.ProcessMessage(new CheckConfigurationReuqestMessage(this.invokeId), OnCheckConfigurationCompleted);
                this.RaisePropertyChanged("StandardResults");
            }
            else
            {
                // The sensor range parse failed, so the chain stops here and the configuration
                // check is never requested.
                FunctionContext.EndBusy();
                FunctionContext.FrameUi.ShowMessageBox(Welbetor.IA.Rcct4.Dtm.Ui.Verification3.Properties.Resources.VerificationReportGenerationError, Welbetor.IA.Rcct4.Dtm.Ui.Verification3.Properties.Resources.Rotamass, MessageBoxButton.OK, MessageBoxImage.Error);
                Finish();
            }
        }

        /// <summary>
        /// Callback procedure when checking configuration is completed.
        /// </summary>
        /// <param name="responseMessage">Response message contain the result status.</param>
        private void OnCheckConfigurationCompleted(Fdt.Dtm.DtmResponseMessage responseMessage)
        {
            // Final step: no further request is sent, so busy ends here on the success path.
            if (this.parseResponse.ParseConfigurationResponse(this.vfResult, responseMessage))
            {
                FunctionContext.EndBusy();
                this.RaisePropertyChanged("StandardResults");
                // Done is enabled before GoNext, so the action stays usable if the wizard remains
                // on or returns to this page.
                this.EnableDisableButton(WizardActionId.Done, true);
                // After all four checks succeed, the wizard advances on its own without waiting
                // for the user to press Done.
                this.GoNext();
            }
            else
            {
                // A configuration parse failure still ends busy and finishes the wizard; Done
                // stays disabled because EnableDisableButton is only called on the success path.
                FunctionContext.EndBusy();
                FunctionContext.FrameUi.ShowMessageBox(Welbetor.IA.Rcct4.Dtm.Ui.Verification3.Properties.Resources.VerificationReportGenerationError, Welbetor.IA.Rcct4.Dtm.Ui.Verification3.Properties.Resources.Rotamass, MessageBoxButton.OK, MessageBoxImage.Error);
                Finish();
            }
        }
    }
}
