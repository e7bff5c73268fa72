/*
 * Builds and keeps current the data shown on a wizard's verification report page, reading
 * everything from FunctionContext.VFResult. When the page is entered, OnNext copies the stored
 * drawer and comments into a lazily created ReportViewModel, and ConvertReportModel refills that
 * same instance. It fills in device information, four verification result rows with their active
 * alarm events, registered events found by XOR-ing two sets of alarm status words, and stiffness
 * and reference values whose text depends on IsTuhcEnabled. Refresh and Back both write the edited
 * drawer and comments back into VFResult before calling SaveToDataset. Refresh then rebuilds the
 * report on the dispatcher, while Back re-enables the buttons and sends the wizard back one page.
 * Each alarm word is decoded through its own table, which maps single-bit masks to an event number
 * and a resource message.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Globalization;
using System.Windows;
using Welbetor.IA.Rcct.Common;
using Welbetor.IA.Rcct.Common.DataTypes.Verification;
using Welbetor.IA.Rcct4.Dtm.Ui.Verification3.Model;
using Welbetor.IA.Rcct4.Dtm.Ui.Verification3.Properties;
using Welbetor.IA.Rcct4.Dtm.Ui.Verification3.ViewModel.Report;
using Welbetor.IA.WPF.Toolkit.Navigation;
using System.Diagnostics;
using Properties = Welbetor.IA.Rcct4.Dtm.Ui.Verification3.Properties;

namespace Welbetor.IA.Rcct4.Dtm.Ui.Verification3.ViewModel
{
    /// <summary>
    /// Wizard page with an empty name and header. All report content is derived from the vfResult
    /// property, so FunctionContext.VFResult must already hold a result before OnNext or any
    /// refresh runs.
    /// </summary>
    public class VerificationReportViewModel : WizardPageBase
    {
        /// <summary>
        /// Forwards the wizard and page id to WizardPageBase and replaces the page's action list
        /// with a single entry.
        /// </summary>
        public VerificationReportViewModel(Wizard wizard, int id)
            : base(wizard, id)
        {
            // Only a Back action, placed on the left, is registered here. EnableDisableButton
            // looks actions up in this list, so a Refresh toggle only has an effect if another
            // part of the wizard adds a Refresh item.
            this.wizardActions = new List<WizardActionItem>() { new WizardActionItem((int)WizardActionId.Back, Welbetor.IA.Rcct4.Dtm.Ui.Verification3.Properties.Resources.Label_Back, Welbetor.IA.Rcct4.Dtm.Ui.Verification3.Properties.Resources.Label_Back, true, true, ActionItemPostion.Left) };
        }

        #region Properties

        /// <summary>
        /// Backing field for ReportViewModel. It stays null until the getter first runs, and from
        /// then on the report is refilled in place instead of being rebuilt.
        /// </summary>
        private ReportViewModel reportViewModel = null;
        /// <summary>
        /// Report data bound by the view. Reading it never returns null, because the getter creates
        /// the instance on first use.
        /// </summary>
        public ReportViewModel ReportViewModel
        {
            get
            {
                // Lazy creation means the culture and the event subscription below are set up
                // exactly once, for the instance made here.
                if (this.reportViewModel == null)
                {
                    // The report's UI culture is built from the LCID of the function context's
                    // current culture, so the report formats text for the same culture the context
                    // uses.
                    this.reportViewModel = new ReportViewModel()
                                               {
                                                   UICultureInfo = new CultureInfo(FunctionContext.CurrentCulture.LCID)
                                               };
                    // The handler is attached only to an instance created by this getter. An
                    // instance handed in through the setter is not subscribed here, so its refresh
                    // requests would not reach RefreshReport.
                    this.reportViewModel.RefreshRequestEvent += new EventHandler(this.reportViewModel_RefreshRequestEvent);
                }

                return this.reportViewModel;
            }

            set
            {
                // UpdateReportData assigns the same instance that ConvertReportModel filled and
                // returned. The assignment therefore mainly serves to raise the change
                // notification after the fields have been updated.
                this.reportViewModel = value;
                // Notifies bindings by the literal property name, so a rename of the property must
                // also change this string.
                this.RaisePropertyChanged("ReportViewModel");
            }
        }

        /// <summary>
        /// Handles the RefreshRequestEvent event of the reportViewModel control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="System.EventArgs"/> instance containing the event data.</param>
        private void reportViewModel_RefreshRequestEvent(object sender, EventArgs e)
        {
            // A refresh requested from inside the report view model takes the same
            // save-then-rebuild path as the Refresh wizard action.
            this.RefreshReport();
        }

        /// <summary>
        /// Both Name and Header return empty strings, so the wizard shows no title text for this
        /// page.
        /// </summary>
        public override string Name
        {
            get
            {
                // An empty string is returned rather than null, so callers can bind or concatenate
                // without a null check.
                return string.Empty;
            }
        }

        public override string Header
        {
            get
            {
                return string.Empty;
            }
        }

        #endregion

        #region Help Variable

        /// <summary>
        /// Threshold for the registered events text: up to 10 events are listed by message, and 11
        /// or more collapse to their event numbers.
        /// </summary>
        private int MAX_REGIESTERED_EVENTS_COUNT_FOR_REPORT = 10;
        /// <summary>
        /// Threshold for each result row's actual events text: up to 6 events are listed by
        /// message, and 7 or more are printed as event numbers. For example, three system sts2 bits
        /// plus four sts3 bits make 7 events, so the device row shows numbers only.
        /// </summary>
        private int MAX_EVENTS_COUNT_FOR_REPORT = 6;
        /// <summary>
        /// Each read goes to FunctionContext.VFResult again rather than caching the result, so the
        /// report always reflects whatever result object the context currently holds.
        /// </summary>
        private VFResult vfResult
        {
            get
            {
                return FunctionContext.VFResult;
            }
        }

        #endregion

        #region Life Time

        /// <summary>
        /// The base OnNext runs first, then the stored drawer and comments are pushed into the
        /// report, and only then is the report rebuilt from the result.
        /// </summary>
        public override void OnNext(IWizardPage from)
        {
            base.OnNext(from);

            // Drawer and Comments are written here, while OnBackButton and RefreshReport read
            // DrawerValue and CommentsValue back out of the report view model.
            ReportViewModel.Drawer = vfResult.VerificationReportInfo.ReportDrawer;
            ReportViewModel.Comments = vfResult.VerificationReportInfo.ReportComments;

            // Rebuilds every report field from vfResult, so the data shown matches the result at
            // the moment the page is entered.
            this.UpdateReportData();
        }

        #endregion


        /// <summary>
        /// Routes wizard button presses; Refresh and Back are handled on this page, and any other
        /// id falls through to the base class.
        /// </summary>
        public override void InvokeWizardAction(int actionId)
        {
            switch ((WizardActionId)actionId)
            {
                // Saves the edited fields and rebuilds the report without leaving the page.
                case WizardActionId.Refresh:
                    this.RefreshReport();
                    break;

                // Saves first; the wizard only navigates back once the save callback,
                // OnDataSaveAction, has run.
                case WizardActionId.Back:
                    this.OnBackButton();
                    break;

                // Any action id this page does not handle is delegated to WizardPageBase.
                default:
                    base.InvokeWizardAction(actionId);
                    break;
            }
        }

        /// <summary>
        /// Completion callback for the save started by OnBackButton. It ends the busy state,
        /// reports a failed save with an error box, restores both buttons and navigates back in
        /// every case.
        /// </summary>
        protected void OnDataSaveAction(bool result, string error)
        {
            // The busy state ends before any message box appears, so the dialog is not shown while
            // the UI is still marked busy.
            this.FunctionContext.EndBusy();

            // On a false result only a generic localized error is shown; the error string passed
            // in is not displayed.
            if (!result)
            {
                this.FunctionContext.FrameUi.ShowMessageBox(Welbetor.IA.Rcct4.Dtm.Ui.Verification3.Properties.Resources.VerificationReportGenerationError, Welbetor.IA.Rcct4.Dtm.Ui.Verification3.Properties.Resources.Rotamass,
                                                            MessageBoxButton.OK, MessageBoxImage.Error);
            }

            // enable the back button
            this.EnableDisableButton(WizardActionId.Back, true);
            // Re-enables both buttons that OnBackButton disabled; Refresh only changes if a
            // matching action exists in the list.
            this.EnableDisableButton(WizardActionId.Refresh, true);
            // Tells the wizard that action states changed, so the restored buttons are redrawn
            // before the page is left.
            this.RaiseFunctionChanged();

            // goto Verification View
            this.Wizard.GoBack();
        }

        /// <summary>
        /// Copies the user's drawer and comments into vfResult and disables the page's buttons, so
        /// a second press cannot start another save. It then saves and lets OnDataSaveAction finish
        /// the navigation.
        /// </summary>
        private void OnBackButton()
        {
            // The edited values must reach vfResult before SaveToDataset runs, otherwise the save
            // would store the previous drawer and comments.
            vfResult.VerificationReportInfo.ReportDrawer = ReportViewModel.DrawerValue;
            vfResult.VerificationReportInfo.ReportComments = ReportViewModel.CommentsValue;

            // disable the back button
            this.EnableDisableButton(WizardActionId.Back, false);
            // Refresh is disabled together with Back, so neither action can run again until the
            // save callback restores them.
            this.EnableDisableButton(WizardActionId.Refresh, false);
            // Publishes the disabled button states to the wizard before the save starts.
            this.RaiseFunctionChanged();

            // save to data set
            this.SaveToDataset(this.OnDataSaveAction);
        }

        /// <summary>
        /// Enables the disable button.
        /// </summary>
        /// <param name="actionId">The action id.</param>
        /// <param name="enabled">if set to <c>true</c> [enabled].</param>
        protected void EnableDisableButton(WizardActionId actionId, bool enabled)
        {
            // Matches the enum value against the integer ID stored on each action item; if there
            // are duplicate ids, only the first match changes.
            WizardActionItem actionItem = this.wizardActions.Find(item => item.ID == (int)actionId);
            // An id that is not in the list is ignored silently instead of throwing.
            if (actionItem != null)
            {
                actionItem.Enabled = enabled;
            }
        }

        /// <summary>
        /// Updates the data in the UI.
        /// </summary>
        private void UpdateReportData()
        {
            // ConvertReportModel mutates and returns the existing report instance; assigning it
            // through the property raises PropertyChanged for ReportViewModel.
            this.ReportViewModel = ConvertReportModel();
        }

        /// <summary>
        /// Refreshes the report.
        /// </summary>
        public void RefreshReport()
        {
            // save to data set
            vfResult.VerificationReportInfo.ReportDrawer = ReportViewModel.DrawerValue;
            // As on the Back path, the user's edits are written to vfResult first, so the save and
            // the rebuilt report both include them.
            vfResult.VerificationReportInfo.ReportComments = ReportViewModel.CommentsValue;

            // Marks the context busy for the duration of the save; the callback below ends it.
            this.FunctionContext.StartBusy();
            // The callback ignores both the result flag and the error text, so the report is
            // rebuilt whether or not the save succeeded.
            this.SaveToDataset(
                (r, error) =>
                {
                    // Ends the busy state in the callback itself, before the rebuild is queued.
                    this.FunctionContext.EndBusy();

                    //update
                    this.FunctionContext.Dispatcher.BeginInvoke((Action)(() =>
                                                                             {
                                                                                 // Debug trace only; Debug.WriteLine calls are
                                                                                 // removed from builds without the DEBUG symbol.
                                                                                 Debug.WriteLine("ReportView -> RefreshReport");

                                                                                 // The rebuild runs through Dispatcher.BeginInvoke,
                                                                                 // so the report fields and PropertyChanged are
                                                                                 // updated on the dispatcher's thread even if the
                                                                                 // save callback arrives on another thread.
                                                                                 this.UpdateReportData();
                                                                                 // OnRefresh on the report view model runs after its
                                                                                 // fields have been refilled, so it sees the new
                                                                                 // data.
                                                                                 this.ReportViewModel.OnRefresh();
                                                                             }), null);
                });
        }

        /// <summary>
        /// Converts the result model.
        /// </summary>
        /// <returns></returns>
        public ReportViewModel ConvertReportModel()
        {
            // Works on the existing report instance, creating it through the lazy getter if
            // needed; every field below is overwritten in place on that object.
            ReportViewModel reportModel = this.ReportViewModel;

            // Any exception while filling stops at that point. Fields assigned before it keep
            // their new values, later ones keep their previous values, and the method still
            // returns the model.
            try
            {
                #region device info

                // The device type is stored as an integer flag: 1 when the device info marks the
                // device as remote, otherwise 0.
                if (vfResult.DeviceInfoItems.IsRemote)
                {
                    reportModel.VerificationDeviceType = 1;
                }
                else
                {
                    reportModel.VerificationDeviceType = 0;
                }

                // Converter Device Info
                reportModel.ModelSuffixCode = vfResult.DeviceInfoItems.ModelSuffixCode;

                // The transmitter serial number, main software revision, operation time and sensor
                // serial number are rewrapped with resource labels, so their displayed names come
                // from these resources rather than from the incoming models.
                DeviceInformationModel transmitterSerialNumberModel = new DeviceInformationModel(Welbetor.IA.Rcct4.Dtm.Ui.Verification3.Properties.Resources.New_TransmitterSerialNumber, vfResult.DeviceInfoItems.TransmitterSerialNumber.Value);
                reportModel.TransmitterSerialNumber = ConvertorDeviceInformationModelToVerificationItem(transmitterSerialNumberModel);

                DeviceInformationModel mainSoftwareRevisionModel = new DeviceInformationModel(Welbetor.IA.Rcct4.Dtm.Ui.Verification3.Properties.Resources.New_MainSoftwareRevision, vfResult.DeviceInfoItems.MainSoftwareRevision.Value);
                reportModel.MainSoftwareRevision = ConvertorDeviceInformationModelToVerificationItem(mainSoftwareRevisionModel);

                // The indicator software revision, tag and sensor software revision keep the names
                // carried by their own models; all of them still go through the value check in
                // ConvertorDeviceInformationModelToVerificationItem.
                reportModel.IndicatiorSoftwareRevision = this.ConvertorDeviceInformationModelToVerificationItem(vfResult.DeviceInfoItems.IndicatiorSoftwareRevision);
                reportModel.Tag = ConvertorDeviceInformationModelToVerificationItem(vfResult.DeviceInfoItems.Tag);

                DeviceInformationModel operationtimeModel = new DeviceInformationModel(Welbetor.IA.Rcct4.Dtm.Ui.Verification3.Properties.Resources.New_OperationTime, vfResult.DeviceInfoItems.Operationtime.Value);
                reportModel.Operationtime = ConvertorDeviceInformationModelToVerificationItem(operationtimeModel);

                DeviceInformationModel sensorSerialNumberModel = new DeviceInformationModel(Welbetor.IA.Rcct4.Dtm.Ui.Verification3.Properties.Resources.New_SensorSerialNumber, vfResult.DeviceInfoItems.SensorSerialNumber.Value);
                reportModel.SensorSerialNumber = ConvertorDeviceInformationModelToVerificationItem(sensorSerialNumberModel);

                reportModel.SensorSoftwareRevision = this.ConvertorDeviceInformationModelToVerificationItem(vfResult.DeviceInfoItems.SensorSoftwareRevision);
                // SK20, KD and Fl20 use the NoTuhc converter, so they always show value and unit
                // even when IsTuhcEnabled is false.
                reportModel.SK20 = this.ConvertorSensorConstantModelToVerificationItemNoTuhc(vfResult.DeviceInfoItems.SK20);
                reportModel.KD = this.ConvertorSensorConstantModelToVerificationItemNoTuhc(vfResult.DeviceInfoItems.KD);
                reportModel.Fl20 = this.ConvertorSensorConstantModelToVerificationItemNoTuhc(vfResult.DeviceInfoItems.Fl20);

                #endregion

                #region Result 

                // The date is computed from the device failure result: it is empty when that
                // result is Blank and the short date string otherwise.
                reportModel.LastCheckDate = GetDateTimeToShortDateString(this.vfResult.DeviceFailureResult.Result, vfResult.DeviceFailureResult.LastTime);

                // The four result rows all follow the same pattern: take the result enum, turn it
                // into a label, build the actual events text, then pack name, events and label
                // into one row.
                VerificationResults deviceFailurResult = vfResult.DeviceFailureResult.Result;
                // For device and hardware failures, a Failed result is labelled as an error.
                string deviceFailureResultStr = ConvertResultToString_FailedShownAsError(deviceFailurResult);
                // The actual events come from the vfResult-level system sts2 and sts3 words, not
                // from the VerificationResultItems copies used for registered events.
                string deviceFailureActualEcents = this.GetDeviceFailureActualEcents(deviceFailurResult, vfResult.SystemAlmSts2, vfResult.SystemAlmSts3);
                reportModel.DeviceState = ConvertorVerificationResult(vfResult.DeviceFailureResult, deviceFailureResultStr, deviceFailureActualEcents);


                // The hardware row decodes only system sts0.
                VerificationResults hardwareFailureResult = vfResult.HardwareFailureResult.Result;
                string hardwareFAilureResultStr = ConvertResultToString_FailedShownAsError(hardwareFailureResult);
                string hardwareFailureActualEcents = this.GetHardwareFailureActualEcents(hardwareFailureResult, vfResult.SystemAlmSts0);
                reportModel.HardwareFailure = ConvertorVerificationResult(vfResult.HardwareFailureResult, hardwareFAilureResultStr, hardwareFailureActualEcents);


                // The sensor and configuration rows use the warning converter, so a Failed result
                // there is labelled as a warning rather than an error.
                VerificationResults sensorRangeResult = vfResult.SensorFailureResult.Result;
                string sensorRangeStr = ConvertResultToString_FailedShownAsWarning(sensorRangeResult);
                // The process sts2, sts3 and sts4 words are decoded together, and their combined
                // count decides between messages and event numbers.
                string sensorRangeActualEvents = this.GetSensorRangeActualEcents(sensorRangeResult, vfResult.ProcessAlmSts2, vfResult.ProcessAlmSts3, vfResult.ProcessAlmSts4);
                reportModel.SensorState = ConvertorVerificationResult(vfResult.SensorFailureResult, sensorRangeStr, sensorRangeActualEvents);

                // The configuration row decodes all seven setting words, sts0 to sts6, as one
                // group.
                VerificationResults configurationResult = vfResult.ConfigurationResult.Result;
                string configurationResultStr = ConvertResultToString_FailedShownAsWarning(configurationResult);
                string configurationActualEvent = this.GetConfigurationActualEcents(configurationResult, vfResult.SettingAlmSts0, vfResult.SettingAlmSts1, vfResult.SettingAlmSts2, vfResult.SettingAlmSts3, vfResult.SettingAlmSts4, vfResult.SettingAlmSts5, vfResult.SettingAlmSts6);
                reportModel.ConfigurationState = ConvertorVerificationResult(vfResult.ConfigurationResult, configurationResultStr, configurationActualEvent);

                // The same report instance is reused on every rebuild, so the list is cleared
                // first; without this, each refresh would append another four rows.
                reportModel.StandardVerificationResult.Clear();
                // The rows are added in a fixed order: device, hardware, sensor, configuration.
                reportModel.StandardVerificationResult.Add(reportModel.DeviceState);
                reportModel.StandardVerificationResult.Add(reportModel.HardwareFailure);
                reportModel.StandardVerificationResult.Add(reportModel.SensorState);
                reportModel.StandardVerificationResult.Add(reportModel.ConfigurationState);

                // Registered events are the bits that differ between each vfResult alarm word and
                // its VerificationResultItems counterpart, described in one string.
                string regisLegacyEvents = this.CreatRegisteredEventsDescription();
                reportModel.RegisteredEvent = new VerificationItemNew(Welbetor.IA.Rcct4.Dtm.Ui.Verification3.Properties.Resources.New_RegisteredEvents, regisLegacyEvents);

                string operationTimeOfLastValidCheck = string.Empty;
                // With IsTuhcEnabled, the operation time of the result is formatted by
                // TubeHealthCheckResultHelper; otherwise the field shows the same resource text
                // used for passed actual events.
                if (vfResult.IsTuhcEnabled)
                {
                    operationTimeOfLastValidCheck = TubeHealthCheckResultHelper.FormatOperateTime(this.vfResult.VerificationResultItems.OperationTimeOfResult);
                }
                else
                {
                    operationTimeOfLastValidCheck = Properties.Resources.New_Passed_ActualEvents1;
                }

                reportModel.OperationTimeOfLastValidCheck = new VerificationItemNew(Welbetor.IA.Rcct4.Dtm.Ui.Verification3.Properties.Resources.New_OperationTimeOfLastValidCheck, operationTimeOfLastValidCheck);
                // These two items go through the converter that checks IsTuhcEnabled, so they show
                // value and unit only when it is set.
                reportModel.CustomerStiffnessDeviationLimit = this.ConvertorSensorConstantModelToVerificationItem(vfResult.VerificationResultItems.CustomerStiffnessDeviationLimit);
                reportModel.NumberOfAccomplishedChecks = this.ConvertorSensorConstantModelToVerificationItem(vfResult.VerificationResultItems.NumberOfAccomplishedChecks);

                // Unlike the last valid check, the reference operation time is always formatted,
                // whatever IsTuhcEnabled holds.
                string operatioTimeOfReference = TubeHealthCheckResultHelper.FormatOperateTime(this.vfResult.VerificationResultItems.OperationTimeOfReference);
                reportModel.OperationTimeOfLastReference = new VerificationItemNew(Welbetor.IA.Rcct4.Dtm.Ui.Verification3.Properties.Resources.New_OperationTimeOfLastReference, operatioTimeOfReference);

                // The reference temperature is rewrapped so that it is shown under the
                // New_SensorTemperature label while keeping its own value and unit.
                SensorConstantModel referenceTempertrueModel = new SensorConstantModel(Welbetor.IA.Rcct4.Dtm.Ui.Verification3.Properties.Resources.New_SensorTemperature, vfResult.VerificationResultItems.ReferenceTemperture.Value, vfResult.VerificationResultItems.ReferenceTemperture.Unit);
                reportModel.ReferenceTemperture = this.ConvertorSensorConstantModelToVerificationItem(referenceTempertrueModel);
                reportModel.ReferenceDensity = this.ConvertorSensorConstantModelToVerificationItem(vfResult.VerificationResultItems.ReferenceDensity);
                reportModel.ReferencePressure = this.ConvertorSensorConstantModelToVerificationItem(vfResult.VerificationResultItems.ReferencePressure);

                // The indicator temperature is also relabelled with New_SensorTemperature, so both
                // temperature items share one display name.
                SensorConstantModel indicatorTempertrueModel = new SensorConstantModel(Welbetor.IA.Rcct4.Dtm.Ui.Verification3.Properties.Resources.New_SensorTemperature, vfResult.VerificationResultItems.IndicatorTemperture.Value, vfResult.VerificationResultItems.IndicatorTemperture.Unit);
                reportModel.IndicatorTemperture = this.ConvertorSensorConstantModelToVerificationItem(indicatorTempertrueModel);
                reportModel.Density = this.ConvertorSensorConstantModelToVerificationItem(vfResult.VerificationResultItems.Density);
                reportModel.Pressure = this.ConvertorSensorConstantModelToVerificationItem(vfResult.VerificationResultItems.Pressure);

                // convert stiffness deviation
                reportModel.StiffnessDeviation = this.ConvertorStiffnessDeviationResult(vfResult.VerificationResultItems.StiffnessDeviation1LastValidValue, vfResult.VerificationResultItems.StiffnessDeviation2LastValidValue);

                //calculate the overall status and messages
                this.GetOverallStatusMessege(reportModel);

                // The remaining stiffness reference and stiffness result items use the
                // IsTuhcEnabled-dependent converter, as the reference values above do.
                reportModel.StiffnessReferenceDateTime = this.ConvertorSensorConstantModelToVerificationItem(vfResult.VerificationResultItems.StiffnessReferenceDateTime);
                reportModel.StiffnessRefenrenceOperationTime = this.ConvertorSensorConstantModelToVerificationItem(vfResult.VerificationResultItems.StiffnessReferenceOperationTime);
                reportModel.StiffnessReferenceStiffnessInletFactory = this.ConvertorSensorConstantModelToVerificationItem(vfResult.VerificationResultItems.StiffnessReferenceStiffnessInletFactory);
                reportModel.StiffnessReferenceStiffnessOutletFactory = this.ConvertorSensorConstantModelToVerificationItem(vfResult.VerificationResultItems.StiffnessReferenceStiffnessOutletFactory);

                reportModel.StiffnessReferenceSensorTemperature = this.ConvertorSensorConstantModelToVerificationItem(vfResult.VerificationResultItems.StiffnessReferenceSensorTemperature);
                reportModel.StiffnessReferenceDensity = this.ConvertorSensorConstantModelToVerificationItem(vfResult.VerificationResultItems.StiffnessReferenceDensity);
                reportModel.StiffnessReferencePressure = this.ConvertorSensorConstantModelToVerificationItem(vfResult.VerificationResultItems.StiffnessReferencePressure);
                reportModel.StiffnessReferenceStiffnessInlet = this.ConvertorSensorConstantModelToVerificationItem(vfResult.VerificationResultItems.StiffnessReferenceStiffnessInlet);
                reportModel.StiffnessReferenceStiffnessOutlet = this.ConvertorSensorConstantModelToVerificationItem(vfResult.VerificationResultItems.StiffnessReferenceStiffnessOutlet);

                reportModel.StiffnessResultOperationTime = this.ConvertorSensorConstantModelToVerificationItem(vfResult.VerificationResultItems.StiffnessResultOperationTime);
                reportModel.StiffnessResultSensorTemperature = this.ConvertorSensorConstantModelToVerificationItem(vfResult.VerificationResultItems.StiffnessResultSensorTemperature);
                reportModel.StiffnessResultDensity = this.ConvertorSensorConstantModelToVerificationItem(vfResult.VerificationResultItems.StiffnessResultDensity);
                reportModel.StiffnessResultPressure = this.ConvertorSensorConstantModelToVerificationItem(vfResult.VerificationResultItems.StiffnessResultPressure);
                #endregion
            }
            catch
            {

            }

            // Returns the same object held by the ReportViewModel property, however far the
            // filling got.
            return reportModel;
        }

        /// <summary>
        /// Collects the changed-bit events from all thirteen alarm words and turns them into one
        /// string. The order is system sts0, sts2, sts3, then process sts2 to sts4, then setting
        /// sts0 to sts6, so the text lists events in that order.
        /// </summary>
        private string CreatRegisteredEventsDescription()
        {
            var listEvntItem = new List<EventItemModel>();

            // Each helper returns an empty list when its two words are equal, so unchanged words
            // add nothing to the combined list.
            var sysSts0ItemList = GetRegisteredEventsSystemAlmSts0();
            var sysSts2ItemList = GetRegisteredEventsSystemAlmSts2();
            var sysSts3ItemList = GetRegisteredEventsSystemAlmSts3();
            listEvntItem.AddRange(sysSts0ItemList);
            listEvntItem.AddRange(sysSts2ItemList);
            listEvntItem.AddRange(sysSts3ItemList);

            var proSts2ItemList = GetRegisteredEventsProcessAlmSts2();
            var proSts3ItemList = GetRegisteredEventsProcessAlmSts3();
            var proSts4ItemList = GetRegisteredEventsProcessAlmSts4();
            listEvntItem.AddRange(proSts2ItemList);
            listEvntItem.AddRange(proSts3ItemList);
            listEvntItem.AddRange(proSts4ItemList);

            var setSts0ItemList = GetRegisteredEventsSettingAlmSts0();
            var setSts1ItemList = GetRegisteredEventsSettingAlmSts1();
            var setSts2ItemList = GetRegisteredEventsSettingAlmSts2();
            var setSts3ItemList = GetRegisteredEventsSettingAlmSts3();
            var setSts4ItemList = GetRegisteredEventsSettingAlmSts4();
            var setSts5ItemList = GetRegisteredEventsSettingAlmSts5();
            var setSts6ItemList = GetRegisteredEventsSettingAlmSts6();
            listEvntItem.AddRange(setSts0ItemList);
            listEvntItem.AddRange(setSts1ItemList);
            listEvntItem.AddRange(setSts2ItemList);
            listEvntItem.AddRange(setSts3ItemList);
            listEvntItem.AddRange(setSts4ItemList);
            listEvntItem.AddRange(setSts5ItemList);
            listEvntItem.AddRange(setSts6ItemList);

            // The total count across all words, not the count per word, decides the output format.
            return this.PrintRegisteredEvents(listEvntItem);
        }

        /// <summary>
        /// Formats the registered events from a single list starting with an empty string. For
        /// example, two events give "msgA;msgB", while eleven events give their eleven event
        /// numbers joined by semicolons.
        /// </summary>
        private string PrintRegisteredEvents(List<EventItemModel> events)
        {
            string info = string.Empty;

            // The comparison is strict: exactly 10 events are still printed as messages.
            if (events.Count > MAX_REGIESTERED_EVENTS_COUNT_FOR_REPORT)
            {
                info = this.PrintEventNo(info, events);
            }
            else
            {
                info = this.PrintEventMessage(info, events);
            }

            return info;
        }

        /// <summary>
        /// Each GetRegisteredEvents method compares the vfResult-level word with the
        /// VerificationResultItems word of the same name and decodes the bits that differ. This one
        /// handles setting sts6, whose table has only bit 0.
        /// </summary>
        private List<EventItemModel> GetRegisteredEventsSettingAlmSts6()
        {

            List<EventItemModel> registeredEvents = new List<EventItemModel>();

            // preValue comes from vfResult itself and curValue from VerificationResultItems;
            // swapping them gives the same XOR, so the order does not change the result.
            int preValue = vfResult.SettingAlmSts6;
            int curValue = vfResult.VerificationResultItems.SettingAlmSts6;

            // For example, preValue 5 (0101) and curValue 6 (0110) give 3 (0011), so bits 0 and 1
            // are reported whether they were set or cleared.
            int result = this.GetDifferentiationResult(preValue, curValue);

            // A zero difference skips the table lookup and returns the empty list created above.
            if (result != 0)
            {
                registeredEvents = this.GetSettingAlmSts6Events(result);
            }
            return registeredEvents;
        }

        /// <summary>
        /// Compares the two setting sts5 words and returns the events for every changed bit, using
        /// the table that covers bits 0 to 7.
        /// </summary>
        private List<EventItemModel> GetRegisteredEventsSettingAlmSts5()
        {
            List<EventItemModel> registeredEvents = new List<EventItemModel>();

            int preValue = vfResult.SettingAlmSts5;
            int curValue = vfResult.VerificationResultItems.SettingAlmSts5;

            int result = this.GetDifferentiationResult(preValue, curValue);

            if (result != 0)
            {
                registeredEvents = this.GetSettingAlmSts5Events(result);
            }

            return registeredEvents;
        }

        /// <summary>
        /// Compares the two setting sts4 words; its table covers only bits 0 to 4, so a change in
        /// any higher bit produces no event.
        /// </summary>
        private List<EventItemModel> GetRegisteredEventsSettingAlmSts4()
        {
            List<EventItemModel> registeredEvents = new List<EventItemModel>();

            int preValue = vfResult.SettingAlmSts4;
            int curValue = vfResult.VerificationResultItems.SettingAlmSts4;

            int result = this.GetDifferentiationResult(preValue, curValue);

            if (result != 0)
            {
                registeredEvents = this.GetSettingAlmSts4Events(result);
            }

            return registeredEvents;
        }

        /// <summary>
        /// Compares the two setting sts3 words and decodes changed bits 0 to 7.
        /// </summary>
        private List<EventItemModel> GetRegisteredEventsSettingAlmSts3()
        {
            List<EventItemModel> registeredEvents = new List<EventItemModel>();

            int preValue = vfResult.SettingAlmSts3;
            int curValue = vfResult.VerificationResultItems.SettingAlmSts3;

            int result = this.GetDifferentiationResult(preValue, curValue);

            if (result != 0)
            {
                registeredEvents = this.GetSettingAlmSts3Events(result);
            }

            return registeredEvents;
        }

        /// <summary>
        /// Compares the two setting sts2 words; only bits 0 to 3 have table entries.
        /// </summary>
        private List<EventItemModel> GetRegisteredEventsSettingAlmSts2()
        {
            List<EventItemModel> registeredEvents = new List<EventItemModel>();

            int preValue = vfResult.SettingAlmSts2;
            int curValue = vfResult.VerificationResultItems.SettingAlmSts2;

            int result = this.GetDifferentiationResult(preValue, curValue);

            if (result != 0)
            {
                registeredEvents = this.GetSettingAlmSts2Events(result);
            }

            return registeredEvents;
        }

        /// <summary>
        /// Compares the two setting sts1 words and decodes changed bits 0 to 7.
        /// </summary>
        private List<EventItemModel> GetRegisteredEventsSettingAlmSts1()
        {
            List<EventItemModel> registeredEvents = new List<EventItemModel>();

            int preValue = vfResult.SettingAlmSts1;
            int curValue = vfResult.VerificationResultItems.SettingAlmSts1;

            int result = this.GetDifferentiationResult(preValue, curValue);

            if (result != 0)
            {
                registeredEvents = this.GetSettingAlmSts1Events(result);
            }

            return registeredEvents;
        }

        /// <summary>
        /// Compares the two setting sts0 words and decodes changed bits 0 to 7.
        /// </summary>
        private List<EventItemModel> GetRegisteredEventsSettingAlmSts0()
        {
            List<EventItemModel> registeredEvents = new List<EventItemModel>();

            int preValue = vfResult.SettingAlmSts0;
            int curValue = vfResult.VerificationResultItems.SettingAlmSts0;

            int result = this.GetDifferentiationResult(preValue, curValue);

            if (result != 0)
            {
                registeredEvents = this.GetSettingAlmSts0Events(result);
            }

            return registeredEvents;
        }

        /// <summary>
        /// Compares the two process sts4 words; only bits 0 to 5 have table entries.
        /// </summary>
        private List<EventItemModel> GetRegisteredEventsProcessAlmSts4()
        {
            List<EventItemModel> registeredEvents = new List<EventItemModel>();

            int preValue = vfResult.ProcessAlmSts4;
            int curValue = vfResult.VerificationResultItems.ProcessAlmSts4;

            int result = this.GetDifferentiationResult(preValue, curValue);

            if (result != 0)
            {
                registeredEvents = this.GetProcessAlmSts4Events(result);
            }

            return registeredEvents;
        }

        /// <summary>
        /// Compares the two process sts3 words and decodes changed bits 0 to 7.
        /// </summary>
        private List<EventItemModel> GetRegisteredEventsProcessAlmSts3()
        {
            List<EventItemModel> registeredEvents = new List<EventItemModel>();

            int preValue = vfResult.ProcessAlmSts3;
            int curValue = vfResult.VerificationResultItems.ProcessAlmSts3;

            int result = this.GetDifferentiationResult(preValue, curValue);

            if (result != 0)
            {
                registeredEvents = this.GetProcessAlmSts3Events(result);
            }

            return registeredEvents;
        }

        /// <summary>
        /// Compares the two process sts2 words and decodes changed bits 0 to 7.
        /// </summary>
        private List<EventItemModel> GetRegisteredEventsProcessAlmSts2()
        {
            List<EventItemModel> registeredEvents = new List<EventItemModel>();

            int preValue = vfResult.ProcessAlmSts2;
            int curValue = vfResult.VerificationResultItems.ProcessAlmSts2;

            int result = this.GetDifferentiationResult(preValue, curValue);

            if (result != 0)
            {
                registeredEvents = this.GetProcessAlmSts2Events(result);
            }

            return registeredEvents;
        }

        /// <summary>
        /// Compares the two system sts3 words; only bits 0 to 6 have table entries.
        /// </summary>
        private List<EventItemModel> GetRegisteredEventsSystemAlmSts3()
        {
            List<EventItemModel> registeredEvents = new List<EventItemModel>();

            int preValue = vfResult.SystemAlmSts3;
            int curValue = vfResult.VerificationResultItems.SystemAlmSts3;

            int result = this.GetDifferentiationResult(preValue, curValue);

            if (result != 0)
            {
                registeredEvents = this.GetSystemAlmSts3Events(result);
            }

            return registeredEvents;
        }

        /// <summary>
        /// Compares the two system sts2 words and decodes changed bits 0 to 7.
        /// </summary>
        private List<EventItemModel> GetRegisteredEventsSystemAlmSts2()
        {
            List<EventItemModel> registeredEvents = new List<EventItemModel>();

            int preValue = vfResult.SystemAlmSts2;
            int curValue = vfResult.VerificationResultItems.SystemAlmSts2;

            int result = this.GetDifferentiationResult(preValue, curValue);

            if (result != 0)
            {
                registeredEvents = this.GetSystemAlmSts2Events(result);
            }

            return registeredEvents;
        }

        /// <summary>
        /// Compares the two system sts0 words and decodes changed bits 0 to 7.
        /// </summary>
        private List<EventItemModel> GetRegisteredEventsSystemAlmSts0()
        {
            List<EventItemModel> registeredEvents = new List<EventItemModel>();

            int preValue = vfResult.SystemAlmSts0;
            int curValue = vfResult.VerificationResultItems.SystemAlmSts0;

            int result = this.GetDifferentiationResult(preValue, curValue);

            if (result != 0)
            {
                registeredEvents = this.GetSystemAlmSts0Events(result);
            }

            return registeredEvents;
        }

        /// <summary>
        /// Returns a mask of the bits that differ between two status words, or 0 when they are
        /// equal.
        /// </summary>
        private int GetDifferentiationResult(int preValue, int curValue)
        {
            int result = 0;
            // Equal inputs would XOR to 0 anyway; the check just returns 0 without doing the XOR.
            if (preValue != curValue)
            {
                // XOR sets exactly the bits whose state differs, for example 12 (1100) ^ 10 (1010)
                // = 6 (0110).
                result = (preValue ^ curValue);
            }

            return result;
        }

        /// <summary>
        /// Turns a check date into display text, hiding it for results that were never produced.
        /// </summary>
        public string GetDateTimeToShortDateString(VerificationResults result, DateTime datetime)
        {
            string status = string.Empty;
            // A Blank result gives an empty string, whatever the date holds.
            if (result == VerificationResults.Blank)
            {
                status = string.Empty;
            }
            else
            {
                // ToShortDateString formats with the current thread culture, which may differ from
                // the report's UICultureInfo.
                status = datetime.ToShortDateString();
            }

            return status;
        }

        /// <summary>
        /// Sets the overall status label and the fixed overall message on the report from
        /// VerificationResultItems.OverallStatusResult.
        /// </summary>
        private void GetOverallStatusMessege(ReportViewModel reportModel)
        {
            // The initial value matches the default branch, so any status outside Passed, Failed
            // and Warning shows the Unknown text.
            string Result = Welbetor.IA.Rcct4.Dtm.Ui.Verification3.Properties.Resources.Unknown;
            // Here a Failed overall status uses the big error label, unlike the stiffness rows,
            // which use Label_Result_Failed.
            switch (vfResult.VerificationResultItems.OverallStatusResult)
            {
                case ResultStatus.Passed:
                    Result = Properties.Resources.Label_Big_Passed;
                    break;
                case ResultStatus.Failed:
                    Result = Properties.Resources.Label_Big_Error;
                    break;
                case ResultStatus.Warning:
                    Result = Properties.Resources.Label_Big_Warning;
                    break;
                default:
                    Result = Properties.Resources.Unknown;
                    break;
            }
            reportModel.OverallStatusResult = Result;
            // The message is the same resource text whatever the status is.
            reportModel.OverallStatusMessage = Properties.Resources.OverallResultFlowmeter;
        }

        /// <summary>
        /// Packs one result row: the name comes from the VerificationResult, and the events text
        /// and result label come from the caller.
        /// </summary>
        private VerificationResultItemNew ConvertorVerificationResult(VerificationResult verificationResult, string resultStr, string events)
        {
            // The constructor arguments are in the order name, events, result label; swapping the
            // two strings would show the label in the events column.
            VerificationResultItemNew verLegacyItemNew = new VerificationResultItemNew(verificationResult.Name, events, resultStr);

            return verLegacyItemNew;
        }

        /// <summary>
        /// Maps a result to its label, using the error label for Failed. Used for the device and
        /// hardware rows.
        /// </summary>
        private string ConvertResultToString_FailedShownAsError(VerificationResults verificationResult)
        {
            string resultStr = string.Empty;
            // Passed, Failed, Unknown and NA each have a label; any other value, including Blank,
            // falls through to an empty string.
            if (verificationResult == VerificationResults.Passed)
            {
                resultStr = Properties.Resources.Label_Big_Passed;
            }
            else if (verificationResult == VerificationResults.Failed)
            {
                resultStr = Properties.Resources.Label_Error;
            }
            else if (verificationResult == VerificationResults.Unknown)
            {
                resultStr = Properties.Resources.Label_Result_Unknown;
            }
            else if (verificationResult == VerificationResults.NA)
            {
                resultStr = Properties.Resources.Label_Result_NA;
            }

            return resultStr;
        }

        /// <summary>
        /// Same mapping as the error variant except that Failed becomes the warning label; used for
        /// the sensor and configuration rows.
        /// </summary>
        private string ConvertResultToString_FailedShownAsWarning(VerificationResults verificationResult)
        {
            string resultStr = string.Empty;
            if (verificationResult == VerificationResults.Passed)
            {
                resultStr = Properties.Resources.Label_Big_Passed;
            }
            else if (verificationResult == VerificationResults.Failed)
            {
                // This is the only branch that differs from
                // ConvertResultToString_FailedShownAsError.
                resultStr = Properties.Resources.Label_Warning;
            }
            else if (verificationResult == VerificationResults.Unknown)
            {
                resultStr = Properties.Resources.Label_Result_Unknown;
            }
            else if (verificationResult == VerificationResults.NA)
            {
                resultStr = Properties.Resources.Label_Result_NA;
            }
            return resultStr;
        }

        /// <summary>
        /// Maps the stiffness deviation status to the label shown on both tube rows.
        /// </summary>
        private string ConvertStiffnessdeviationResultToString(ResultStatus resultStatus)
        {
            string resultStr = string.Empty;
            switch (resultStatus)
            {
                case ResultStatus.Passed:
                    resultStr = Properties.Resources.Label_Big_Passed;
                    break;
                case ResultStatus.Warning:
                    resultStr = Properties.Resources.Label_Warning;
                    break;
                // Failed uses Label_Result_Failed here, not the error label used for failed device
                // and hardware rows.
                case ResultStatus.Failed:
                    resultStr = Properties.Resources.Label_Result_Failed;
                    break;
                // Unknown or any other status gives an empty label.
                default:
                    resultStr = string.Empty;
                    break;
            }
            return resultStr;
        }

        /// <summary>
        /// Formats a sensor constant as value immediately followed by unit, with no separator, and
        /// ignores IsTuhcEnabled; for example, value 12.5 with unit "kg" becomes "12.5kg".
        /// </summary>
        private VerificationItemNew ConvertorSensorConstantModelToVerificationItemNoTuhc(SensorConstantModel sensorConstantModel)
        {
            string stringValue = string.Format("{0}{1}", sensorConstantModel.Value, sensorConstantModel.Unit);
            VerificationItemNew verLegacyItem = new VerificationItemNew(sensorConstantModel.Name, stringValue);

            return verLegacyItem;
        }

        /// <summary>
        /// Converters the sensor constant model to verification item.
        /// </summary>
        /// <param name="sensorConstantModel">The sensor constant model.</param>
        /// <returns></returns>
        private VerificationItemNew ConvertorSensorConstantModelToVerificationItem(SensorConstantModel sensorConstantModel)
        {
            // Unlike the NoTuhc variant, the displayed value depends on IsTuhcEnabled.
            string stringValue = string.Empty;
            if (vfResult.IsTuhcEnabled)
            {
                // With the flag set, the value and unit are joined with no space, as in
                // "1000kg/m3".
                stringValue = string.Format("{0}{1}", sensorConstantModel.Value, sensorConstantModel.Unit);
            }
            else
            {
                // Without the flag, every item using this converter shows the same resource text,
                // and its own value and unit are not shown.
                stringValue = Properties.Resources.New_Passed_ActualEvents1;
            }

            VerificationItemNew verLegacyItem = new VerificationItemNew(sensorConstantModel.Name, stringValue);

            return verLegacyItem;
        }

        /// <summary>
        /// Converters the device information model to verification item.
        /// </summary>
        /// <param name="deviceInformationModel">The device information model.</param>
        /// <returns></returns>
        private VerificationItemNew ConvertorDeviceInformationModelToVerificationItem(DeviceInformationModel deviceInformationModel)
        {
            // Passes device information through unchanged except for one exact literal value.
            string stringValue = deviceInformationModel.Value;
            // string.Compare returns 0 only for an equal string, so a value of exactly "R0.00.00"
            // is replaced by the no-display label; a null value compares unequal and is passed
            // through as null.
            if (string.Compare(stringValue, @"R0.00.00") == 0)
            {
                stringValue = Welbetor.IA.Rcct4.Dtm.Ui.Verification3.Properties.Resources.Label_no_display_available;
            }

            VerificationItemNew verLegacyItem = new VerificationItemNew(deviceInformationModel.Name, stringValue);

            return verLegacyItem;
        }

        /// <summary>
        /// convert stiffness deviation
        /// </summary>
        /// <param name="stiffnessDeviation1LastValidValue">The stiffness deviation1 last valid value.</param>
        /// <param name="stiffnessDeviation2LastValidValue">The stiffness deviation2 last valid value.</param>
        /// <returns></returns>
        private List<VerificationResultItemNew> ConvertorStiffnessDeviationResult(float stiffnessDeviation1LastValidValue, float stiffnessDeviation2LastValidValue)
        {
            // Always returns two rows, tube 1 and then tube 2, in either branch.
            List<VerificationResultItemNew> verLegacyresultItemNewList = new List<VerificationResultItemNew>();
            VerificationResultItemNew item1 = null;
            VerificationResultItemNew item2 = null;

            ResponseProcess responseProcess = new ResponseProcess();

            // Both tubes share this single status label, taken from the one
            // StiffnessdeviationResult value.
            string resultStatus = ConvertStiffnessdeviationResultToString(vfResult.VerificationResultItems.StiffnessdeviationResult);

            // With IsTuhcEnabled, each row shows its deviation as a percentage; otherwise both the
            // value and the status columns show the passed actual events text.
            if (vfResult.IsTuhcEnabled)
            {
                // The "0.00" format rounds to two decimals and uses the current culture's decimal
                // separator, so 1.234f becomes "1.23%", or "1,23%" under a comma-decimal culture.
                string value1 = string.Format("{0}%", stiffnessDeviation1LastValidValue.ToString("0.00"));
                string value2 = string.Format("{0}%", stiffnessDeviation2LastValidValue.ToString("0.00"));

                item1 = new VerificationResultItemNew(Welbetor.IA.Rcct4.Dtm.Ui.Verification3.Properties.Resources.New_StiffnessDeviationTube1, value1, resultStatus);
                item2 = new VerificationResultItemNew(Welbetor.IA.Rcct4.Dtm.Ui.Verification3.Properties.Resources.New_StiffnessDeviationTube2, value2, resultStatus);
            }
            else
            {
                // In this branch the computed resultStatus is not used; the same resource text
                // fills both the value and the result columns.
                item1 = new VerificationResultItemNew(Welbetor.IA.Rcct4.Dtm.Ui.Verification3.Properties.Resources.New_StiffnessDeviationTube1, Welbetor.IA.Rcct4.Dtm.Ui.Verification3.Properties.Resources.New_Passed_ActualEvents1, Welbetor.IA.Rcct4.Dtm.Ui.Verification3.Properties.Resources.New_Passed_ActualEvents1);
                item2 = new VerificationResultItemNew(Welbetor.IA.Rcct4.Dtm.Ui.Verification3.Properties.Resources.New_StiffnessDeviationTube2, Welbetor.IA.Rcct4.Dtm.Ui.Verification3.Properties.Resources.New_Passed_ActualEvents1, Welbetor.IA.Rcct4.Dtm.Ui.Verification3.Properties.Resources.New_Passed_ActualEvents1);
            }

            verLegacyresultItemNewList.Add(item1);
            verLegacyresultItemNewList.Add(item2);
            return verLegacyresultItemNewList;
        }

        /// <summary>
        /// Appends each event's message to msg, putting a semicolon only between entries. Because
        /// it takes and returns the running string, successive calls chain into one list: "" then
        /// [A,B] gives "A;B", and a further [C] gives "A;B;C".
        /// </summary>
        private string PrintEventMessage(string msg, List<EventItemModel> list)
        {
            // A null or empty list returns msg unchanged, so empty categories add no stray
            // separators.
            if (list != null && list.Count > 0)
            {
                list.ForEach(em =>
                {
                    // The separator is added only when msg already has text; if the first message
                    // is empty, no semicolon goes before the next one.
                    if (!string.IsNullOrEmpty(msg))
                    {
                        msg += ";";
                    }
                    msg += em.EvntMessage;
                });

            }
            return msg;
        }

        /// <summary>
        /// Same joining rule as PrintEventMessage, but it appends EventNo instead of the message
        /// text, which keeps long event lists short.
        /// </summary>
        private string PrintEventNo(string msg, List<EventItemModel> list)
        {
            if (list != null && list.Count > 0)
            {
                list.ForEach(em =>
                {
                    if (!string.IsNullOrEmpty(msg))
                    {
                        msg += ";";
                    }
                    // Event numbers are strings such as "101", appended as they are.
                    msg += em.EventNo;
                });

            }
            return msg;
        }

        /// <summary>
        /// Builds the device row's events text from the system sts2 and sts3 words. It returns the
        /// passed text for Passed, otherwise the decoded events, listed by message or by number.
        /// </summary>
        private string GetDeviceFailureActualEcents(VerificationResults verificationResult, int sts2, int sts3)
        {
            string info = string.Empty;

            // Any result other than Passed, including Failed, Unknown, NA and Blank, decodes the
            // alarm words.
            if (verificationResult == VerificationResults.Passed)
            {
                info = Properties.Resources.New_Passed_ActualEvents1;
            }
            else
            {
                // Both words are decoded before counting, because the format is chosen from their
                // combined count.
                var system_alm_sts2List = GetSystemAlmSts2Events(sts2);
                var system_alm_sts3List = GetSystemAlmSts3Events(sts3);

                // For example, 4 events plus 3 events is 7, which is more than 6, so all seven are
                // printed as numbers: sts2 events first, then sts3.
                if ((system_alm_sts2List.Count + system_alm_sts3List.Count) > MAX_EVENTS_COUNT_FOR_REPORT)
                {
                    info = this.PrintEventNo(info, system_alm_sts2List);
                    info = this.PrintEventNo(info, system_alm_sts3List);
                }
                else
                {
                    info = this.PrintEventMessage(info, system_alm_sts2List);
                    info = this.PrintEventMessage(info, system_alm_sts3List);
                }
            }

            return info;
        }

        /// <summary>
        /// Builds the hardware row's events text from system sts0 alone, using the same threshold
        /// of 6.
        /// </summary>
        private string GetHardwareFailureActualEcents(VerificationResults verificationResult, int sts0)
        {
            string info = string.Empty;

            if (verificationResult == VerificationResults.Passed)
            {
                info = Properties.Resources.New_Passed_ActualEvents1;
            }
            else
            {
                var system_alm_sts0List = this.GetSystemAlmSts0Events(sts0);

                // The system sts0 table has eight bits, so numbers are used only when 7 or 8 of
                // them are set.
                if (system_alm_sts0List.Count > MAX_EVENTS_COUNT_FOR_REPORT)
                {
                    info = this.PrintEventNo(info, system_alm_sts0List);
                }
                else
                {
                    info = this.PrintEventMessage(info, system_alm_sts0List);
                }
            }

            // Removes trailing spaces and then trailing semicolons from the final text, including
            // the passed text, so a message ending in "; " does not leave a dangling separator.
            info = info.TrimEnd(' ').TrimEnd(';');
            return info;
        }

        /// <summary>
        /// Builds the sensor row's events text from process sts2, sts3 and sts4, which are decoded
        /// together and then counted as one group.
        /// </summary>
        private string GetSensorRangeActualEcents(VerificationResults verificationResult, int sts2, int sts3, int sts4)
        {
            string info = string.Empty;

            if (verificationResult == VerificationResults.Passed)
            {
                info = Properties.Resources.New_Passed_ActualEvents1;
            }
            else
            {
                var proSts2List = GetProcessAlmSts2Events(sts2);
                var proSts3List = GetProcessAlmSts3Events(sts3);
                var proSts4List = GetProcessAlmSts4Events(sts4);

                // With up to 22 possible events across the three tables, any total above 6
                // switches all three lists to event numbers, keeping the order sts2, sts3, sts4.
                if ((proSts2List.Count + proSts3List.Count + proSts4List.Count) > MAX_EVENTS_COUNT_FOR_REPORT)
                {
                    info = this.PrintEventNo(info, proSts2List);
                    info = this.PrintEventNo(info, proSts3List);
                    info = this.PrintEventNo(info, proSts4List);
                }
                else
                {
                    info = this.PrintEventMessage(info, proSts2List);
                    info = this.PrintEventMessage(info, proSts3List);
                    info = this.PrintEventMessage(info, proSts4List);
                }
            }

            // Calling ToString on a string returns the string itself; the trims then remove
            // trailing spaces and semicolons as in the hardware row.
            string message = info.ToString().TrimEnd(' ').TrimEnd(';');

            return message;
        }

        /// <summary>
        /// Builds the configuration row's events text from all seven setting words, decoded and
        /// counted as one group.
        /// </summary>
        private string GetConfigurationActualEcents(VerificationResults verificationResult, int sts0, int sts1, int sts2, int sts3, int sts4, int sts5, int sts6)
        {
            string info = string.Empty;

            if (verificationResult == VerificationResults.Passed)
            {
                info = Properties.Resources.New_Passed_ActualEvents1;
            }
            else
            {
                var setSts0List = this.GetSettingAlmSts0Events(sts0);
                var setSts1List = this.GetSettingAlmSts1Events(sts1);
                var setSts2List = this.GetSettingAlmSts2Events(sts2);
                var setSts3List = this.GetSettingAlmSts3Events(sts3);
                var setSts4List = this.GetSettingAlmSts4Events(sts4);
                var setSts5List = this.GetSettingAlmSts5Events(sts5);
                var setSts6List = this.GetSettingAlmSts6Events(sts6);

                // The seven counts are summed, so even one event in each of seven words (total 7)
                // switches the whole row to event numbers.
                if ((setSts0List.Count + setSts1List.Count + setSts2List.Count + setSts3List.Count + setSts4List.Count + setSts5List.Count + setSts6List.Count) > MAX_EVENTS_COUNT_FOR_REPORT)
                {
                    info = this.PrintEventNo(info, setSts0List);
                    info = this.PrintEventNo(info, setSts1List);
                    info = this.PrintEventNo(info, setSts2List);
                    info = this.PrintEventNo(info, setSts3List);
                    info = this.PrintEventNo(info, setSts4List);
                    info = this.PrintEventNo(info, setSts5List);
                    info = this.PrintEventNo(info, setSts6List);
                }
                else
                {
                    info = this.PrintEventMessage(info, setSts0List);
                    info = this.PrintEventMessage(info, setSts1List);
                    info = this.PrintEventMessage(info, setSts2List);
                    info = this.PrintEventMessage(info, setSts3List);
                    info = this.PrintEventMessage(info, setSts4List);
                    info = this.PrintEventMessage(info, setSts5List);
                    info = this.PrintEventMessage(info, setSts6List);
                }
            }

            // Trailing spaces and semicolons are trimmed from the configuration text too.
            string message = info.ToString().TrimEnd(' ').TrimEnd(';');

            return message;
        }


        /// <summary>
        /// Gets the system alm STS0 events.
        /// </summary>
        /// <param name="sts0">The STS0.</param>
        /// <returns></returns>
        private List<EventItemModel> GetSystemAlmSts0Events(int sts0)
        {
            // Each table entry pairs a single-bit mask with an event number and a localized
            // message, and the table order becomes the output order.
            List<EventItemModel> events = new List<EventItemModel>();
            // (uint)Math.Pow(2, n) gives the mask for bit n: 1, 2, 4, up to 128 for bit 7.
            events.Add(new EventItemModel((uint)Math.Pow(2, 0), "101", Welbetor.IA.Rcct4.Dtm.Ui.Verification3.Properties.Resources.Event_System_Alm_Sts0_Bit0));
            events.Add(new EventItemModel((uint)Math.Pow(2, 1), "102", Welbetor.IA.Rcct4.Dtm.Ui.Verification3.Properties.Resources.Event_System_Alm_Sts0_Bit1));
            events.Add(new EventItemModel((uint)Math.Pow(2, 2), "103", Welbetor.IA.Rcct4.Dtm.Ui.Verification3.Properties.Resources.Event_System_Alm_Sts0_Bit2));
            events.Add(new EventItemModel((uint)Math.Pow(2, 3), "104", Welbetor.IA.Rcct4.Dtm.Ui.Verification3.Properties.Resources.Event_System_Alm_Sts0_Bit3));
            // In this table bit 4 carries event number "106" and bit 5 carries "105", so the event
            // numbers are not in bit order here.
            events.Add(new EventItemModel((uint)Math.Pow(2, 4), "106", Welbetor.IA.Rcct4.Dtm.Ui.Verification3.Properties.Resources.Event_System_Alm_Sts0_Bit4));
            events.Add(new EventItemModel((uint)Math.Pow(2, 5), "105", Welbetor.IA.Rcct4.Dtm.Ui.Verification3.Properties.Resources.Event_System_Alm_Sts0_Bit5));
            events.Add(new EventItemModel((uint)Math.Pow(2, 6), "107", Welbetor.IA.Rcct4.Dtm.Ui.Verification3.Properties.Resources.Event_System_Alm_Sts0_Bit6));
            events.Add(new EventItemModel((uint)Math.Pow(2, 7), "108", Welbetor.IA.Rcct4.Dtm.Ui.Verification3.Properties.Resources.Event_System_Alm_Sts0_Bit7));

            return this.GetStsEvents(sts0, events);
        }

        /// <summary>
        /// Gets the system alm STS2 events.
        /// </summary>
        /// <param name="sts2">The STS2.</param>
        /// <returns></returns>
        private List<EventItemModel> GetSystemAlmSts2Events(int sts2)
        {
            // Eight entries cover bits 0 to 7 of system sts2; higher bits of the word are not
            // decoded.
            List<EventItemModel> events = new List<EventItemModel>();
            events.Add(new EventItemModel((uint)Math.Pow(2, 0), "121", Welbetor.IA.Rcct4.Dtm.Ui.Verification3.Properties.Resources.Event_System_Alm_Sts2_bit0));
            events.Add(new EventItemModel((uint)Math.Pow(2, 1), "122", Welbetor.IA.Rcct4.Dtm.Ui.Verification3.Properties.Resources.Event_System_Alm_Sts2_bit1));
            events.Add(new EventItemModel((uint)Math.Pow(2, 2), "123", Welbetor.IA.Rcct4.Dtm.Ui.Verification3.Properties.Resources.Event_System_Alm_Sts2_bit2));
            events.Add(new EventItemModel((uint)Math.Pow(2, 3), "124", Welbetor.IA.Rcct4.Dtm.Ui.Verification3.Properties.Resources.Event_System_Alm_Sts2_bit3));
            events.Add(new EventItemModel((uint)Math.Pow(2, 4), "125", Welbetor.IA.Rcct4.Dtm.Ui.Verification3.Properties.Resources.Event_System_Alm_Sts2_bit4));
            events.Add(new EventItemModel((uint)Math.Pow(2, 5), "126", Welbetor.IA.Rcct4.Dtm.Ui.Verification3.Properties.Resources.Event_System_Alm_Sts2_bit5));
            events.Add(new EventItemModel((uint)Math.Pow(2, 6), "127", Welbetor.IA.Rcct4.Dtm.Ui.Verification3.Properties.Resources.Event_System_Alm_Sts2_bit6));
            events.Add(new EventItemModel((uint)Math.Pow(2, 7), "128", Welbetor.IA.Rcct4.Dtm.Ui.Verification3.Properties.Resources.Event_System_Alm_Sts2_bit7));

            return this.GetStsEvents(sts2, events);
        }

        /// <summary>
        /// Gets the system alm STS3 events.
        /// </summary>
        /// <param name="sts3">The STS3.</param>
        /// <returns></returns>
        private List<EventItemModel> GetSystemAlmSts3Events(int sts3)
        {
            byte[] bytes = BitConverter.GetBytes(sts3);

            List<EventItemModel> events = new List<EventItemModel>();

            // Seven entries cover bits 0 to 6 of system sts3, so bit 7 and above never produce an
            // event.
            events.Add(new EventItemModel((uint)Math.Pow(2, 0), "129", Welbetor.IA.Rcct4.Dtm.Ui.Verification3.Properties.Resources.Event_System_Alm_Sts3_bit0));
            events.Add(new EventItemModel((uint)Math.Pow(2, 1), "130", Welbetor.IA.Rcct4.Dtm.Ui.Verification3.Properties.Resources.Event_System_Alm_Sts3_bit1));
            events.Add(new EventItemModel((uint)Math.Pow(2, 2), "131", Welbetor.IA.Rcct4.Dtm.Ui.Verification3.Properties.Resources.Event_System_Alm_Sts3_bit2));
            events.Add(new EventItemModel((uint)Math.Pow(2, 3), "132", Welbetor.IA.Rcct4.Dtm.Ui.Verification3.Properties.Resources.Event_System_Alm_Sts3_bit3));
            events.Add(new EventItemModel((uint)Math.Pow(2, 4), "133", Welbetor.IA.Rcct4.Dtm.Ui.Verification3.Properties.Resources.Event_System_Alm_Sts3_bit4));
            events.Add(new EventItemModel((uint)Math.Pow(2, 5), "134", Welbetor.IA.Rcct4.Dtm.Ui.Verification3.Properties.Resources.Event_System_Alm_Sts3_bit5));
            events.Add(new EventItemModel((uint)Math.Pow(2, 6), "135", Welbetor.IA.Rcct4.Dtm.Ui.Verification3.Properties.Resources.Event_System_Alm_Sts3_bit6));
            return this.GetStsEvents(sts3, events);
        }

        /// <summary>
        /// Gets the process alm STS2 events.
        /// </summary>
        /// <param name="pSts2">The p STS2.</param>
        /// <returns></returns>
        private List<EventItemModel> GetProcessAlmSts2Events(int pSts2)
        {
            // Eight entries cover bits 0 to 7 of process sts2.
            List<EventItemModel> events = new List<EventItemModel>();

            events.Add(new EventItemModel((uint)Math.Pow(2, 0), "221", Welbetor.IA.Rcct4.Dtm.Ui.Verification3.Properties.Resources.Event_Process_Alm_Sts2_Bit0));
            events.Add(new EventItemModel((uint)Math.Pow(2, 1), "222", Welbetor.IA.Rcct4.Dtm.Ui.Verification3.Properties.Resources.Event_Process_Alm_Sts2_Bit1));
            events.Add(new EventItemModel((uint)Math.Pow(2, 2), "223", Welbetor.IA.Rcct4.Dtm.Ui.Verification3.Properties.Resources.Event_Process_Alm_Sts2_Bit2));
            events.Add(new EventItemModel((uint)Math.Pow(2, 3), "224", Welbetor.IA.Rcct4.Dtm.Ui.Verification3.Properties.Resources.Event_Process_Alm_Sts2_Bit3));
            events.Add(new EventItemModel((uint)Math.Pow(2, 4), "225", Welbetor.IA.Rcct4.Dtm.Ui.Verification3.Properties.Resources.Event_Process_Alm_Sts2_Bit4));
            events.Add(new EventItemModel((uint)Math.Pow(2, 5), "226", Welbetor.IA.Rcct4.Dtm.Ui.Verification3.Properties.Resources.Event_Process_Alm_Sts2_Bit5));
            events.Add(new EventItemModel((uint)Math.Pow(2, 6), "227", Welbetor.IA.Rcct4.Dtm.Ui.Verification3.Properties.Resources.Event_Process_Alm_Sts2_Bit6));
            events.Add(new EventItemModel((uint)Math.Pow(2, 7), "228", Welbetor.IA.Rcct4.Dtm.Ui.Verification3.Properties.Resources.Event_Process_Alm_Sts2_Bit7));

            return this.GetStsEvents(pSts2, events);
        }

        /// <summary>
        /// Gets the process alm STS3 events.
        /// </summary>
        /// <param name="pSts3">The p STS3.</param>
        /// <returns></returns>
        private List<EventItemModel> GetProcessAlmSts3Events(int pSts3)
        {
            // Eight entries cover bits 0 to 7 of process sts3.
            List<EventItemModel> events = new List<EventItemModel>();

            events.Add(new EventItemModel((uint)Math.Pow(2, 0), "229", Welbetor.IA.Rcct4.Dtm.Ui.Verification3.Properties.Resources.Event_Process_Alm_Sts3_Bit0));
            events.Add(new EventItemModel((uint)Math.Pow(2, 1), "230", Welbetor.IA.Rcct4.Dtm.Ui.Verification3.Properties.Resources.Event_Process_Alm_Sts3_Bit1));
            events.Add(new EventItemModel((uint)Math.Pow(2, 2), "231", Welbetor.IA.Rcct4.Dtm.Ui.Verification3.Properties.Resources.Event_Process_Alm_Sts3_Bit2));
            events.Add(new EventItemModel((uint)Math.Pow(2, 3), "232", Welbetor.IA.Rcct4.Dtm.Ui.Verification3.Properties.Resources.Event_Process_Alm_Sts3_Bit3));
            events.Add(new EventItemModel((uint)Math.Pow(2, 4), "233", Welbetor.IA.Rcct4.Dtm.Ui.Verification3.Properties.Resources.Event_Process_Alm_Sts3_Bit4));
            events.Add(new EventItemModel((uint)Math.Pow(2, 5), "234", Welbetor.IA.Rcct4.Dtm.Ui.Verification3.Properties.Resources.Event_Process_Alm_Sts3_Bit5));
            events.Add(new EventItemModel((uint)Math.Pow(2, 6), "235", Welbetor.IA.Rcct4.Dtm.Ui.Verification3.Properties.Resources.Event_Process_Alm_Sts3_Bit6));
            events.Add(new EventItemModel((uint)Math.Pow(2, 7), "236", Welbetor.IA.Rcct4.Dtm.Ui.Verification3.Properties.Resources.Event_Process_Alm_Sts3_Bit7));

            return this.GetStsEvents(pSts3, events);
        }

        /// <summary>
        /// Gets the process alm STS4 events.
        /// </summary>
        /// <param name="pSts4">The p STS4.</param>
        /// <returns></returns>
        private List<EventItemModel> GetProcessAlmSts4Events(int pSts4)
        {
            // Six entries cover bits 0 to 5 of process sts4.
            List<EventItemModel> events = new List<EventItemModel>();

            events.Add(new EventItemModel((uint)Math.Pow(2, 0), "241", Welbetor.IA.Rcct4.Dtm.Ui.Verification3.Properties.Resources.Event_Process_Alm_Sts4_Bit0));
            events.Add(new EventItemModel((uint)Math.Pow(2, 1), "242", Welbetor.IA.Rcct4.Dtm.Ui.Verification3.Properties.Resources.Event_Process_Alm_Sts4_Bit1));
            events.Add(new EventItemModel((uint)Math.Pow(2, 2), "243", Welbetor.IA.Rcct4.Dtm.Ui.Verification3.Properties.Resources.Event_Process_Alm_Sts4_Bit2));
            events.Add(new EventItemModel((uint)Math.Pow(2, 3), "244", Welbetor.IA.Rcct4.Dtm.Ui.Verification3.Properties.Resources.Event_Process_Alm_Sts4_Bit3));
            events.Add(new EventItemModel((uint)Math.Pow(2, 4), "245", Welbetor.IA.Rcct4.Dtm.Ui.Verification3.Properties.Resources.Event_Process_Alm_Sts4_Bit4));
            events.Add(new EventItemModel((uint)Math.Pow(2, 5), "246", Welbetor.IA.Rcct4.Dtm.Ui.Verification3.Properties.Resources.Event_Process_Alm_Sts4_Bit5));
            return this.GetStsEvents(pSts4, events);
        }

        /// <summary>
        /// Gets the setting alm STS0 events.
        /// </summary>
        /// <param name="sSts0">The s STS0.</param>
        /// <returns></returns>
        private List<EventItemModel> GetSettingAlmSts0Events(int sSts0)
        {
            // Eight entries cover bits 0 to 7 of setting sts0.
            List<EventItemModel> events = new List<EventItemModel>();

            events.Add(new EventItemModel((uint)Math.Pow(2, 0), "301", Welbetor.IA.Rcct4.Dtm.Ui.Verification3.Properties.Resources.Event_Setting_Alm_Sts0_Bit0));
            events.Add(new EventItemModel((uint)Math.Pow(2, 1), "302", Welbetor.IA.Rcct4.Dtm.Ui.Verification3.Properties.Resources.Event_Setting_Alm_Sts0_Bit1));
            events.Add(new EventItemModel((uint)Math.Pow(2, 2), "303", Welbetor.IA.Rcct4.Dtm.Ui.Verification3.Properties.Resources.Event_Setting_Alm_Sts0_Bit2));
            events.Add(new EventItemModel((uint)Math.Pow(2, 3), "304", Welbetor.IA.Rcct4.Dtm.Ui.Verification3.Properties.Resources.Event_Setting_Alm_Sts0_Bit3));
            events.Add(new EventItemModel((uint)Math.Pow(2, 4), "305", Welbetor.IA.Rcct4.Dtm.Ui.Verification3.Properties.Resources.Event_Setting_Alm_Sts0_Bit4));
            events.Add(new EventItemModel((uint)Math.Pow(2, 5), "306", Welbetor.IA.Rcct4.Dtm.Ui.Verification3.Properties.Resources.Event_Setting_Alm_Sts0_Bit5));
            events.Add(new EventItemModel((uint)Math.Pow(2, 6), "307", Welbetor.IA.Rcct4.Dtm.Ui.Verification3.Properties.Resources.Event_Setting_Alm_Sts0_Bit6));
            events.Add(new EventItemModel((uint)Math.Pow(2, 7), "308", Welbetor.IA.Rcct4.Dtm.Ui.Verification3.Properties.Resources.Event_Setting_Alm_Sts0_Bit7));
            return this.GetStsEvents(sSts0, events);
        }

        /// <summary>
        /// Gets the setting alm STS1 events.
        /// </summary>
        /// <param name="sSts1">The s STS1.</param>
        /// <returns></returns>
        private List<EventItemModel> GetSettingAlmSts1Events(int sSts1)
        {
            // Eight entries cover bits 0 to 7 of setting sts1.
            List<EventItemModel> events = new List<EventItemModel>();

            events.Add(new EventItemModel((uint)Math.Pow(2, 0), "309", Welbetor.IA.Rcct4.Dtm.Ui.Verification3.Properties.Resources.Event_Setting_Alm_Sts1_Bit0));
            events.Add(new EventItemModel((uint)Math.Pow(2, 1), "310", Welbetor.IA.Rcct4.Dtm.Ui.Verification3.Properties.Resources.Event_Setting_Alm_Sts1_Bit1));
            events.Add(new EventItemModel((uint)Math.Pow(2, 2), "311", Welbetor.IA.Rcct4.Dtm.Ui.Verification3.Properties.Resources.Event_Setting_Alm_Sts1_Bit2));
            events.Add(new EventItemModel((uint)Math.Pow(2, 3), "312", Welbetor.IA.Rcct4.Dtm.Ui.Verification3.Properties.Resources.Event_Setting_Alm_Sts1_Bit3));
            events.Add(new EventItemModel((uint)Math.Pow(2, 4), "313", Welbetor.IA.Rcct4.Dtm.Ui.Verification3.Properties.Resources.Event_Setting_Alm_Sts1_Bit4));
            events.Add(new EventItemModel((uint)Math.Pow(2, 5), "314", Welbetor.IA.Rcct4.Dtm.Ui.Verification3.Properties.Resources.Event_Setting_Alm_Sts1_Bit5));
            events.Add(new EventItemModel((uint)Math.Pow(2, 6), "315", Welbetor.IA.Rcct4.Dtm.Ui.Verification3.Properties.Resources.Event_Setting_Alm_Sts1_Bit6));
            events.Add(new EventItemModel((uint)Math.Pow(2, 7), "316", Welbetor.IA.Rcct4.Dtm.Ui.Verification3.Properties.Resources.Event_Setting_Alm_Sts1_Bit7));

            return this.GetStsEvents(sSts1, events);
        }

        /// <summary>
        /// Gets the setting alm STS2 events.
        /// </summary>
        /// <param name="sSts2">The s STS2.</param>
        /// <returns></returns>
        private List<EventItemModel> GetSettingAlmSts2Events(int sSts2)
        {
            // Only four entries, bits 0 to 3, are defined for setting sts2.
            List<EventItemModel> events = new List<EventItemModel>();

            events.Add(new EventItemModel((uint)Math.Pow(2, 0), "317", Welbetor.IA.Rcct4.Dtm.Ui.Verification3.Properties.Resources.Event_Setting_Alm_Sts2_Bit0));
            events.Add(new EventItemModel((uint)Math.Pow(2, 1), "318", Welbetor.IA.Rcct4.Dtm.Ui.Verification3.Properties.Resources.Event_Setting_Alm_Sts2_Bit1));
            events.Add(new EventItemModel((uint)Math.Pow(2, 2), "319", Welbetor.IA.Rcct4.Dtm.Ui.Verification3.Properties.Resources.Event_Setting_Alm_Sts2_Bit2));
            events.Add(new EventItemModel((uint)Math.Pow(2, 3), "320", Welbetor.IA.Rcct4.Dtm.Ui.Verification3.Properties.Resources.Event_Setting_Alm_Sts2_Bit3));
            return this.GetStsEvents(sSts2, events);
        }

        /// <summary>
        /// Gets the setting alm STS3 events.
        /// </summary>
        /// <param name="sSts3">The s STS3.</param>
        /// <returns></returns>
        private List<EventItemModel> GetSettingAlmSts3Events(int sSts3)
        {
            // Eight entries cover bits 0 to 7 of setting sts3.
            List<EventItemModel> events = new List<EventItemModel>();

            events.Add(new EventItemModel((uint)Math.Pow(2, 0), "321", Welbetor.IA.Rcct4.Dtm.Ui.Verification3.Properties.Resources.Event_Setting_Alm_Sts3_Bit0));
            events.Add(new EventItemModel((uint)Math.Pow(2, 1), "322", Welbetor.IA.Rcct4.Dtm.Ui.Verification3.Properties.Resources.Event_Setting_Alm_Sts3_Bit1));
            events.Add(new EventItemModel((uint)Math.Pow(2, 2), "323", Welbetor.IA.Rcct4.Dtm.Ui.Verification3.Properties.Resources.Event_Setting_Alm_Sts3_Bit2));
            events.Add(new EventItemModel((uint)Math.Pow(2, 3), "324", Welbetor.IA.Rcct4.Dtm.Ui.Verification3.Properties.Resources.Event_Setting_Alm_Sts3_Bit3));
            events.Add(new EventItemModel((uint)Math.Pow(2, 4), "325", Welbetor.IA.Rcct4.Dtm.Ui.Verification3.Properties.Resources.Event_Setting_Alm_Sts3_Bit4));
            events.Add(new EventItemModel((uint)Math.Pow(2, 5), "326", Welbetor.IA.Rcct4.Dtm.Ui.Verification3.Properties.Resources.Event_Setting_Alm_Sts3_Bit5));
            events.Add(new EventItemModel((uint)Math.Pow(2, 6), "327", Welbetor.IA.Rcct4.Dtm.Ui.Verification3.Properties.Resources.Event_Setting_Alm_Sts3_Bit6));
            events.Add(new EventItemModel((uint)Math.Pow(2, 7), "328", Welbetor.IA.Rcct4.Dtm.Ui.Verification3.Properties.Resources.Event_Setting_Alm_Sts3_Bit7));

            return this.GetStsEvents(sSts3, events);
        }

        /// <summary>
        /// Gets the setting alm STS4 events.
        /// </summary>
        /// <param name="sSts4">The s STS4.</param>
        /// <returns></returns>
        private List<EventItemModel> GetSettingAlmSts4Events(int sSts4)
        {
            // Five entries cover bits 0 to 4 of setting sts4.
            List<EventItemModel> events = new List<EventItemModel>();

            events.Add(new EventItemModel((uint)Math.Pow(2, 0), "329", Welbetor.IA.Rcct4.Dtm.Ui.Verification3.Properties.Resources.Event_Setting_Alm_Sts4_Bit0));
            events.Add(new EventItemModel((uint)Math.Pow(2, 1), "330", Welbetor.IA.Rcct4.Dtm.Ui.Verification3.Properties.Resources.Event_Setting_Alm_Sts4_Bit1));
            events.Add(new EventItemModel((uint)Math.Pow(2, 2), "331", Welbetor.IA.Rcct4.Dtm.Ui.Verification3.Properties.Resources.Event_Setting_Alm_Sts4_Bit2));
            events.Add(new EventItemModel((uint)Math.Pow(2, 3), "332", Welbetor.IA.Rcct4.Dtm.Ui.Verification3.Properties.Resources.Event_Setting_Alm_Sts4_Bit3));
            events.Add(new EventItemModel((uint)Math.Pow(2, 4), "333", Welbetor.IA.Rcct4.Dtm.Ui.Verification3.Properties.Resources.Event_Setting_Alm_Sts4_Bit4));

            return this.GetStsEvents(sSts4, events);
        }

        /// <summary>
        /// Gets the setting alm STS5 events.
        /// </summary>
        /// <param name="sSts5">The s STS5.</param>
        /// <returns></returns>
        private List<EventItemModel> GetSettingAlmSts5Events(int sSts5)
        {
            // Eight entries cover bits 0 to 7 of setting sts5.
            List<EventItemModel> events = new List<EventItemModel>();

            events.Add(new EventItemModel((uint)Math.Pow(2, 0), "335", Welbetor.IA.Rcct4.Dtm.Ui.Verification3.Properties.Resources.Event_Setting_Alm_Sts5_Bit0));
            events.Add(new EventItemModel((uint)Math.Pow(2, 1), "336", Welbetor.IA.Rcct4.Dtm.Ui.Verification3.Properties.Resources.Event_Setting_Alm_Sts5_Bit1));
            events.Add(new EventItemModel((uint)Math.Pow(2, 2), "337", Welbetor.IA.Rcct4.Dtm.Ui.Verification3.Properties.Resources.Event_Setting_Alm_Sts5_Bit2));
            events.Add(new EventItemModel((uint)Math.Pow(2, 3), "338", Welbetor.IA.Rcct4.Dtm.Ui.Verification3.Properties.Resources.Event_Setting_Alm_Sts5_Bit3));
            events.Add(new EventItemModel((uint)Math.Pow(2, 4), "339", Welbetor.IA.Rcct4.Dtm.Ui.Verification3.Properties.Resources.Event_Setting_Alm_Sts5_Bit4));
            events.Add(new EventItemModel((uint)Math.Pow(2, 5), "340", Welbetor.IA.Rcct4.Dtm.Ui.Verification3.Properties.Resources.Event_Setting_Alm_Sts5_Bit5));
            events.Add(new EventItemModel((uint)Math.Pow(2, 6), "341", Welbetor.IA.Rcct4.Dtm.Ui.Verification3.Properties.Resources.Event_Setting_Alm_Sts5_Bit6));
            events.Add(new EventItemModel((uint)Math.Pow(2, 7), "342", Welbetor.IA.Rcct4.Dtm.Ui.Verification3.Properties.Resources.Event_Setting_Alm_Sts5_Bit7));

            return this.GetStsEvents(sSts5, events);
        }

        /// <summary>
        /// Gets the setting alm STS6 events.
        /// </summary>
        /// <param name="sSts6">The s STS6.</param>
        /// <returns></returns>
        private List<EventItemModel> GetSettingAlmSts6Events(int sSts6)
        {
            // Setting sts6 has a single entry, bit 0; any other set bit in this word is ignored.
            List<EventItemModel> events = new List<EventItemModel>();

            events.Add(new EventItemModel((uint)Math.Pow(2, 0), "343", Welbetor.IA.Rcct4.Dtm.Ui.Verification3.Properties.Resources.Event_Setting_Alm_Sts6_Bit0));

            return this.GetStsEvents(sSts6, events);
        }


        /// <summary>
        /// Gets the STS events.
        /// </summary>
        /// <param name="value">The value.</param>
        /// <param name="stsEvents">The STS events.</param>
        /// <returns></returns>
        private List<EventItemModel> GetStsEvents(int value, List<EventItemModel> stsEvents)
        {
            // Filters a bit table down to the entries whose mask bit is set in value, keeping the
            // table's order.
            var occurEvents = new List<EventItemModel>();

            // Walks the table rather than the bits of value, so bits with no table entry are
            // skipped without error.
            foreach (var item in stsEvents)
            {
                // For example, value 0x05 against masks 1, 2, 4 keeps the entries for masks 1 and
                // 4; value 0 keeps none.
                if ((item.Value & value) != 0)
                {
                    occurEvents.Add(item);
                }
            }

            // Returns a new list that shares the table's item objects; an empty list means no
            // listed bit was set.
            return occurEvents;
        }


    }

}
