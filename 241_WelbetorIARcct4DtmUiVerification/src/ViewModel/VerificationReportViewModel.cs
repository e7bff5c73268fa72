/*
 * Turns the shared verification result in FunctionContext.VFResult into the display fields of a
 * report page, and saves the drawer and comments text the user types there. OnNext copies the
 * saved drawer and comments into the report view model and then rebuilds every field through
 * ConvertReportModel. ConvertReportModel fills the one lazily created ReportViewModel instance,
 * which is then assigned back to the property to raise a change notification. Alarm status words
 * are decoded through fixed bit-to-event tables: per-category events come from the words stored in
 * vfResult, and registered events come from the bits that differ between those words and the ones
 * in VerificationResultItems. Back and Refresh both write the text back to the result and call
 * SaveToDataset; Back leaves the page when the save callback runs, while Refresh rebuilds the
 * report on the dispatcher thread.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using Welbetor.IA.WPF.Toolkit.Navigation;
using Welbetor.IA.Rcct4.Dtm.Ui.Verification2.Model;
using Welbetor.IA.Rcct4.Dtm.Ui.Verification2.ViewModel.Report;
using Welbetor.IA.Rcct4.Dtm.Ui.Verification3.Properties;
using System.Windows;
using System.Globalization;
using Common = Welbetor.IA.Rcct.Common;
using Welbetor.IA.Rcct4.Dtm.Ui.Verification3.Model;
using Welbetor.IA.Rcct4.Dtm.Ui.Verification3.ViewModel;

namespace Welbetor.IA.Rcct4.Dtm.Ui.Verification2.ViewModel
{
    /// <summary>
    /// Wizard page that shows the verification report; it keeps no report data of its own beyond
    /// the report view model and reads everything else from FunctionContext.VFResult each time it
    /// is needed.
    /// </summary>
    public class VerificationReportViewModel:WizardPageBase
    {
        /// <summary>
        /// Created on first read of the ReportViewModel property and then reused, so
        /// ConvertReportModel updates this same instance on every rebuild unless the setter
        /// replaces it.
        /// </summary>
        private ReportViewModel reportViewModel = null;
        /// <summary>
        /// Limit for the combined registered-events list built by CreatRegisteredEventsDescription:
        /// with more than 10 events only event numbers are printed, and with 10 or fewer the
        /// messages are printed.
        /// </summary>
        private int MAX_REGIESTERED_EVENTS_COUNT_FOR_REPORT = 10;
        /// <summary>
        /// Limit for each result category's event list (device, hardware, sensor, configuration):
        /// with more than 6 events in the category, event numbers are printed instead of messages.
        /// </summary>
        private int MAX_EVENTS_COUNT_FOR_REPORT = 6;

        /// <summary>
        /// Only a Back action is registered, placed on the left; a Refresh action ID still reaches
        /// InvokeWizardAction, but EnableDisableButton finds no item for it in this list.
        /// </summary>
        public VerificationReportViewModel(Wizard wizard, int id)
            : base(wizard, id)
        {
            // Define the wizard actions.
            wizardActions = new List<WizardActionItem>
                            {
                                new WizardActionItem((int)WizardActionId.Back, Resources.Label_Back, Resources.Label_Back, true, true,ActionItemPostion.Left),
                            };
        }

        /// <summary>
        /// The getter creates the view model on demand, so any caller, including
        /// ConvertReportModel, can use it without checking for null first.
        /// </summary>
        public ReportViewModel ReportViewModel
        {
            get
            {
                // The refresh handler is attached only when the getter creates the instance; an
                // instance passed in through the setter does not get this subscription here.
                if (reportViewModel == null)
                {
                    // The UI culture is built from the LCID of FunctionContext.CurrentCulture, so
                    // the report formats with the same culture the function context uses.
                    reportViewModel = new ReportViewModel()
                    {
                        UICultureInfo = new CultureInfo(FunctionContext.CurrentCulture.LCID)
                    };
                    // Lets the report view model ask this page to save and rebuild, through
                    // RefreshReport.
                    reportViewModel.RefreshRequestEvent += reportViewModel_RefreshRequestEvent;
                }
                return reportViewModel;
            }
            set
            {
                // The setter raises PropertyChanged even when the same instance is assigned again;
                // UpdateReportData relies on this to make bindings re-read a model that was
                // changed in place.
                reportViewModel = value;
                // Without this notification, bindings would keep showing the values they read
                // before ConvertReportModel ran.
                RaisePropertyChanged("ReportViewModel");
            }
        }
        /// <summary>
        /// Forwards the view model's refresh request to the same save-and-rebuild path that the
        /// Refresh wizard action uses.
        /// </summary>
        private void reportViewModel_RefreshRequestEvent(object sender, EventArgs e)
        {
            RefreshReport();
        }

        /// <summary>
        /// Read on every access, so each method sees the current FunctionContext.VFResult rather
        /// than a copy taken earlier.
        /// </summary>
        private VFResult vfResult
        {
            get
            {
                return FunctionContext.VFResult;
            }
        }

        /// <summary>
        /// Runs when the wizard moves onto this page; after the base step it loads the saved text
        /// and then builds the whole report.
        /// </summary>
        public override void OnNext(IWizardPage from)
        {
            // The base class handles the page transition before any report data is touched.
            base.OnNext(from);
            // The saved drawer and comments are pushed into the view model before the rebuild;
            // ConvertReportModel does not set these fields, so the values survive it.
            ReportViewModel.Drawer = vfResult.VerificationReportInfo.ReportDrawer;
            ReportViewModel.Comments = vfResult.VerificationReportInfo.ReportComments;
            // Builds all the result fields from vfResult and assigns the model back to raise the
            // change notification.
            UpdateReportData();
        }

        /// <summary>
        /// Back saves and then navigates, Refresh saves and then rebuilds, and any other ID goes to
        /// the base class.
        /// </summary>
        public override void InvokeWizardAction(int actionId)
        {
            switch (actionId)
            {
                // Back does not navigate directly; OnBackButton starts a save, and Wizard.GoBack
                // runs only in the save callback.
                case (int)WizardActionId.Back:
                    OnBackButton();
                    break;
                // Same path as the view model's refresh request.
                case (int)WizardActionId.Refresh:
                {
                    RefreshReport();
                    break;
                }
                // Actions this page does not handle are left to WizardPageBase.
                default:
                    base.InvokeWizardAction(actionId);
                    break;
            }
        }

        /// <summary>
        /// Save callback for the Back path: it ends the busy state, reports a failed save, turns
        /// the buttons back on and leaves the page.
        /// </summary>
        protected void OnDataSaveAction(bool result, string error)
        {
            // Ends the busy state before any message box is shown.
            FunctionContext.EndBusy();
            // On a failed save, an error box is shown and then the wizard still goes back, so a
            // failure does not keep the user on this page.
            if (!result)
            {
                FunctionContext.FrameUi.ShowMessageBox(
                          Resources.VerificationReportGenerationError, Resources.Rotamass,
                          System.Windows.MessageBoxButton.OK, MessageBoxImage.Hand);
            }

            // Turns the buttons back on after OnBackButton turned them off, so the page is usable
            // again if it is shown later.
            EnableDisableButton(WizardActionId.Back, true);
            EnableDisableButton(WizardActionId.Refresh, true);
            // Tells the frame that the action states changed, so the enabled flags set above take
            // effect in the UI.
            this.RaiseFunctionChanged();

            // Runs only after the save has reported success or failure.
            Wizard.GoBack();
        }

        /// <summary>
        /// Keeps the user's text, locks the buttons so no second action starts during the save, and
        /// hands over to OnDataSaveAction when the save finishes.
        /// </summary>
        private void OnBackButton()
        {
            // Copies the current drawer and comments into the shared result so it holds the typed
            // text when SaveToDataset runs.
            vfResult.VerificationReportInfo.ReportDrawer = ReportViewModel.DrawerValue;
            vfResult.VerificationReportInfo.ReportComments = ReportViewModel.CommentsValue;

            // Disabling before the save starts means a second Back press cannot start another save
            // while the first one is running.
            EnableDisableButton(WizardActionId.Back, false);
            EnableDisableButton(WizardActionId.Refresh, false);
            // Without this notification the disabled state would not reach the UI.
            this.RaiseFunctionChanged();

            // Navigation is deferred to the callback, so the page stays until the save finishes.
            SaveToDataset(OnDataSaveAction);
        }
        /// <summary>
        /// Changes the Enabled flag of the action with the given ID in wizardActions; an ID with no
        /// matching item is ignored. Callers raise RaiseFunctionChanged themselves to publish the
        /// change.
        /// </summary>
        protected void EnableDisableButton(WizardActionId actionId, bool enabled)
        {
            // List.Find returns the first item with that ID, or null when there is none.
            WizardActionItem actionItem = wizardActions.Find(item => item.ID == (int)actionId);
            // The null check is what makes unknown IDs a no-op instead of an exception.
            if (actionItem != null)
            {
                actionItem.Enabled = enabled;
            }
        }

        /// <summary>
        /// Rebuilds the report fields and assigns the result through the property setter so the
        /// change notification is raised.
        /// </summary>
        private void UpdateReportData()
        {
            // ConvertReportModel returns the same instance it read from ReportViewModel, so this
            // assignment mainly serves to raise PropertyChanged.
            ReportViewModel = ConvertReportModel();
        }

        /// <summary>
        /// Saves the current text through SaveToDataset and then rebuilds the report. It is public
        /// so the view model's refresh event and the Refresh action can share it.
        /// </summary>
        public void RefreshReport()
        {
            // Keeps the user's drawer and comment text in the shared result before saving, as
            // OnBackButton does.
            vfResult.VerificationReportInfo.ReportDrawer = ReportViewModel.DrawerValue;
            vfResult.VerificationReportInfo.ReportComments = ReportViewModel.CommentsValue;


            // The busy state starts here and is ended in the save callback.
            FunctionContext.StartBusy();
            // The success flag and error text are not checked here; the report is rebuilt after
            // every save attempt.
            SaveToDataset((succeed, error) =>
            {
                // Ends the busy state in the callback, then moves the rebuild to the dispatcher.
                FunctionContext.EndBusy();
                // BeginInvoke queues the rebuild onto the dispatcher thread, so the view model is
                // changed there rather than on whatever thread runs the save callback, and this
                // callback returns without waiting.
                FunctionContext.Dispatcher.BeginInvoke(new Action(() =>
                                                                      {
                                                                          UpdateReportData();
                                                                          ReportViewModel.OnRefresh();
                                                                      }));
            });

        }

        /// <summary>
        /// Fills the shared ReportViewModel from vfResult, field by field, and returns that same
        /// instance. The body is wrapped in a catch that swallows any exception: if a step throws,
        /// the fields after it keep the values they had before and the model is still returned.
        /// </summary>
        public ReportViewModel ConvertReportModel()
        {

            // Reading the property creates the model on first use; no new model is made per
            // rebuild.
            ReportViewModel model = ReportViewModel;
            // With the empty catch below, a missing or null part of vfResult ends the fill early
            // instead of reaching the caller.
            try
            {
                // The device type is chosen from the IsRemote flag of the device information.
                if (vfResult.DeviceInfoItems.IsRemote)
                {
                    model.VerificationDeviceType = VerificationDevice.Remote;
                }
                else
                {
                    model.VerificationDeviceType = VerificationDevice.Local;
                }            

                // The model suffix code is copied as is.
                model.ModelSuffixCode = vfResult.DeviceInfoItems.ModelSuffixCode;

                // Some device values are wrapped in a new DeviceInformationModel with a localized
                // label from Resources; others are passed with the name they already carry.
                var transmitterSerialNumberModel = new Common.DataTypes.Verification.DeviceInformationModel(Resources.New_TransmitterSerialNumber, vfResult.DeviceInfoItems.TransmitterSerialNumber.Value);
                model.TransmitterSerialNumber = ConvertorDeviceInformationModelToVerificationItem(transmitterSerialNumberModel);
                // Like the serial number, the main software revision gets a localized label and
                // then goes through the check for the special revision value.
                var mainSoftwareRevisionModel = new Common.DataTypes.Verification.DeviceInformationModel(Resources.New_MainSoftwareRevision, vfResult.DeviceInfoItems.MainSoftwareRevision.Value);

                model.MainSoftwareRevision = ConvertorDeviceInformationModelToVerificationItem(mainSoftwareRevisionModel);
                // The indicator revision keeps its own name and is passed to the same conversion,
                // so it too can show the no-display label.
                model.IndicatiorSoftwareRevision = ConvertorDeviceInformationModelToVerificationItem(vfResult.DeviceInfoItems.IndicatiorSoftwareRevision);
                model.Tag = ConvertorDeviceInformationModelToVerificationItem(vfResult.DeviceInfoItems.Tag);

                // Operation time is relabelled the same way before conversion.
                var operationtimeModel = new Common.DataTypes.Verification.DeviceInformationModel(Resources.New_OperationTime, vfResult.DeviceInfoItems.Operationtime.Value);

                model.Operationtime = ConvertorDeviceInformationModelToVerificationItem(operationtimeModel);
                var sensorSerialNumberModel = new Common.DataTypes.Verification.DeviceInformationModel(Resources.New_SensorSerialNumber, vfResult.DeviceInfoItems.SensorSerialNumber.Value);
                model.SensorSerialNumber = ConvertorDeviceInformationModelToVerificationItem(sensorSerialNumberModel);
                model.SensorSoftwareRevision = ConvertorDeviceInformationModelToVerificationItem(vfResult.DeviceInfoItems.SensorSoftwareRevision);
                // The three sensor constants use the NoTuhc conversion, so they always show value
                // and unit, whatever IsTuhcEnabled is.
                model.SK20 = ConvertorSensorConstantModelToVerificationItemNoTuhc(vfResult.DeviceInfoItems.SK20);
                model.KD = ConvertorSensorConstantModelToVerificationItemNoTuhc(vfResult.DeviceInfoItems.KD);
                model.Fl20 = ConvertorSensorConstantModelToVerificationItemNoTuhc(vfResult.DeviceInfoItems.Fl20);
                // The date of the last check is shown only when the device failure result is not
                // the enum's default value; otherwise the cell is empty.
                model.LastCheckDate = GetDateTimeToShortDateString(vfResult.DeviceFailureResult.Result, vfResult.DeviceFailureResult.LastTime);

                // Device failure and hardware failure use the error-style text for Failed, while
                // the sensor and configuration results below use the warning-style text.
                VerificationResults deviceFailureResult = vfResult.DeviceFailureResult.Result;
                string deviceFailureResultStr = ConvertResultToString_FailedShownAsError(deviceFailureResult);
                // The device state's event list is decoded from SystemAlmSts2 and SystemAlmSts3
                // stored in vfResult.
                model.DeviceState = ConvertorVerificationResult(vfResult.DeviceFailureResult, deviceFailureResultStr, GetDeviceFailureActualEcents(deviceFailureResult, vfResult.SystemAlmSts2, vfResult.SystemAlmSts3));
                
                VerificationResults hardwareFailureResult = vfResult.HardwareFailureResult.Result;
                string hardwareFailureResultStr = ConvertResultToString_FailedShownAsError(hardwareFailureResult);
                // The hardware failure's event list is decoded from SystemAlmSts0 alone.
                model.HardwareFailure = ConvertorVerificationResult(vfResult.HardwareFailureResult, hardwareFailureResultStr, GetHardwareFailureActualEcents(hardwareFailureResult, vfResult.SystemAlmSts0));
               

                // Failed here is shown with the warning label rather than the error label.
                VerificationResults sensorFailureResult = vfResult.SensorFailureResult.Result;
                string sensorFailureResultStr = ConvertResultToString_FailedShownAsWarning(sensorFailureResult);
                // The sensor state's event list comes from three process alarm words,
                // ProcessAlmSts2 to ProcessAlmSts4.
                model.SensorState = ConvertorVerificationResult(vfResult.SensorFailureResult, sensorFailureResultStr, GetSensorRangeActualEcents(sensorFailureResult, vfResult.ProcessAlmSts2, vfResult.ProcessAlmSts3, vfResult.ProcessAlmSts4));

                VerificationResults configurationFailureResult = vfResult.ConfigurationResult.Result;
                string configurationFailureResultStr = ConvertResultToString_FailedShownAsWarning(configurationFailureResult);
                // The configuration state uses all seven setting alarm words, SettingAlmSts0 to
                // SettingAlmSts6.
                model.ConfigurationState = ConvertorVerificationResult(vfResult.ConfigurationResult, configurationFailureResultStr, GetConfigurationActualEcents(configurationFailureResult, vfResult.SettingAlmSts0, vfResult.SettingAlmSts1, vfResult.SettingAlmSts2, vfResult.SettingAlmSts3, vfResult.SettingAlmSts4, vfResult.SettingAlmSts5, vfResult.SettingAlmSts6));

                // The model is reused across rebuilds, so the list is cleared first; without this
                // each refresh would append another four rows.
                model.StandardVerificationResult.Clear();
                model.StandardVerificationResult.Add(model.DeviceState);
                model.StandardVerificationResult.Add(model.HardwareFailure);
                model.StandardVerificationResult.Add(model.SensorState);
                model.StandardVerificationResult.Add(model.ConfigurationState);
               
                //Registered Events  

                string registeredEvetnDesc = CreatRegisteredEventsDescription();
                // Registered events are the alarm bits that differ between vfResult's words and
                // the words in VerificationResultItems, joined into one string with the limit of
                // 10.
                model.RegisteredEvent = new VerificationItemNew(Resources.New_RegisteredEvents, registeredEvetnDesc);

                //Operation Time of the Lastvalidcheck
                string operationTimeOfResultStr = string.Empty;
                // Without Tuhc, the operation time is replaced by the same resource text that
                // marks a passed event list.
                if (vfResult.IsTuhcEnabled == true)
                {
                    // With Tuhc enabled, the stored operation time is formatted through
                    // TubeHealthCheckResultHelper.
                    operationTimeOfResultStr = TubeHealthCheckResultHelper.FormatOperateTime(vfResult.VerificationResultItems.OperationTimeOfResult);
                }
                else
                {
                    // Placeholder text used when Tuhc is disabled.
                    operationTimeOfResultStr = Resources.New_Passed_ActualEvents1;
                }
                // The row is built with a fixed localized label and the string chosen above.
                model.OperationTimeOfLastValidCheck = new VerificationItemNew(Resources.New_OperationTimeOfLastValidCheck, operationTimeOfResultStr);

                //Nummber of Accomplished checks stiffness deviation
                model.CustomerStiffnessDeviationLimit = ConvertorSensorConstantModelToVerificationItem(vfResult.VerificationResultItems.CustomerStiffnessDeviationLimit);
                // Both this and the stiffness deviation limit above use the Tuhc-dependent
                // conversion, so they show the placeholder text when Tuhc is off.
                model.NumberOfAccomplishedChecks = ConvertorSensorConstantModelToVerificationItem(vfResult.VerificationResultItems.NumberOfAccomplishedChecks);

                //Operation Time of the Last Reference
                string operationTimeOfReference = TubeHealthCheckResultHelper.FormatOperateTime(vfResult.VerificationResultItems.OperationTimeOfReference);
                // Unlike the last valid check, the last reference time is always formatted, with
                // no Tuhc check.
                model.OperationTimeOfLastReference = new VerificationItemNew(Resources.New_OperationTimeOfLastReference, operationTimeOfReference);

                //Reference Temperature
                Common.DataTypes.Verification.SensorConstantModel temperatureItem = new Common.DataTypes.Verification.SensorConstantModel(Resources.New_SensorTemperature, vfResult.VerificationResultItems.ReferenceTemperture.Value, vfResult.VerificationResultItems.ReferenceTemperture.Unit);
                // The reference temperature is rebuilt under the New_SensorTemperature label, with
                // its value and unit, and then formatted; it shows the placeholder when Tuhc is
                // off.
                model.ReferenceTemperture = ConvertorSensorConstantModelToVerificationItem(temperatureItem);
                model.ReferenceDensity = ConvertorSensorConstantModelToVerificationItem(vfResult.VerificationResultItems.ReferenceDensity);
                model.ReferencePressure = ConvertorSensorConstantModelToVerificationItem(vfResult.VerificationResultItems.ReferencePressure);

                // The indicator temperature is relabelled with the same resource as the reference
                // temperature.
                Common.DataTypes.Verification.SensorConstantModel indicatorTempItem = new Common.DataTypes.Verification.SensorConstantModel(Resources.New_SensorTemperature, vfResult.VerificationResultItems.IndicatorTemperture.Value, vfResult.VerificationResultItems.IndicatorTemperture.Unit);
                model.IndicatorTemperture = ConvertorSensorConstantModelToVerificationItem(indicatorTempItem);
                model.Density = ConvertorSensorConstantModelToVerificationItem(vfResult.VerificationResultItems.Density);
                model.Pressure = ConvertorSensorConstantModelToVerificationItem(vfResult.VerificationResultItems.Pressure);

                // Builds two rows, one per tube, that share one result string.
                model.StiffnessDeviation = ConvertorStiffnessDeviationResult(vfResult.VerificationResultItems.StiffnessDeviation1LastValidValue,
                                                                            vfResult.VerificationResultItems.StiffnessDeviation2LastValidValue);


                // Sets the overall status text and message on the model as a side effect; nothing
                // is returned.
                GetOverallStatusMessege(model);


            }
            catch
            {
            }

            // The model is returned even if the fill stopped part way through.
            return model;
        }

        /// <summary>
        /// Gathers the changed-bit events of all thirteen alarm words into one list, in a fixed
        /// order: system 0, 2 and 3, then process 2 to 4, then setting 0 to 6. The printed order
        /// follows this list.
        /// </summary>
        private string CreatRegisteredEventsDescription()
        {
            List<EventItemModel> registeredEvents = new List<EventItemModel>();
            // Each call contributes an empty list when its two words are equal.
            registeredEvents.AddRange(GetRegisteredEventsSystemAlmSts0());
            registeredEvents.AddRange(GetRegisteredEventsSystemAlmSts2());
            registeredEvents.AddRange(GetRegisteredEventsSystemAlmSts3());
            registeredEvents.AddRange(GetRegisteredEventsProcessAlmSts2());
            registeredEvents.AddRange(GetRegisteredEventsProcessAlmSts3());
            registeredEvents.AddRange(GetRegisteredEventsProcessAlmSts4());
            registeredEvents.AddRange(GetRegisteredEventsSettingAlmSts0());
            registeredEvents.AddRange(GetRegisteredEventsSettingAlmSts1());
            registeredEvents.AddRange(GetRegisteredEventsSettingAlmSts2());
            registeredEvents.AddRange(GetRegisteredEventsSettingAlmSts3());
            registeredEvents.AddRange(GetRegisteredEventsSettingAlmSts4());
            registeredEvents.AddRange(GetRegisteredEventsSettingAlmSts5());
            registeredEvents.AddRange(GetRegisteredEventsSettingAlmSts6());

            // The limit is applied to the combined count, so for example 4 system, 4 process and 3
            // setting changes (11 in all) are printed as event numbers only.
            return PrintRegisteredEvents(registeredEvents);
        }

        /// <summary>
        /// Prints event numbers when there are more than 10 events and messages otherwise; each
        /// print joins items with ';', starting from an empty string.
        /// </summary>
        private string PrintRegisteredEvents(List<EventItemModel> events)
        {
            string msg = string.Empty;
            // Example: 11 events give something like "101;121;…" with numbers only, while 10
            // events give their ten messages.
            if (events.Count > MAX_REGIESTERED_EVENTS_COUNT_FOR_REPORT)
            {
                msg = PrintEventNo(msg, events);
            }
            else
            {
                msg = PrintEventMessage(msg, events); 
            }
            return msg;
        }

        /// <summary>
        /// Registered events for setting word 6: only bit 0x01 is mapped in its table, so other
        /// changed bits produce no event.
        /// </summary>
        private List<EventItemModel> GetRegisteredEventsSettingAlmSts6()
        {
            List<EventItemModel> SettingAlmSts6List = new List<EventItemModel>();

            int preValue = vfResult.SettingAlmSts6;
            int curValue = vfResult.VerificationResultItems.SettingAlmSts6;

            // An XOR of the two words; for example 0x01 and 0x00 give 0x01, which maps to event
            // "343".
            int regEventsNo = (GetDifferentiationResult(preValue, curValue));
            if (regEventsNo != 0)
            {
                SettingAlmSts6List = GetSettingAlmSts6Events(regEventsNo );
            }
            return SettingAlmSts6List;
        }

        /// <summary>
        /// Registered events for setting word 5, found by XOR of the stored and result words and
        /// then mapped through the eight-bit setting table 5.
        /// </summary>
        private List<EventItemModel> GetRegisteredEventsSettingAlmSts5()
        {
            List<EventItemModel> SettingAlmSts5List = new List<EventItemModel>();

            int preValue = vfResult.SettingAlmSts5;
            int curValue = vfResult.VerificationResultItems.SettingAlmSts5;

            // A zero difference skips the table lookup and leaves the empty list.
            int regEventsNo = (GetDifferentiationResult(preValue, curValue));
            if (regEventsNo != 0)
            {
                SettingAlmSts5List = GetSettingAlmSts5Events(regEventsNo);
            }
            return SettingAlmSts5List;
        }

        /// <summary>
        /// Registered events for setting word 4, whose table maps only the five bits 0x01 to 0x10.
        /// </summary>
        private List<EventItemModel> GetRegisteredEventsSettingAlmSts4()
        {
            List<EventItemModel> SettingAlmSts4List = new List<EventItemModel>();

            int preValue = vfResult.SettingAlmSts4;
            int curValue = vfResult.VerificationResultItems.SettingAlmSts4;

            // Example: stored 0x03 and result 0x01 give 0x02, which maps to event "330".
            int regEventsNo = (GetDifferentiationResult(preValue, curValue));
            if (regEventsNo != 0)
            {
                SettingAlmSts4List = GetSettingAlmSts4Events(regEventsNo);
            }
            return SettingAlmSts4List;
        }

        /// <summary>
        /// Registered events for setting word 3, mapped through its eight-bit table.
        /// </summary>
        private List<EventItemModel> GetRegisteredEventsSettingAlmSts3()
        {
            List<EventItemModel> SettingAlmSts3List = new List<EventItemModel>();

            int preValue = vfResult.SettingAlmSts3;
            int curValue = vfResult.VerificationResultItems.SettingAlmSts3;

            int regEventsNo = (GetDifferentiationResult(preValue, curValue));
            if (regEventsNo != 0)
            {
                SettingAlmSts3List = GetSettingAlmSts3Events(regEventsNo);
            }
            return SettingAlmSts3List;
        }

        /// <summary>
        /// Registered events for setting word 2, whose table maps only bits 0x01 to 0x08; changes
        /// in higher bits are dropped.
        /// </summary>
        private List<EventItemModel> GetRegisteredEventsSettingAlmSts2()
        {
            List<EventItemModel> SettingAlmSts2List = new List<EventItemModel>();

            int preValue = vfResult.SettingAlmSts2;
            int curValue = vfResult.VerificationResultItems.SettingAlmSts2;

            int regEventsNo = (GetDifferentiationResult(preValue, curValue));
            if (regEventsNo != 0)
            {
                SettingAlmSts2List = GetSettingAlmSts2Events(regEventsNo);
            }
            return SettingAlmSts2List;
        }

        /// <summary>
        /// Registered events for setting word 1, mapped through its eight-bit table.
        /// </summary>
        private List<EventItemModel> GetRegisteredEventsSettingAlmSts1()
        {
            List<EventItemModel> SettingAlmSts1List = new List<EventItemModel>();

            int preValue = vfResult.SettingAlmSts1;
            int curValue = vfResult.VerificationResultItems.SettingAlmSts1;

            int regEventsNo = (GetDifferentiationResult(preValue, curValue));
            if (regEventsNo != 0)
            {
                SettingAlmSts1List = GetSettingAlmSts1Events(regEventsNo);
            }
            return SettingAlmSts1List;
        }

        /// <summary>
        /// Registered events for setting word 0. Example: stored 0x05 and result 0x03 give 0x06,
        /// which keeps the table entries for masks 0x02 and 0x04, events "302" and "303".
        /// </summary>
        private List<EventItemModel> GetRegisteredEventsSettingAlmSts0()
        {
            List<EventItemModel> settingAlmSts0List = new List<EventItemModel>();

            int preValue = vfResult.SettingAlmSts0;
            int curValue = vfResult.VerificationResultItems.SettingAlmSts0;

            int regEventsNo = (GetDifferentiationResult(preValue, curValue));
            if (regEventsNo != 0)
            {
                settingAlmSts0List = GetSettingAlmSts0Events(regEventsNo);
            }
            return settingAlmSts0List;
        }

        /// <summary>
        /// Registered events for process word 4, whose table covers bits 0x01 to 0x20.
        /// </summary>
        private List<EventItemModel> GetRegisteredEventsProcessAlmSts4()
        {
            List<EventItemModel> processAlmSts4List = new List<EventItemModel>();

            int preValue = vfResult.ProcessAlmSts4;
            int curValue = vfResult.VerificationResultItems.ProcessAlmSts4;

            int regEventsNo = (GetDifferentiationResult(preValue, curValue));
            if (regEventsNo != 0)
            {
                processAlmSts4List = GetProcessAlmSts4Events(regEventsNo);
            }
            return processAlmSts4List;
        }

        /// <summary>
        /// Registered events for process word 3, mapped through its eight-bit table.
        /// </summary>
        private List<EventItemModel> GetRegisteredEventsProcessAlmSts3()
        {
            List<EventItemModel> processAlmSts3List = new List<EventItemModel>();

            int preValue = vfResult.ProcessAlmSts3;
            int curValue = vfResult.VerificationResultItems.ProcessAlmSts3;

            int regEventsNo = (GetDifferentiationResult(preValue, curValue));
            if (regEventsNo != 0)
            {
                processAlmSts3List = GetProcessAlmSts3Events(regEventsNo);
            }
            return processAlmSts3List;
        }

        /// <summary>
        /// Registered events for process word 2, mapped through its eight-bit table.
        /// </summary>
        private List<EventItemModel> GetRegisteredEventsProcessAlmSts2()
        {
            List<EventItemModel> processAlmSts2List = new List<EventItemModel>();
            
            int preValue = vfResult.ProcessAlmSts2;
            int curValue = vfResult.VerificationResultItems.ProcessAlmSts2;

            int regEventsNo = (GetDifferentiationResult(preValue, curValue));
            if (regEventsNo != 0)
            {
                processAlmSts2List = GetProcessAlmSts2Events(regEventsNo);
            }
            return processAlmSts2List;
        }

        /// <summary>
        /// Registered events for system word 3, whose table covers bits 0x01 to 0x40.
        /// </summary>
        private List<EventItemModel> GetRegisteredEventsSystemAlmSts3()
        {
            List<EventItemModel> systemAlmSts3List = new List<EventItemModel>();
            int preValue = vfResult.SystemAlmSts3;
            int curValue = vfResult.VerificationResultItems.SystemAlmSts3;

            int systemAlmSts3No = (GetDifferentiationResult(preValue, curValue));
            if (systemAlmSts3No != 0)
            {
                systemAlmSts3List = GetSystemAlmSts3Events(systemAlmSts3No);
            }
            return systemAlmSts3List;
        }

        /// <summary>
        /// Registered events for system word 2, mapped through its eight-bit table.
        /// </summary>
        private List<EventItemModel> GetRegisteredEventsSystemAlmSts2()
        {
            List<EventItemModel> systemAlmSts2List = new List<EventItemModel>();
            int preValue = vfResult.SystemAlmSts2;
            int curValue = vfResult.VerificationResultItems.SystemAlmSts2;

            int regEventsNo = (GetDifferentiationResult(preValue, curValue));
            if (regEventsNo != 0)
            {
                systemAlmSts2List = GetSystemAlmSts2Events(regEventsNo);
            }
            return systemAlmSts2List;
        }

        /// <summary>
        /// Registered events for system word 0, mapped through its eight-bit table.
        /// </summary>
        private List<EventItemModel> GetRegisteredEventsSystemAlmSts0()
        {
            List<EventItemModel> systemAlmSts0List = new List<EventItemModel>();
            int preValue = vfResult.SystemAlmSts0;
            int curValue = vfResult.VerificationResultItems.SystemAlmSts0;

            int regEventsNo = (GetDifferentiationResult(preValue, curValue));
            if (regEventsNo != 0)
            {
                systemAlmSts0List = GetSystemAlmSts0Events(regEventsNo);
            }
            return systemAlmSts0List;
        }

       
        /// <summary>
        /// Returns a mask of the bits that differ between the two words. A bit set in either word
        /// alone is reported, whichever way it changed.
        /// </summary>
        private int GetDifferentiationResult(int preValue, int curValue)
        {
            int RegEvents = 0;
            if (preValue != curValue)
            {
                // Example: 0x0C ^ 0x0A = 0x06, so bits 0x02 and 0x04 are reported.
                RegEvents = preValue ^ curValue;
            }
            return RegEvents;
        }

        /// <summary>
        /// Returns an empty string when the result is the enum's default (zero) value; otherwise it
        /// returns the date in the current thread culture's short date format.
        /// </summary>
        public string GetDateTimeToShortDateString(VerificationResults result, DateTime datetime)
        {
            string strDateTime = string.Empty;
            // default(VerificationResults) is the enum member whose value is zero.
            if(result == default(VerificationResults))
            {
                strDateTime = string.Empty;
            }
            else
            {
                // ToShortDateString uses the current thread culture, not the report's
                // UICultureInfo.
                strDateTime = datetime.ToShortDateString();
            }
            return strDateTime;
        }

      

        /// <summary>
        /// Maps the overall ResultStatus to a display label and writes the label and the fixed
        /// overall message onto the model passed in.
        /// </summary>
        private void GetOverallStatusMessege(ReportViewModel reportModel)
        {
            string overallStatusResult = Resources.Unknown;
            // Passed, Failed and FailedAtWarning have their own labels; every other value falls to
            // Unknown.
            switch (vfResult.VerificationResultItems.OverallStatusResult)
            {
                case Common.DataTypes.Verification.ResultStatus.Passed:
                    overallStatusResult = Resources.Label_Big_Passed;
                    break;
                case Common.DataTypes.Verification.ResultStatus.Failed:
                    overallStatusResult = Resources.Label_Big_Error;
                    break;
                case Common.DataTypes.Verification.ResultStatus.FailedAtWarning:
                    overallStatusResult = Resources.Label_Big_Warning;
                    break;
                // Any status not matched above is shown as Unknown.
                default:
                    overallStatusResult = Resources.Unknown;
                    break;
            }

            reportModel.OverallStatusResult = overallStatusResult;
            // The message text is the same resource whatever the status is.
            reportModel.OverallStatusMessage = Resources.OverallResultFlowmeter;

        }

        /// <summary>
        /// Packs the result's own name, the event text and the status text into one display row;
        /// the order is name, events, status.
        /// </summary>
        private VerificationResultItemNew ConvertorVerificationResult(VerificationResult verificationResult, string resultStr, string events)
        {
            return new VerificationResultItemNew(verificationResult.Name, events, resultStr);
        }
        /// <summary>
        /// Status text for categories where Failed counts as an error. Values other than Passed,
        /// Failed, Unknown and NA give an empty string.
        /// </summary>
        private string ConvertResultToString_FailedShownAsError(VerificationResults verificationResult)
        {
            String resultStr = string.Empty;

            // The four cases are tested one after another; at most one branch sets the text.
            if (verificationResult == VerificationResults.Passed)
            {
                resultStr = Resources.Label_Big_Passed;
            }
            else if (verificationResult == VerificationResults.Failed)
            {
                resultStr = Resources.Label_Error;
            }
           

            else if (verificationResult == VerificationResults.Unknown)
            {
                resultStr = Resources.Label_Result_Unknown;
            }
            else if (verificationResult == VerificationResults.NA)
            {
                resultStr = Resources.Label_Result_NA;
            }

            return resultStr;
        }

        /// <summary>
        /// Same mapping as the error-style version, except that Failed is shown with the warning
        /// label.
        /// </summary>
        private string ConvertResultToString_FailedShownAsWarning(VerificationResults verificationResult)
        {
            String resultStr = string.Empty;

            if (verificationResult == VerificationResults.Passed)
            {
                resultStr = Resources.Label_Big_Passed;
            }
            else if (verificationResult == VerificationResults.Failed)
            {
                // The only difference from ConvertResultToString_FailedShownAsError.
                resultStr = Resources.Label_Warning;
            }
            else if (verificationResult == VerificationResults.Unknown)
            {
                resultStr = Resources.Label_Result_Unknown;
            }
            else if (verificationResult == VerificationResults.NA)
            {
                resultStr = Resources.Label_Result_NA;
            }

            return resultStr;
        }

        /// <summary>
        /// Status text for the stiffness deviation rows: FailedAtWarning gives the warning label
        /// and Failed gives the failed label, not the error label used by the device rows.
        /// </summary>
        private string ConvertStiffnessdeviationResultToString(Common.DataTypes.Verification.ResultStatus resultStatus)
        {
            string resultStr = string.Empty;

            switch (resultStatus)
            {
                case Common.DataTypes.Verification.ResultStatus.Passed:
                    resultStr = Resources.Label_Big_Passed;
                    break;
                case Common.DataTypes.Verification.ResultStatus.FailedAtWarning:
                    resultStr = Resources.Label_Warning;
                    break;
                case Common.DataTypes.Verification.ResultStatus.Failed:
                    resultStr = Resources.Label_Result_Failed;
                    break;
                // Any other status leaves the result cell empty.
                default:
                    resultStr = string.Empty;
                    break;
            }
            return resultStr;
        }

        /// <summary>
        /// Formats value and unit with no separator between them, for example a value of 12.5 with
        /// unit "kg" gives "12.5kg", whatever the Tuhc setting is.
        /// </summary>
        private VerificationItemNew ConvertorSensorConstantModelToVerificationItemNoTuhc(
           Common.DataTypes.Verification.SensorConstantModel sensorConstantModel)
        {
            // string.Format turns Value into a string with the current culture, so the decimal
            // separator follows the thread culture.
            var value = string.Format("{0}{1}", sensorConstantModel.Value, sensorConstantModel.Unit);
            return new VerificationItemNew(sensorConstantModel.Name, value);
        }

        /// <summary>
        /// Like the NoTuhc version, but when Tuhc is disabled it replaces the value with the
        /// placeholder text while keeping the row's name.
        /// </summary>
        private VerificationItemNew ConvertorSensorConstantModelToVerificationItem(
            Common.DataTypes.Verification.SensorConstantModel sensorConstantModel)
        {
            string str = string.Empty;
            // The flag is compared with true, so a false setting gives the placeholder.
            if (vfResult.IsTuhcEnabled == true)
            {
                str = string.Format("{0}{1}", sensorConstantModel.Value, sensorConstantModel.Unit);
            }
            else
            {
                // The same resource marks passed event lists in the category rows.
                str = Resources.New_Passed_ActualEvents1;
            }
            return new VerificationItemNew(sensorConstantModel.Name, str);
        }

        /// <summary>
        /// Copies the device value through unchanged unless it equals the special revision string,
        /// which is swapped for a localized label.
        /// </summary>
        private VerificationItemNew ConvertorDeviceInformationModelToVerificationItem(
            Common.DataTypes.Verification.DeviceInformationModel deviceInformationModel)
        {
            string str = deviceInformationModel.Value;
            // string.Compare is case-sensitive; a null value compares as not equal and is passed
            // through as null.
            if (string.Compare(str,"R0.00.00")==0)
            {
                str = Resources.Label_no_display_available;//R0.00.00=no display available
            }
            return new VerificationItemNew(deviceInformationModel.Name, str);
        }

        /// <summary>
        /// Builds the two stiffness deviation rows, one per tube. With Tuhc, each shows its value
        /// as a percent and the shared status text; without it, both cells show the placeholder.
        /// </summary>
        private List<VerificationResultItemNew> ConvertorStiffnessDeviationResult(float stiffnessDeviation1LastValidValue, float stiffnessDeviation2LastValidValue)
        {
            List<VerificationResultItemNew> result = new List<VerificationResultItemNew>();
            VerificationResultItemNew stiffnessDeviationTube1 = null;
            VerificationResultItemNew stiffnessDeviationTube2 = null;
            ResponseProcess rp = new ResponseProcess();
            // Computed before the branch, but only used in the Tuhc case.
            string stiffnessDeviationResultStr = ConvertStiffnessdeviationResultToString(vfResult.VerificationResultItems.StiffnessdeviationResult);
            if (vfResult.IsTuhcEnabled == true)
            {
                // Two decimals with the current culture, for example 1.234f gives "1.23%" and
                // -0.5f gives "-0.50%".
                string value2 = string.Format("{0}%", stiffnessDeviation1LastValidValue.ToString("0.00"));
                string value3 = string.Format("{0}%", stiffnessDeviation2LastValidValue.ToString("0.00"));

                stiffnessDeviationTube1 = new VerificationResultItemNew(Resources.New_StiffnessDeviationTube1, value2, stiffnessDeviationResultStr);
                stiffnessDeviationTube2 = new VerificationResultItemNew(Resources.New_StiffnessDeviationTube2, value3, stiffnessDeviationResultStr);
            }
            else
            {
                // Without Tuhc, both the value and the result cell get the placeholder text.
                stiffnessDeviationTube1 = new VerificationResultItemNew(Resources.New_StiffnessDeviationTube1, Resources.New_Passed_ActualEvents1, Resources.New_Passed_ActualEvents1);
                stiffnessDeviationTube2 = new VerificationResultItemNew(Resources.New_StiffnessDeviationTube2, Resources.New_Passed_ActualEvents1, Resources.New_Passed_ActualEvents1);
            }
            // Tube 1 is always added before tube 2, so views can rely on that order.
            result.Add(stiffnessDeviationTube1);
            result.Add(stiffnessDeviationTube2);

            return result;
        }

        
        /// <summary>
        /// Appends each event's message to msg, separated by ';'. Passing in earlier output lets
        /// callers chain several lists into one string.
        /// </summary>
        private string PrintEventMessage(string msg, List<EventItemModel> list)
        {
            // A null or empty list returns msg unchanged.
            if (list != null && list.Count > 0)
            {
                list.ForEach((em) =>
                {
                    // A separator is added only when something is already there, so "" plus [A, B]
                    // gives "A;B", and then "A;B" plus [C] gives "A;B;C".
                    if(string.IsNullOrEmpty(msg) == false)
                    {
                        msg += ";";
                    }    
                    msg += em.EvntMessage;
                });
            }

            return msg;
        }

        /// <summary>
        /// Same joining as PrintEventMessage, but it writes each event's number instead of its
        /// message.
        /// </summary>
        private string PrintEventNo(string msg, List<EventItemModel> list)
        {
            if (list != null && list.Count > 0)
            {
                list.ForEach((em) =>
                {
                    if (string.IsNullOrEmpty(msg) == false)
                    {
                        msg += ";";
                    }
                    // Example: events with numbers "121" and "129" after an empty seed give
                    // "121;129".
                    msg += em.EventNo;
                });
            }

            return msg;
        }

        /// <summary>
        /// Event text for the device state row. Passed gives the placeholder; any other result
        /// lists the bits set in the two stored system words, as messages, or as numbers when there
        /// are more than 6.
        /// </summary>
        private string GetDeviceFailureActualEcents(VerificationResults verificationResult, int sts2, int sts3)
        {
            string events = string.Empty;
            // Only Passed skips decoding; Failed, Unknown and NA all list the set bits, and when
            // no bits are set the text is empty.
            if (verificationResult == VerificationResults.Passed)
            {
                events = Resources.New_Passed_ActualEvents1;
            }
            else
            {
                // These are the stored words themselves, not the XOR differences used for
                // registered events.
                List<EventItemModel> systemAlmSts2List = GetSystemAlmSts2Events(sts2);
                List<EventItemModel> systemAlmSts3List = GetSystemAlmSts3Events(sts3);      
          
                // Example: 4 events from word 2 plus 3 from word 3 make 7, which is over 6, so
                // numbers such as "121;122;123;124;129;130;131" are printed.
                if (systemAlmSts2List.Count + systemAlmSts3List.Count > MAX_EVENTS_COUNT_FOR_REPORT)
                {
                    events = PrintEventNo(events, systemAlmSts2List);
                    events = PrintEventNo(events, systemAlmSts3List);
                }
                else
                {
                    events = PrintEventMessage(events, systemAlmSts2List);
                    events = PrintEventMessage(events, systemAlmSts3List);
                }
              
            }
            return events;
        }

        /// <summary>
        /// Event text for the hardware failure row, from system word 0 alone. The limit of 6
        /// applies to that single list, and the text is trimmed at the end.
        /// </summary>
        private string GetHardwareFailureActualEcents(VerificationResults verificationResult, int sts0)
        {
            string events = string.Empty;
            if (verificationResult == VerificationResults.Passed)
            {
                events = Resources.New_Passed_ActualEvents1;
            }
            else
            {
                List<EventItemModel> systemAlmSts0List = GetSystemAlmSts0Events(sts0);
                // The table has eight entries, so all bits set gives 8 events, which is printed as
                // numbers.
                if (systemAlmSts0List.Count > MAX_EVENTS_COUNT_FOR_REPORT)
                {
                    events = PrintEventNo(events, systemAlmSts0List);
                }
                else
                {
                    events = PrintEventMessage(events, systemAlmSts0List);
                }
            }

            // Trailing spaces are trimmed first, then trailing ';', so a text ending in "; " loses
            // both.
            string strEvents = events.TrimEnd(' ');
            events = strEvents.TrimEnd(';');
            return events;
        }

        /// <summary>
        /// Event text for the sensor state row, from process words 2, 3 and 4. Their counts are
        /// added up and checked against the limit of 6.
        /// </summary>
        private string GetSensorRangeActualEcents(VerificationResults verificationResult, int sts2, int sts3, int sts4)
        {
            string events = string.Empty;
            if (verificationResult == VerificationResults.Passed)
            {
                events = Resources.New_Passed_ActualEvents1;
            }
            else
            {
                List<EventItemModel> systemAlmSts2List = GetProcessAlmSts2Events(sts2);
                List<EventItemModel> systemAlmSts3List = GetProcessAlmSts3Events(sts3);
                List<EventItemModel> systemAlmSts4List = GetProcessAlmSts4Events(sts4);
                // Example: 2, 2 and 2 events make 6, which is not over the limit, so messages are
                // printed; one more event switches to numbers.
                if (systemAlmSts2List.Count + systemAlmSts3List.Count + systemAlmSts4List.Count > MAX_EVENTS_COUNT_FOR_REPORT)
                {
                    events = PrintEventNo(events, systemAlmSts2List);
                    events = PrintEventNo(events, systemAlmSts3List);
                    events = PrintEventNo(events, systemAlmSts4List);
                }
                else
                {
                    events = PrintEventMessage(events, systemAlmSts2List);
                    events = PrintEventMessage(events, systemAlmSts3List);
                    events = PrintEventMessage(events, systemAlmSts4List);
                }
            }
            // Spaces are trimmed before semicolons, as in the hardware version.
            string strEvents = events.ToString().TrimEnd(' ');
            return strEvents.TrimEnd(';');
        }

        /// <summary>
        /// Event text for the configuration row, from the seven setting words. All counts are added
        /// up for the limit check, and the output follows the order of the words, 0 to 6.
        /// </summary>
        private string GetConfigurationActualEcents(VerificationResults verificationResult, int sts0, int sts1, int sts2, int sts3, int sts4, int sts5, int sts6)
        {
            string events = string.Empty;
            if (verificationResult == VerificationResults.Passed)
            {
                events = Resources.New_Passed_ActualEvents1;
            }
            else
            {
                List<EventItemModel> settingAlmSts0List = GetSettingAlmSts0Events(sts0);
                List<EventItemModel> settingAlmSts1List = GetSettingAlmSts1Events(sts1);
                List<EventItemModel> settingAlmSts2List = GetSettingAlmSts2Events(sts2);
                List<EventItemModel> settingAlmSts3List = GetSettingAlmSts3Events(sts3);
                List<EventItemModel> settingAlmSts4List = GetSettingAlmSts4Events(sts4);
                List<EventItemModel> settingAlmSts5List = GetSettingAlmSts5Events(sts5);
                List<EventItemModel> settingAlmSts6List = GetSettingAlmSts6Events(sts6);
                // The combined count of all seven lists decides messages versus numbers for the
                // whole row; the choice is not made per word.
                if ( settingAlmSts0List.Count + settingAlmSts1List.Count + settingAlmSts2List.Count + settingAlmSts3List.Count + settingAlmSts4List.Count + settingAlmSts5List.Count + settingAlmSts6List.Count > MAX_EVENTS_COUNT_FOR_REPORT)
                {
                    events = PrintEventNo(events, settingAlmSts0List);
                    events = PrintEventNo(events, settingAlmSts1List);
                    events = PrintEventNo(events, settingAlmSts2List);
                    events = PrintEventNo(events, settingAlmSts3List);
                    events = PrintEventNo(events, settingAlmSts4List);
                    events = PrintEventNo(events, settingAlmSts5List);
                    events = PrintEventNo(events, settingAlmSts6List);
                }
                else
                {
                    events = PrintEventMessage(events, settingAlmSts0List);
                    events = PrintEventMessage(events, settingAlmSts1List);
                    events = PrintEventMessage(events, settingAlmSts2List);
                    events = PrintEventMessage(events, settingAlmSts3List);
                    events = PrintEventMessage(events, settingAlmSts4List);
                    events = PrintEventMessage(events, settingAlmSts5List);
                    events = PrintEventMessage(events, settingAlmSts6List);
                }
            }
            // Trims the end of the text the same way as the other event builders.
            string strEvents = events.ToString().TrimEnd(' ');
            return strEvents.TrimEnd(';');
        }

        /// <summary>
        /// Table for system word 0: each entry pairs a bit mask, an event number string and a
        /// localized message. The output order follows the order of the entries, not the bit order.
        /// </summary>
        private List<EventItemModel> GetSystemAlmSts0Events(int sts0)
        {
            List<EventItemModel> systemAlmSts0Events = new List<EventItemModel>();
            // EventItemModel takes the mask, then the event number, then the message, and
            // GetStsEvents tests the mask against the word.
            systemAlmSts0Events.Add(new EventItemModel(0x01, "101", Resources.Event_System_Alm_Sts0_Bit0));
            systemAlmSts0Events.Add(new EventItemModel(0x02, "102", Resources.Event_System_Alm_Sts0_Bit1));
            systemAlmSts0Events.Add(new EventItemModel(0x04, "103", Resources.Event_System_Alm_Sts0_Bit2));
            systemAlmSts0Events.Add(new EventItemModel(0x08, "104", Resources.Event_System_Alm_Sts0_Bit3));
            systemAlmSts0Events.Add(new EventItemModel(0x10, "106", Resources.Event_System_Alm_Sts0_Bit4));
            systemAlmSts0Events.Add(new EventItemModel(0x20 , "105", Resources.Event_System_Alm_Sts0_Bit5));
            systemAlmSts0Events.Add(new EventItemModel(0x40 , "107", Resources.Event_System_Alm_Sts0_Bit6));
            systemAlmSts0Events.Add(new EventItemModel(0x80 , "108", Resources.Event_System_Alm_Sts0_Bit7));
            // Bits above 0x80 have no entry and produce no event.
            return GetStsEvents(sts0, systemAlmSts0Events);
        }

        /// <summary>
        /// Table for system word 2, with eight entries for bits 0x01 to 0x80.
        /// </summary>
        private List<EventItemModel> GetSystemAlmSts2Events(int sts2)
        {
            List<EventItemModel> SystemAlmSts2Events = new List<EventItemModel>();
            SystemAlmSts2Events.Add(new EventItemModel(0x1, "121", Resources.Event_System_Alm_Sts2_bit0));
            SystemAlmSts2Events.Add(new EventItemModel(0x2, "122", Resources.Event_System_Alm_Sts2_bit1));
            SystemAlmSts2Events.Add(new EventItemModel(0x4, "123", Resources.Event_System_Alm_Sts2_bit2));
            SystemAlmSts2Events.Add(new EventItemModel(0x8, "124", Resources.Event_System_Alm_Sts2_bit3));
            SystemAlmSts2Events.Add(new EventItemModel(0x10, "125", Resources.Event_System_Alm_Sts2_bit4));
            SystemAlmSts2Events.Add(new EventItemModel(0x20 , "126", Resources.Event_System_Alm_Sts2_bit5));
            SystemAlmSts2Events.Add(new EventItemModel(0x40 , "127", Resources.Event_System_Alm_Sts2_bit6));
            SystemAlmSts2Events.Add(new EventItemModel(0x80 , "128", Resources.Event_System_Alm_Sts2_bit7));
            return GetStsEvents(sts2, SystemAlmSts2Events);
        }

        /// <summary>
        /// Table for system word 3, with seven entries for bits 0x01 to 0x40; bit 0x80 and higher
        /// bits have no event.
        /// </summary>
        private List<EventItemModel> GetSystemAlmSts3Events(int sts3)
        {
            var bytes = BitConverter.GetBytes(sts3);

            // The list is built fresh on each call, so callers can keep or change the returned
            // list without affecting later calls.
            List<EventItemModel> SystemAlmSts3Events = new List<EventItemModel>();
            SystemAlmSts3Events.Add(new EventItemModel(0x01, "129", Resources.Event_System_Alm_Sts3_bit0));
            SystemAlmSts3Events.Add(new EventItemModel(0x02, "130", Resources.Event_System_Alm_Sts3_bit1));
            SystemAlmSts3Events.Add(new EventItemModel(0x04, "131", Resources.Event_System_Alm_Sts3_bit2));
            SystemAlmSts3Events.Add(new EventItemModel(0x08, "132", Resources.Event_System_Alm_Sts3_bit3));
            SystemAlmSts3Events.Add(new EventItemModel(0x10, "133", Resources.Event_System_Alm_Sts3_bit4));
            SystemAlmSts3Events.Add(new EventItemModel(0x20, "134", Resources.Event_System_Alm_Sts3_bit5));
            SystemAlmSts3Events.Add(new EventItemModel(0x40, "135", Resources.Event_System_Alm_Sts3_bit6));
            return GetStsEvents(sts3, SystemAlmSts3Events);
        }

        /// <summary>
        /// Table for process word 2, with eight entries for bits 0x01 to 0x80.
        /// </summary>
        private List<EventItemModel> GetProcessAlmSts2Events(int pSts2)
        {
            List<EventItemModel> ProcessAlmSts2Events = new List<EventItemModel>();
            ProcessAlmSts2Events.Add(new EventItemModel(0x01, "221", Resources.Event_Process_Alm_Sts2_Bit0));
            ProcessAlmSts2Events.Add(new EventItemModel(0x02, "222", Resources.Event_Process_Alm_Sts2_Bit1));
            ProcessAlmSts2Events.Add(new EventItemModel(0x04, "223", Resources.Event_Process_Alm_Sts2_Bit2));
            ProcessAlmSts2Events.Add(new EventItemModel(0x08, "224", Resources.Event_Process_Alm_Sts2_Bit3));
            ProcessAlmSts2Events.Add(new EventItemModel(0x10, "225", Resources.Event_Process_Alm_Sts2_Bit4));
            ProcessAlmSts2Events.Add(new EventItemModel(0x20 , "226", Resources.Event_Process_Alm_Sts2_Bit5));
            ProcessAlmSts2Events.Add(new EventItemModel(0x40 , "227", Resources.Event_Process_Alm_Sts2_Bit6));
            ProcessAlmSts2Events.Add(new EventItemModel(0x80 , "228", Resources.Event_Process_Alm_Sts2_Bit7));
            return GetStsEvents(pSts2, ProcessAlmSts2Events);
        }

        /// <summary>
        /// Table for process word 3, with eight entries for bits 0x01 to 0x80.
        /// </summary>
        private List<EventItemModel> GetProcessAlmSts3Events(int pSts3)
        {
            List<EventItemModel> ProcessAlmSts3Events = new List<EventItemModel>();
            ProcessAlmSts3Events.Add(new EventItemModel(0x01, "229", Resources.Event_Process_Alm_Sts3_Bit0));
            ProcessAlmSts3Events.Add(new EventItemModel(0x02, "230", Resources.Event_Process_Alm_Sts3_Bit1));
            ProcessAlmSts3Events.Add(new EventItemModel(0x04, "231", Resources.Event_Process_Alm_Sts3_Bit2));
            ProcessAlmSts3Events.Add(new EventItemModel(0x08, "232", Resources.Event_Process_Alm_Sts3_Bit3));
            ProcessAlmSts3Events.Add(new EventItemModel(0x10, "233", Resources.Event_Process_Alm_Sts3_Bit4));
            ProcessAlmSts3Events.Add(new EventItemModel(0x20, "234", Resources.Event_Process_Alm_Sts3_Bit5));
            ProcessAlmSts3Events.Add(new EventItemModel(0x40, "235", Resources.Event_Process_Alm_Sts3_Bit6));
            ProcessAlmSts3Events.Add(new EventItemModel(0x80, "236", Resources.Event_Process_Alm_Sts3_Bit7));

            return GetStsEvents(pSts3, ProcessAlmSts3Events);
        }

        /// <summary>
        /// Table for process word 4, with six entries for bits 0x01 to 0x20.
        /// </summary>
        private List<EventItemModel> GetProcessAlmSts4Events(int pSts4)
        {
            List<EventItemModel> ProcessAlmSts4Events = new List<EventItemModel>();
            ProcessAlmSts4Events.Add(new EventItemModel(0x01, "241", Resources.Event_Process_Alm_Sts4_Bit0));
            ProcessAlmSts4Events.Add(new EventItemModel(0x02, "242", Resources.Event_Process_Alm_Sts4_Bit1));
            ProcessAlmSts4Events.Add(new EventItemModel(0x04, "243", Resources.Event_Process_Alm_Sts4_Bit2));
            ProcessAlmSts4Events.Add(new EventItemModel(0x08, "244", Resources.Event_Process_Alm_Sts4_Bit3));
            ProcessAlmSts4Events.Add(new EventItemModel(0x10, "245", Resources.Event_Process_Alm_Sts4_Bit4));
            ProcessAlmSts4Events.Add(new EventItemModel(0x20, "246", Resources.Event_Process_Alm_Sts4_Bit5));
            return GetStsEvents(pSts4, ProcessAlmSts4Events);
        }

        /// <summary>
        /// Table for setting word 0, with eight entries for bits 0x01 to 0x80.
        /// </summary>
        private List<EventItemModel> GetSettingAlmSts0Events(int sSts0)
        {
            List<EventItemModel> SettingAlmSts0Events = new List<EventItemModel>();
            SettingAlmSts0Events.Add(new EventItemModel(0x01, "301", Resources.Event_Setting_Alm_Sts0_Bit0));
            SettingAlmSts0Events.Add(new EventItemModel(0x02, "302", Resources.Event_Setting_Alm_Sts0_Bit1));
            SettingAlmSts0Events.Add(new EventItemModel(0x04, "303", Resources.Event_Setting_Alm_Sts0_Bit2));
            SettingAlmSts0Events.Add(new EventItemModel(0x08, "304", Resources.Event_Setting_Alm_Sts0_Bit3));
            SettingAlmSts0Events.Add(new EventItemModel(0x10, "305", Resources.Event_Setting_Alm_Sts0_Bit4));
            SettingAlmSts0Events.Add(new EventItemModel(0x20 , "306", Resources.Event_Setting_Alm_Sts0_Bit5));
            SettingAlmSts0Events.Add(new EventItemModel(0x40 , "307", Resources.Event_Setting_Alm_Sts0_Bit6));
            SettingAlmSts0Events.Add(new EventItemModel(0x80 , "308", Resources.Event_Setting_Alm_Sts0_Bit7));

            return GetStsEvents(sSts0, SettingAlmSts0Events);
        }

        /// <summary>
        /// Table for setting word 1, with eight entries for bits 0x01 to 0x80.
        /// </summary>
        private List<EventItemModel> GetSettingAlmSts1Events(int sSts1)
        {
            List<EventItemModel> SettingAlmSts1Events = new List<EventItemModel>();
            SettingAlmSts1Events.Add(new EventItemModel(0x01, "309", Resources.Event_Setting_Alm_Sts1_Bit0));
            SettingAlmSts1Events.Add(new EventItemModel(0x02, "310", Resources.Event_Setting_Alm_Sts1_Bit1));
            SettingAlmSts1Events.Add(new EventItemModel(0x04, "311", Resources.Event_Setting_Alm_Sts1_Bit2));
            SettingAlmSts1Events.Add(new EventItemModel(0x08, "312", Resources.Event_Setting_Alm_Sts1_Bit3));
            SettingAlmSts1Events.Add(new EventItemModel(0x10, "313", Resources.Event_Setting_Alm_Sts1_Bit4));
            SettingAlmSts1Events.Add(new EventItemModel(0x20, "314", Resources.Event_Setting_Alm_Sts1_Bit5));
            SettingAlmSts1Events.Add(new EventItemModel(0x40, "315", Resources.Event_Setting_Alm_Sts1_Bit6));
            SettingAlmSts1Events.Add(new EventItemModel(0x80, "316", Resources.Event_Setting_Alm_Sts1_Bit7));
           return GetStsEvents(sSts1, SettingAlmSts1Events);
        }

        /// <summary>
        /// Table for setting word 2, with four entries for bits 0x01 to 0x08; higher bits give no
        /// event.
        /// </summary>
        private List<EventItemModel> GetSettingAlmSts2Events(int sSts2)
        {
            List<EventItemModel> SettingAlmSts2Events = new List<EventItemModel>();
            SettingAlmSts2Events.Add(new EventItemModel(0x01, "317", Resources.Event_Setting_Alm_Sts2_Bit0));
            SettingAlmSts2Events.Add(new EventItemModel(0x02, "318", Resources.Event_Setting_Alm_Sts2_Bit1));
            SettingAlmSts2Events.Add(new EventItemModel(0x04, "319", Resources.Event_Setting_Alm_Sts2_Bit2));
            SettingAlmSts2Events.Add(new EventItemModel(0x08, "320", Resources.Event_Setting_Alm_Sts2_Bit3));

            return GetStsEvents(sSts2, SettingAlmSts2Events);
        }

        /// <summary>
        /// Table for setting word 3, with eight entries for bits 0x01 to 0x80.
        /// </summary>
        private List<EventItemModel> GetSettingAlmSts3Events(int sSts3)
        {
            List<EventItemModel> SettingAlmSts3Events = new List<EventItemModel>();
            SettingAlmSts3Events.Add(new EventItemModel(0x01, "321", Resources.Event_Setting_Alm_Sts3_Bit0));
            SettingAlmSts3Events.Add(new EventItemModel(0x02, "322", Resources.Event_Setting_Alm_Sts3_Bit1));
            SettingAlmSts3Events.Add(new EventItemModel(0x04, "323", Resources.Event_Setting_Alm_Sts3_Bit2));
            SettingAlmSts3Events.Add(new EventItemModel(0x08, "324", Resources.Event_Setting_Alm_Sts3_Bit3));
            SettingAlmSts3Events.Add(new EventItemModel(0x10, "325", Resources.Event_Setting_Alm_Sts3_Bit4));
            SettingAlmSts3Events.Add(new EventItemModel(0x20, "326", Resources.Event_Setting_Alm_Sts3_Bit5));
            SettingAlmSts3Events.Add(new EventItemModel(0x40 , "327", Resources.Event_Setting_Alm_Sts3_Bit6));
            SettingAlmSts3Events.Add(new EventItemModel(0x80 , "328", Resources.Event_Setting_Alm_Sts3_Bit7));

            return GetStsEvents(sSts3, SettingAlmSts3Events);
        }

        /// <summary>
        /// Table for setting word 4, with five entries for bits 0x01 to 0x10.
        /// </summary>
        private List<EventItemModel> GetSettingAlmSts4Events(int sSts4)
        {
            List<EventItemModel> SettingAlmSts4Events = new List<EventItemModel>();
            SettingAlmSts4Events.Add(new EventItemModel(0x01, "329", Resources.Event_Setting_Alm_Sts4_Bit0));
            SettingAlmSts4Events.Add(new EventItemModel(0x02, "330", Resources.Event_Setting_Alm_Sts4_Bit1));
            SettingAlmSts4Events.Add(new EventItemModel(0x04, "331", Resources.Event_Setting_Alm_Sts4_Bit2));
            SettingAlmSts4Events.Add(new EventItemModel(0x08, "332", Resources.Event_Setting_Alm_Sts4_Bit3));
            SettingAlmSts4Events.Add(new EventItemModel(0x10, "333", Resources.Event_Setting_Alm_Sts4_Bit4));

            return GetStsEvents(sSts4, SettingAlmSts4Events);
        }

        /// <summary>
        /// Table for setting word 5, with eight entries for bits 0x01 to 0x80.
        /// </summary>
        private List<EventItemModel> GetSettingAlmSts5Events(int sSts5)
        {
            List<EventItemModel> SettingAlmSts5Events = new List<EventItemModel>();
            SettingAlmSts5Events.Add(new EventItemModel(0x01, "335", Resources.Event_Setting_Alm_Sts5_Bit0));
            SettingAlmSts5Events.Add(new EventItemModel(0x02, "336", Resources.Event_Setting_Alm_Sts5_Bit1));
            SettingAlmSts5Events.Add(new EventItemModel(0x04, "337", Resources.Event_Setting_Alm_Sts5_Bit2));
            SettingAlmSts5Events.Add(new EventItemModel(0x08, "338", Resources.Event_Setting_Alm_Sts5_Bit3));
            SettingAlmSts5Events.Add(new EventItemModel(0x10, "339", Resources.Event_Setting_Alm_Sts5_Bit4));
            SettingAlmSts5Events.Add(new EventItemModel(0x20, "340", Resources.Event_Setting_Alm_Sts5_Bit5));
            SettingAlmSts5Events.Add(new EventItemModel(0x40, "341", Resources.Event_Setting_Alm_Sts5_Bit6));
            SettingAlmSts5Events.Add(new EventItemModel(0x80, "342", Resources.Event_Setting_Alm_Sts5_Bit7));

            return GetStsEvents(sSts5, SettingAlmSts5Events);
        }

        /// <summary>
        /// Table for setting word 6, with a single entry for bit 0x01.
        /// </summary>
        private List<EventItemModel> GetSettingAlmSts6Events(int sSts6)
        {
            List<EventItemModel> SettingAlmSts6Events = new List<EventItemModel>();
            SettingAlmSts6Events.Add(new EventItemModel(0x01, "343", Resources.Event_Setting_Alm_Sts6_Bit0));

            return GetStsEvents(sSts6, SettingAlmSts6Events);
        }

        /// <summary>
        /// Keeps the table entries whose mask shares a bit with the value, in table order. Zero
        /// gives an empty list, and bits with no entry are ignored.
        /// </summary>
        private List<EventItemModel> GetStsEvents(int value, List<EventItemModel> stsEvents)
        {
            List<EventItemModel> stsEvetnsList = new List<EventItemModel>();
            foreach (EventItemModel item in stsEvents)
            {
                // Example: value 0x05 against the system word 0 table keeps the 0x01 and 0x04
                // entries, events "101" and "103".
                if ((item.Value & value) != 0)
                {
                    stsEvetnsList.Add(item);
                }
            }
            return stsEvetnsList;
        }

        /// <summary>
        /// The page reports an empty name.
        /// </summary>
        public override string Name
        {
            get { return string.Empty; }
        }

        /// <summary>
        /// The page reports an empty header.
        /// </summary>
        public override string Header
        {
            get { return string.Empty; }
        }
    }
}
