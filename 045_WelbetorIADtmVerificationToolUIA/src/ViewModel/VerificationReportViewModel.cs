/*
 * Builds the verification report page of a wizard from the shared VerificationToolResult singleton
 * and its DeviceInfoModel, and saves the results back when the user leaves. OnNext and Refresh run
 * UpdateReportData, which calls ConvertReportModel; that calls FillDeviceInformation and
 * FillVerificationResult, and the latter ends with CalculateOverallStatus. Together they turn each
 * test result into display rows, formatted measurement strings and last-test dates. The nested
 * OverallResult collects one aggregate per test area and derives the overall Pass/Fail/Untested
 * verdict with a precision text. Back copies the drawer and comments into the shared result and
 * disables both buttons. It then starts an asynchronous dataset save whose callback re-enables the
 * buttons and navigates back.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using System.Linq;

using Welbetor.IA.AdvanceFunction.UI.DataTypes;
using Welbetor.IA.VerificationTool.Datatypes;
using Welbetor.IA.VerificationTool.Resources;
using Welbetor.IA.VerificationTool.UI.Model;
using Welbetor.IA.VerificationTool.UI.Report.Model;
using Welbetor.IA.VerificationTool.UI.Report.ViewModel;
using Welbetor.IA.VerificationTool.UI.ViewModel;
using Welbetor.IA.VerificationTool.UI.Report;
using Welbetor.IA.WPF.Toolkit.MVVM.Extensions;
using Welbetor.IA.WPF.Toolkit.Navigation;

using ResultUtility =Welbetor.IA.VerificationTool.UI.Model.VerificationToolResult;

namespace Welbetor.IA.Dtm.VerificationTool.UI.AXG.HART.ViewModel
{
    /// <summary>
    /// Wizard page with Back and Refresh actions; specificActions is not declared in this class, so
    /// it is the inherited action list that the host reads after RaiseFunctionChanged.
    /// </summary>
    public class VerificationReportViewModel: WizardPageBase
    {
        #region Fields

        /// <summary>
        /// Backing field for ReportViewModel; created lazily by the getter and then filled in place
        /// by ConvertReportModel rather than replaced on each refresh.
        /// </summary>
        private ReportViewModel reportViewModel;
        /// <summary>
        /// Replaced with a new instance on every Back press; holding it in a field keeps the latest
        /// saver referenced after OnBackButton has returned and while the save is still pending.
        /// </summary>
        private VerificationResultsAccess resultAccess;
        /// <summary>
        /// One sequence per page instance, driven only by StartReadDeviceInformation; repeated
        /// starts reuse this same object rather than a fresh one.
        /// </summary>
        private ReadDeviceInfoSequence readDeviceInfoSequence = new ReadDeviceInfoSequence();
        /// <summary>
        /// Stored in a field rather than a local so the lambda assigned to it can pass itself back
        /// to ReadNextOne and keep the read chain going.
        /// </summary>
        private Action<bool> ononReadedOneDeviceInfo;
        #endregion
        #region Ctor

        /// <summary>
        /// The wizard and page id go straight to WizardPageBase; the constructor itself only sets
        /// up the action bar.
        /// </summary>
        public VerificationReportViewModel(Wizard wizard, int id)
            : base(wizard, id)
        {
            // Four entries in fixed order: an id-0 entry with empty labels, Back, a second id-0
            // entry, and Refresh. EnableDisableButton finds items by id, and within this class it
            // is only called with Back and Refresh, so the two id-0 entries are never toggled
            // here.
            this.specificActions = new List<YApplicationSpecificActionItemCustom>
                                       {
					                       new YApplicationSpecificActionItemCustom(0, string.Empty, string.Empty, false, false),
                                                         new YApplicationSpecificActionItemCustom(
                                                       (int)CustomActionIds.Back, 
                                                       Resources.Label_Back, 
                                                       Resources.Label_Back, true, true),
                                                        new YApplicationSpecificActionItemCustom(0, string.Empty, string.Empty, false, false),
                                                         new YApplicationSpecificActionItemCustom(
                                                       (int)CustomActionIds.Refresh, 
													   Resources.Label_Refresh, 
													   Resources.Label_Refresh, true, true),
                                       };
        }

        #endregion

        #region Properties

        /// <summary>
        /// Report model bound by the view. The getter creates it on first read with the culture
        /// taken from FunctionContext at that moment; the setter raises the change notification the
        /// view relies on.
        /// </summary>
        public ReportViewModel ReportViewModel
        {
            get
            {
                // Only true on the first read or after null was assigned through the setter; later
                // culture changes do not reach an existing instance.
                if (this.reportViewModel == null)
                {
                    this.reportViewModel = new ReportViewModel() { UICultureInfo = this.FunctionContext.CurrentCulture };
                }
                return this.reportViewModel;
            }
            set
            {
                // ConvertReportModel returns this same instance, so UpdateReportData usually
                // assigns the object already held; the notification is raised anyway, and that is
                // what makes the view rebind after a refill.
                this.reportViewModel = value;
                this.RaisePropertyChanged("ReportViewModel");
            }
        }

        /// <summary>
        /// The page exposes an empty name.
        /// </summary>
        public override string Name
        {
            get { return ""; }
        }
        #endregion

        #region Overridden Members

        /// <summary>
        /// Entering the page: the drawer and comments are copied from the shared result before the
        /// rebuild. ConvertReportModel does not touch these two properties, so they survive the
        /// refill.
        /// </summary>
        public override void OnNext(IWizardPage from)
        {
            base.OnNext(from);
            // Reading ReportViewModel here also creates the model on first entry, before
            // UpdateReportData refills it.
            this.ReportViewModel.Drawer = ResultUtility.Instance.ReportDrawer;
            this.ReportViewModel.Comments = ResultUtility.Instance.ReportComments;
            this.UpdateReportData();
        }

        /// <summary>
        /// Routes the two ids this page owns and hands every other id to the base class.
        /// </summary>
        public override void InvokeCustomAction(int actionId)
        {
            switch (actionId)
            {
                case (int)CustomActionIds.Refresh:
                    // RefreshReport only queues the rebuild on the dispatcher, so this returns
                    // before the report is refreshed.
                    RefreshReport();
                    break;
                case (int)CustomActionIds.Back:
                    // Starts the asynchronous save; navigation happens later, in OnDataSaveAction.
                    OnBackButton();
                    break;
                default:
                    base.InvokeCustomAction(actionId);
                    break;
            }

        }

        #endregion

        # region private method
        /// <summary>
        /// Callback handed to SaveToDataset; it runs once the save finishes and always ends by
        /// navigating back, whether or not the save succeeded. The error text is not read here.
        /// </summary>
        protected void OnDataSaveAction(bool result, string error)
        {
            // Clears the busy state before any navigation or closing happens.
            this.FunctionContext.EndBusy();
            // For a bool this is simply a failed save; CheckAndCloseVerificationTool is called
            // only on that path.
            if (result != true)
            {
                ConnectionErrorMessageUtility.CheckAndCloseVerificationTool();
            }
            // Re-enables the two buttons that OnBackButton disabled before starting the save.
            EnableDisableButton(CustomActionIds.Back, true);
            EnableDisableButton(CustomActionIds.Refresh, true);

            // The host only rereads the action states after this notification, so the Enabled
            // changes above would not show without it.
            this.RaiseFunctionChanged();

            // Reached on success and on failure alike, so a failed save still leaves the page.
            Wizard.GoBack();

        }


        /// <summary>
        /// Copies the user's drawer and comments back into the shared result before the save
        /// starts. Both buttons stay disabled from here until OnDataSaveAction re-enables them, so
        /// a second Back or Refresh cannot run during the save.
        /// </summary>
        private void OnBackButton()
        {
            VerificationToolResult.Instance.ReportDrawer = ReportViewModel.Drawer;
            VerificationToolResult.Instance.ReportComments = ReportViewModel.Comments;

            EnableDisableButton(VerificationReportViewModel.CustomActionIds.Back, false);
            EnableDisableButton(VerificationReportViewModel.CustomActionIds.Refresh, false);
            // Publishes the disabled state before the save begins.
            this.RaiseFunctionChanged();

            // A new saver per press; the callback below closes the sequence started here.
            resultAccess = new VerificationResultsAccess();
            resultAccess.SaveToDataset(OnDataSaveAction);
        }

        /// <summary>
        /// Finds the first action item whose ID matches the enum value and sets Enabled; an id with
        /// no item is silently ignored. It raises no notification itself, so callers follow it with
        /// RaiseFunctionChanged.
        /// </summary>
        protected void EnableDisableButton(CustomActionIds actionId, bool enabled)
        {
            var action = specificActions.Find(item => item.ID == (int)actionId);
            if (action != null)
            {
                action.Enabled = enabled;
            }
        }
        #endregion
        
        # region public method
        /// <summary>
        /// Posts the rebuild to the dispatcher with BeginInvoke, so it runs asynchronously on the
        /// dispatcher's thread. The report is refilled first and only then told to refresh, so
        /// OnRefresh sees the new values.
        /// </summary>
        public void RefreshReport()
        {
            this.FunctionContext.Dispatcher.BeginInvoke(new Action(() =>
            {
                UpdateReportData();
                this.ReportViewModel.OnRefresh();
            }));

        }
        #endregion

        #region Reporty

        /// <summary>
        /// ConvertReportModel fills the current model in place and returns it; routing the result
        /// through the property setter is what raises the change notification.
        /// </summary>
        private void UpdateReportData()
        {
            this.ReportViewModel = ConvertReportModel();
        }

        /// <summary>
        /// Starts the sequence and reads its entries one by one, each callback asking for the next.
        /// onReaded is invoked asynchronously through the delegate's BeginInvoke, and only after a
        /// successful read finds the sequence completed.
        /// </summary>
        private void StartReadDeviceInformation(Action onReaded)
        {
            readDeviceInfoSequence.StartRead();

            // Assigned before the first ReadNextOne call so the lambda can refer to itself through
            // the field when it asks for the next read.
            ononReadedOneDeviceInfo = (result) =>
            {
                if (result)
                {
                    // A null onReaded skips the completion notice, but reading still continues.
                    if (readDeviceInfoSequence.IsCompleted && onReaded != null)
                    {
                        onReaded.BeginInvoke(null, null);
                    }
                }
                // Runs after both successful and failed reads, and also after the completed
                // notice, so the chain is only stopped by the sequence itself.
                readDeviceInfoSequence.ReadNextOne(ononReadedOneDeviceInfo);
            };

            readDeviceInfoSequence.ReadNextOne(ononReadedOneDeviceInfo);
        }
        /// <summary>
        /// Device data for the report is always read from the shared result singleton.
        /// </summary>
        private DeviceBasicInformationModel GetDeviceBasicInfo()
        {
            return VerificationToolResult.Instance.DeviceInfoModel;
        }

        /// <summary>
        /// Returns the singleton itself; callers read its current results, not a copy made at page
        /// entry.
        /// </summary>
        private VerificationToolResult GetVerificationToolResult()
        {
            return VerificationToolResult.Instance;
        }

        /// <summary>
        /// Fills the existing ReportViewModel in place and returns that same instance; it does not
        /// build a new one. Both parts run inside catch-all blocks. An exception there stops
        /// filling at that point and leaves the rest of the report with its previous or default
        /// values, without reporting an error. Missing analog output or transmitter entries are
        /// read as Untested rather than stopping the fill.
        /// </summary>
        public ReportViewModel ConvertReportModel()
        {
            // Reading the property creates the model on first use; every later step writes into
            // this one instance.
            ReportViewModel target = ReportViewModel;

            #region check condition

            // The validity and layout flags are set before the fill below because
            // FillVerificationResult and CalculateOverallStatus read them from the target to swap,
            // include or skip rows.
            try
            {
                // True only for the Remote sensor type; it adds the transmitter and insulation
                // date rows later.
                target.IsRemote = VerificationToolResult.Instance.FlowSensorType == EnumFlowSensorType.Remote;

                // Inverted flag: true when no display is installed, which drops the indicator date
                // row.
                target.IsNoDisp = !VerificationToolResult.Instance.IsDisplayIntalled;

                target.AO1IsValid = VerificationToolResult.Instance.IsIOTypeAO1Valid;

                target.AO2IsValid = VerificationToolResult.Instance.IsIOTypeAO2Valid;

                target.PO1IsValid = VerificationToolResult.Instance.PulseOutput1Valid;

                target.PO2IsValid = VerificationToolResult.Instance.PulseOutput2Valid;

                target.AIIsValid = VerificationToolResult.Instance.IsIOTypeAIValid;

                // Placed after all flags, so a failure while reading device fields cannot leave
                // the flags unset.
                FillDeviceInformation(target, GetDeviceBasicInfo());
            }
            catch (Exception)
            {
            }

            #endregion

            #region check verification 


            try
            {
                // The device info is read again here and may be null; FillVerificationResult
                // checks it before use.
                FillVerificationResult(target, GetVerificationToolResult(), GetDeviceBasicInfo());
            }
            catch (Exception)
            {
            }
            #endregion
            return target;
        }

        /// <summary>
        /// Copies identity, revision and setting fields from the device model. A null src or null
        /// member throws, and ConvertReportModel's catch stops the copy at that field.
        /// </summary>
        private void FillDeviceInformation(ReportViewModel target, DeviceBasicInformationModel src)
        {
            target.TransmitterType = src.TransmitterType;

            // The list is rebuilt on each fill, so codes from an earlier fill never accumulate.
            target.ModelSuffixCode.Clear();
            src.ModelSuffixCode.ForEach(mscode =>
            {
                target.ModelSuffixCode.Add(CreateMSCodeVerificationItem(mscode));
            });


            // An empty source list still yields one row, labelled with the code label and an empty
            // value, so the report always shows the field.
            if (target.ModelSuffixCode.Count() == 0)
            {
                target.ModelSuffixCode.Add(new VerificationItem(Resources.Report_Label_MSCode, ""));
            }

            // Plain text fields take only the Value, while the items below keep the source name
            // (and unit, for sensor items).
            target.IOType = src.IOType.Value;
            target.NominalSize = CreateSensorItem(src.NominalSize);
            // LowMF fills slot 1 and HighMF slot 2.
            target.LowHighMF1 = CreateVerificationItem(src.LowMF);
            target.LowHighMF2 = CreateVerificationItem(src.HighMF);
            target.Zero = CreateSensorItem(src.Zero);
            target.MainBoardRevision = src.MainBoardRevision.Value;
            target.SensorBoardRevision = src.SensorBoardRevision.Value;
            target.IndicatorBoardRevision = src.IndicatorBoardRevision.Value;
            target.Tag = src.Tag.Value;
            target.SerialNoTransmitter = src.SerialNoTransmitter.Value;
            target.SerialNoFlowSensor = src.SerialNoFlowSensor.Value;
            target.OperationTime = src.OperationTime.Value;
            target.PVSpan = CreateSensorItem(src.PVSpan);
            target.PVDamping = CreateSensorItem(src.PVDamping);
            target.VelocityCheck = CreateSensorItem(src.VelocityCheck);
        }

        /// <summary>
        /// Builds a local OverallResult alongside the row lists. Each section clears its list and
        /// refills it, and records its aggregate; CalculateOverallStatus then converts the
        /// aggregates to text at the end.
        /// </summary>
        private void FillVerificationResult(ReportViewModel target, VerificationToolResult src, DeviceBasicInformationModel devInfo)
        {
            var OverallStatus = new VerificationReportViewModel.OverallResult();

            #region information
            // With no device info the three flags stay false, so CalculateOverStatus picks the
            // precision from the flow condition alone.
            if (devInfo != null)
            {
                OverallStatus.IsDcCutOn = devInfo.IsDCNoiseCutOn;
                OverallStatus.IsCapacitySensorType = devInfo.SensorIsCapacityType;
                OverallStatus.IsNominalSizeOver400 = devInfo.IsNominalSizeOver400;
            }
            #endregion
            target.Circuit.Clear();
            // Starts at 0; GetFlowCondition hands this value back unchanged when neither circuit
            // result list has entries.
            int cond = 0;

            cond = GetFlowCondition(src, cond);
            target.FlowCondition = cond;
            OverallStatus.Condition = cond;

            // Only flow tests exist: each circuit row shows its flow result, and the three are
            // combined for the overall circuit value.
            if (cond == (int)FlowTestState.FlowTestCompleted)
            {
                var circuitFlow = src.FlowMagneticCircuitVerificationResult.Result;
                var excitationFlow = src.FlowExcitationCircuitVerificationResult.Result;
                var calculationFlow = src.FlowCalculationCircuitVerificationResult.Result;

                target.Circuit.Add(CreateVerificationItem(Resources.Report_Label_MagneticCircuit, circuitFlow));
                target.Circuit.Add(CreateVerificationItem(Resources.Report_Label_ExcitationCircuit, excitationFlow));
                target.Circuit.Add(CreateVerificationItem(Resources.Report_Label_CalculationCircuit, calculationFlow));

                OverallStatus.OverallCircuit = ResultUtility.GetTotalResult(circuitFlow, excitationFlow, calculationFlow);

            }
            else if (cond == (int)FlowTestState.NoFlowTestCompleted)
            {
                // Only no-flow tests exist: the same three rows, taken from the no-flow results.
                var circuitNoflow = src.NoFlowMagneticCircuitVerificationResult.Result;
                var excitationNoflow = src.NoFlowExcitationCircuitVerificationResult.Result;
                var calculationNoflow = src.NoFlowCalculationCircuitVerificationResult.Result;

                target.Circuit.Add(CreateVerificationItem(Resources.Report_Label_MagneticCircuit, circuitNoflow));
                target.Circuit.Add(CreateVerificationItem(Resources.Report_Label_ExcitationCircuit, excitationNoflow));
                target.Circuit.Add(CreateVerificationItem(Resources.Report_Label_CalculationCircuit, calculationNoflow));
                OverallStatus.OverallCircuit = ResultUtility.GetTotalResult(circuitNoflow, excitationNoflow, calculationNoflow);
            }
            else if (cond == (int)FlowTestState.NormalVerify)
            {
                // Both kinds exist: each row combines its flow and no-flow result with
                // GetTotalResult, and the overall combines the three combined rows.
                var circuitAll = ResultUtility.GetTotalResult(src.FlowMagneticCircuitVerificationResult.Result, src.NoFlowMagneticCircuitVerificationResult.Result);
                var excitationAll = ResultUtility.GetTotalResult(src.FlowExcitationCircuitVerificationResult.Result, src.NoFlowExcitationCircuitVerificationResult.Result);
                var calculationAll = ResultUtility.GetTotalResult(src.FlowCalculationCircuitVerificationResult.Result, src.NoFlowCalculationCircuitVerificationResult.Result);

                target.Circuit.Add(CreateVerificationItem(Resources.Report_Label_MagneticCircuit, circuitAll));
                target.Circuit.Add(CreateVerificationItem(Resources.Report_Label_ExcitationCircuit, excitationAll));
                target.Circuit.Add(CreateVerificationItem(Resources.Report_Label_CalculationCircuit, calculationAll));
                OverallStatus.OverallCircuit = ResultUtility.GetTotalResult(circuitAll, excitationAll, calculationAll);
            }
            else
            {
                // No circuit test has run: three Untested rows and an Untested overall, which
                // makes CalculateOverStatus return Untested whatever else passed.
                target.Circuit.Add(CreateVerificationItem(Resources.Report_Label_MagneticCircuit, VerificationResults.Untested));
                target.Circuit.Add(CreateVerificationItem(Resources.Report_Label_ExcitationCircuit, VerificationResults.Untested));
                target.Circuit.Add(CreateVerificationItem(Resources.Report_Label_CalculationCircuit, VerificationResults.Untested));
                OverallStatus.OverallCircuit = VerificationResults.Untested;
            }


            // The two rows show alarm check and history, but the area's overall value comes from
            // LastDeviceStatusResult, not from combining these rows.
            target.DeviceStatus.Clear();
            target.DeviceStatus.Add(CreateVerificationItem(Resources.Report_Label_AlarmCheck, src.LastAlarmCheckResult.Result));
            target.DeviceStatus.Add(CreateVerificationItem(Resources.Report_Label_AlarmHistory, src.LastAlarmHistoryResult.Result));
            OverallStatus.OverallDeviceStatus = src.LastDeviceStatusResult.Result;

            // One cable row, while the overall uses LastConnectStatusResult rather than the row's
            // result.
            target.ConnectionStatus.Clear();
            target.ConnectionStatus.Add(CreateVerificationItem(Resources.Report_Label_CableConnection, src.LastCableConnectStatusResult.Result));
            OverallStatus.OverallConnectionStatus = src.LastConnectStatusResult.Result;

            target.IndicatorBCheck.Clear();
            target.IndicatorBCheck.Add(CreateVerificationItem(Resources.Report_Label_IndicatorStatus, src.LastIndicatorStatusResult.Result));
            target.IndicatorBCheck.Add(CreateVerificationItem(Resources.Report_Label_LCDDisplay, src.LcdDisplayResult.Result));
            // Here, unlike device and connection status, the overall is computed from the same two
            // results shown as rows.
            OverallStatus.OverallIndicatorBCheck = ResultUtility.GetTotalResult(src.LastIndicatorStatusResult.Result, src.LcdDisplayResult.Result);

            target.PhysicalAppearance.Clear();
            target.PhysicalAppearance.Add(CreateVerificationItem(Resources.Report_Label_FlowSensor, src.PhysicalAppearenceFlowSensorResult.Result));
            target.PhysicalAppearance.Add(CreateVerificationItem(Resources.Report_Label_Transmitter, src.PhysicalAppearenceTransmitterResult.Result));
            OverallStatus.OverallPhysicalAppearance = ResultUtility.GetTotalResult(src.PhysicalAppearenceFlowSensorResult.Result, src.PhysicalAppearenceTransmitterResult.Result);


            // When only AO2 is valid its results go in the first list and AO1's in the second, so
            // the valid output appears first. In every other case, including both or neither
            // valid, the natural order is kept.
            target.AnalogOutputAO1.Clear();
            target.AnalogOutputAO2.Clear();
            if (target.AO2IsValid && !target.AO1IsValid)
            {
                src.AnalogOutput2VerificationResult.Results.ForEach(r => target.AnalogOutputAO1.Add(CreateAOVerificationItem(r)));
                src.AnalogOutput1VerificationResult.Results.ForEach(r => target.AnalogOutputAO2.Add(CreateAOVerificationItem(r)));
            }
            else
            {
                //default AO1 AO2 info
                src.AnalogOutput1VerificationResult.Results.ForEach(r => target.AnalogOutputAO1.Add(CreateAOVerificationItem(r)));
                src.AnalogOutput2VerificationResult.Results.ForEach(r => target.AnalogOutputAO2.Add(CreateAOVerificationItem(r)));
            }

            // The aggregates below come from the unswapped sources; CalculateOverallStatus applies
            // the same swap to names and values when it writes the text, keeping rows and overall
            // values matched.
            var result_ao1 = src.AnalogOutput1VerificationResult;
            var result_ao2 = src.AnalogOutput2VerificationResult;
            // Each analog output is judged on its first three entries. A missing entry is read as
            // Untested.
            var ao1_r = ResultUtility.GerAO1OrAO2Result(GetItemResultAt(result_ao1.Results, 0), GetItemResultAt(result_ao1.Results, 1), GetItemResultAt(result_ao1.Results, 2));
            var ao2_r = ResultUtility.GerAO1OrAO2Result(GetItemResultAt(result_ao2.Results, 0), GetItemResultAt(result_ao2.Results, 1), GetItemResultAt(result_ao2.Results, 2));
            OverallStatus.OverallAnalogOutputAO1 = ao1_r;
            OverallStatus.OverallAnalogOutputAO2 = ao2_r;
            // Combines both outputs into the single analog output aggregate used by the overall
            // verdict.
            OverallStatus.OverallAnalogOutputAO = ResultUtility.GetAOTotalResult(ao1_r, ao2_r);



            // Same swap rule as the analog outputs, with one row per list.
            target.PulseOutputPO1.Clear();
            target.PulseOutputPO2.Clear();
            if (target.PO2IsValid && !target.PO1IsValid)
            {
                target.PulseOutputPO1.Add(CreatePOVerificationItem(src.PulseOutput2VerificationResult.Result));
                target.PulseOutputPO2.Add(CreatePOVerificationItem(src.PulseOutput1VerificationResult.Result));
            }
            else
            {
                target.PulseOutputPO1.Add(CreatePOVerificationItem(src.PulseOutput1VerificationResult.Result));
                target.PulseOutputPO2.Add(CreatePOVerificationItem(src.PulseOutput2VerificationResult.Result));
            }

            // The pulse output result wraps an item, and the item's Result is the verdict;
            // aggregates again use the unswapped sources.
            OverallStatus.OverallPulseOutputPO1 = src.PulseOutput1VerificationResult.Result.Result;
            OverallStatus.OverallPulseOutputPO2 = src.PulseOutput2VerificationResult.Result.Result;
            // The two pulse outputs are combined with the same GetAOTotalResult used for the
            // analog outputs.
            OverallStatus.OverallPulseOutputPO = ResultUtility.GetAOTotalResult(OverallStatus.OverallPulseOutputPO1, OverallStatus.OverallPulseOutputPO2);

            // A single row, with no validity check or swap.
            target.AnalogInput.Clear();
            target.AnalogInput.Add(CreateAIVerificationItem(src.AnalogInputVerificationResult.Result));
            OverallStatus.OverallAnalogInput = src.AnalogInputVerificationResult.Result.Result;


            // Only transmitter 1 is listed; its SpanValue is passed to every row so a percent
            // setpoint can be shown as a velocity.
            target.TransmitterAO1.Clear();
            src.Transmitter1VerificationResult.Results.ForEach(
                r => target.TransmitterAO1.Add(
                    CreateTransmitterVerificationItem(src.Transmitter1VerificationResult.SpanValue, r)));

            var transmitter_ao1 = src.Transmitter1VerificationResult.Results;
            // Uses the first five transmitter results; see the note on the analog output lists.
            // The transmitter overall value is taken from AO1 alone.
            var current_ao1 = ResultUtility.GetTransmitter1Or2Result(GetItemResultAt(transmitter_ao1, 0), GetItemResultAt(transmitter_ao1, 1), GetItemResultAt(transmitter_ao1, 2), GetItemResultAt(transmitter_ao1, 3), GetItemResultAt(transmitter_ao1, 4));
            OverallStatus.OverallTransmitterAO1 = current_ao1;
            OverallStatus.OverallTransmitterAO = OverallStatus.OverallTransmitterAO1;


            // Rows in fixed order EXC, AC, BC; the area's overall combines all three.
            target.InsulationResistance.Clear();
            target.InsulationResistance.Add(CreateInsResistanceVerificationItem(src.InsResistanceEXCVerificationResult));
            target.InsulationResistance.Add(CreateInsResistanceVerificationItem(src.InsResistanceACVerificationResult));
            target.InsulationResistance.Add(CreateInsResistanceVerificationItem(src.InsResistanceBCVerificationResult));
            OverallStatus.OverallInsulationResistanceEX1C = src.InsResistanceEXCVerificationResult.Result;
            OverallStatus.OverallInsulationResistanceAC = src.InsResistanceACVerificationResult.Result;
            OverallStatus.OverallInsulationResistanceBC = src.InsResistanceBCVerificationResult.Result;
            OverallStatus.OverallInsulationResistance = ResultUtility.GetTotalResult(OverallStatus.OverallInsulationResistanceEX1C,
                OverallStatus.OverallInsulationResistanceAC, OverallStatus.OverallInsulationResistanceBC);


            // Circuit date rows follow the flow condition: NoFlowTestCompleted gives only the
            // no-flow row, FlowTestCompleted only the flow row, and NormalVerify both with no-flow
            // first. With no circuit results (condition 0) neither row is added.
            target.StanadVFTestDate.Clear();
            if (target.FlowCondition == (int)FlowTestState.NoFlowTestCompleted ||
                target.FlowCondition == (int)FlowTestState.NormalVerify)
            {
                target.StanadVFTestDate.Add(
                    CreateVerificationItem(
                        Resources.Report_Label_Circuit_NoFlow,
                        FormatLatestDateTime(src.GetCircuitTotalResult().NoFlowLastTime)));

            }
            if (target.FlowCondition == (int)FlowTestState.FlowTestCompleted ||
                target.FlowCondition == (int)FlowTestState.NormalVerify)
            {
                target.StanadVFTestDate.Add(
                    CreateVerificationItem(
                        Resources.Report_Label_Circuit_Flow,
                        FormatLatestDateTime(src.GetCircuitTotalResult().FlowLastTime)));
            }
            // Device, connection and appearance dates are always listed; which
            // GetLatestTestDateTime overload runs depends on what each Get…TotalResult returns.
            target.StanadVFTestDate.Add(CreateVerificationItem(Resources.Report_Label_DeviceStatus, GetLatestTestDateTime(src.GetDeviceStatusTotalResult())));
            target.StanadVFTestDate.Add(CreateVerificationItem(Resources.Report_Label_ConnectionStatus, GetLatestTestDateTime(src.GetConnectionStatusTotalResult())));
            // Skipped when no display is installed.
            if (!target.IsNoDisp)
            {
                target.StanadVFTestDate.Add(CreateVerificationItem(Resources.Report_Label_IndicatorBCheck, GetLatestTestDateTime(src.GetIndicatorStatusTotalResult())));
            }
            target.StanadVFTestDate.Add(CreateVerificationItem(Resources.Report_Label_PhysicalAppearance, GetLatestTestDateTime(src.GetPhysicalAppearanceTotalResult())));

            // Rows are added only for outputs present on the device; a device with no valid
            // outputs, no analog input and a non-remote sensor gets an empty list.
            target.EnhancedVFTestDate.Clear();
            if (target.AO1IsValid || target.AO2IsValid)
            {
                target.EnhancedVFTestDate.Add(CreateVerificationItem(Resources.Report_Label_AnalogOutput, FormatLatestDateTime(src.GetAnalogOutputToatalResult().LastTime)));
            }
            if (target.PO1IsValid || target.PO2IsValid)
            {
                target.EnhancedVFTestDate.Add(CreateVerificationItem(Resources.Report_Label_PulseOutput, FormatLatestDateTime(src.GetPulseOutputToatalResult().LastTime)));
            }
            if (target.AIIsValid)
            {
                target.EnhancedVFTestDate.Add(CreateVerificationItem(Resources.Report_Label_AnalogInput, FormatLatestDateTime(src.GetAnalogInputToatalResult().LastTime)));
            }
            if (target.IsRemote)
            {
                // The remote-only rows: the transmitter, the coil insulation row from EXC alone,
                // and the signal insulation row.
                target.EnhancedVFTestDate.Add(CreateVerificationItem(Resources.Report_Label_Transmitter, FormatLatestDateTime(src.GetTransmitterToatalResult().LastTime)));
                target.EnhancedVFTestDate.Add(CreateVerificationItem(Resources.Report_Label_InsulationResistance_Coil, FormatLatestDateTime(src.InsResistanceEXCVerificationResult.LastTime)));
                // The signal row shows the later of the AC and BC times; e.g. AC never tested
                // (MinValue) and BC set gives BC's date.
                target.EnhancedVFTestDate.Add(CreateVerificationItem(Resources.Report_Label_InsulationResistance_Signal, FormatLatestDateTime(GetLatestTime(src.InsResistanceACVerificationResult.LastTime, src.InsResistanceBCVerificationResult.LastTime))));
            }

            #region calculate overall
            // Must run after every aggregate above has been set on OverallStatus.
            CalculateOverallStatus(OverallStatus, target);
            #endregion
        }

        /// <summary>
        /// Writes the verdict and message first, then the localized text of every aggregate. When
        /// only AO2 (or PO2) is valid, the names and values are swapped the same way as the row
        /// lists: slot 1 gets the AO2 label and AO2's aggregate.
        /// </summary>
        private void CalculateOverallStatus(OverallResult overallResult, ReportViewModel target)
        {
            CalceOverallStatusMessege(overallResult, target);

            if (target.AO2IsValid && !target.AO1IsValid)
            {
                target.OverallAO1Name = Resources.Label_AO2;
                target.OverallAnalogOutputAO1 = EnumExtension.GetLocalizedDescription(overallResult.OverallAnalogOutputAO2);
                target.OverallAO2Name = Resources.Label_AO1;
                target.OverallAnalogOutputAO2 = EnumExtension.GetLocalizedDescription(overallResult.OverallAnalogOutputAO1);
            }
            else
            {
                target.OverallAO1Name = Resources.Label_AO1;
                target.OverallAnalogOutputAO1 = EnumExtension.GetLocalizedDescription(overallResult.OverallAnalogOutputAO1);
                target.OverallAO2Name = Resources.Label_AO2;
                target.OverallAnalogOutputAO2 = EnumExtension.GetLocalizedDescription(overallResult.OverallAnalogOutputAO2);
            }

            if (target.PO2IsValid && !target.PO1IsValid)
            {
                target.OverallPO1Name = Resources.Label_PO2;
                target.OverallPulseOutputPO1 = EnumExtension.GetLocalizedDescription(overallResult.OverallPulseOutputPO2);
                target.OverallPO2Name = Resources.Label_PO1;
                target.OverallPulseOutputPO2 = EnumExtension.GetLocalizedDescription(overallResult.OverallPulseOutputPO1);
            }
            else
            {
                target.OverallPO1Name = Resources.Label_PO1;
                target.OverallPulseOutputPO1 = EnumExtension.GetLocalizedDescription(overallResult.OverallPulseOutputPO1);
                target.OverallPO2Name = Resources.Label_PO2;
                target.OverallPulseOutputPO2 = EnumExtension.GetLocalizedDescription(overallResult.OverallPulseOutputPO2);
            }


            // Analog input and transmitter values are written without any swap.
            target.OverallAnalogInput = EnumExtension.GetLocalizedDescription(overallResult.OverallAnalogInput);

            // The transmitter slot always gets an empty name.
            target.OverallTransmitterAO1Name = string.Empty;
            target.OverallTransmitterAO1 = EnumExtension.GetLocalizedDescription(overallResult.OverallTransmitterAO1);


            target.OverallInsulationResistanceEX1C = EnumExtension.GetLocalizedDescription(overallResult.OverallInsulationResistanceEX1C);
            target.OverallInsulationResistanceAC = EnumExtension.GetLocalizedDescription(overallResult.OverallInsulationResistanceAC);
            target.OverallInsulationResistanceBC = EnumExtension.GetLocalizedDescription(overallResult.OverallInsulationResistanceBC);

            // The five standard-area aggregates are localized the same way; only their text
            // reaches the view.
            target.OverallCircuit = overallResult.OverallCircuit.GetLocalizedDescription();
            target.OverallDeviceStatus = overallResult.OverallDeviceStatus.GetLocalizedDescription();
            target.OverallConnectionStatus = overallResult.OverallConnectionStatus.GetLocalizedDescription();
            target.OverallIndicatorBCheck = overallResult.OverallIndicatorBCheck.GetLocalizedDescription();
            target.OverallPhysicalAppearance = overallResult.OverallPhysicalAppearance.GetLocalizedDescription();
        }

        /// <summary>
        /// The two initial values are overwritten by CalculateOverStatus's out parameters; they
        /// exist only to satisfy definite assignment.
        /// </summary>
        private void CalceOverallStatusMessege(OverallResult overallResult, ReportViewModel target)
        {

            var result = VerificationResults.Untested;
            var prcession = string.Empty;
            overallResult.CalculateOverStatus(out result, out prcession);

            target.OverallStatusResult = result.GetLocalizedDescription();

            // The message depends on the same result as the localized status set just above.
            FromatOverallStatusMessege(target, result, prcession);
        }

        /// <summary>
        /// Resets the message first, so an Untested (or any other non-Pass, non-Fail) result leaves
        /// it empty. A Pass gets the precision as the format argument; a Fail gets a fixed text.
        /// </summary>
        private void FromatOverallStatusMessege(ReportViewModel target, VerificationResults result, string prcession)
        {
            target.OverallStatusMessage = string.Empty;
            if (result == VerificationResults.Pass)
            {
                target.OverallStatusMessage = String.Format(Resources.Message_OverallStatus_Passed, prcession);
            }
            else if (result == VerificationResults.Fail)
            {
                target.OverallStatusMessage = Resources.Message_OverallStatus_Failed;
            }
        }

        /// <summary>
        /// Both lists non-empty gives NormalVerify, only flow gives FlowTestCompleted, only no-flow
        /// gives NoFlowTestCompleted; with neither, the passed-in value is returned. Each Count()
        /// call enumerates its sequence again.
        /// </summary>
        private static int GetFlowCondition(VerificationToolResult src, int flowCondition)
        {
            if (src.FlowCircuitVerificationResults.Count() != 0 && src.NoFlowCircuitVerificationResults.Count() != 0)
            {
                flowCondition = (int)FlowTestState.NormalVerify;
            }
            else if (src.FlowCircuitVerificationResults.Count() != 0)
            {
                flowCondition = (int)FlowTestState.FlowTestCompleted;
            }
            else if (src.NoFlowCircuitVerificationResults.Count() != 0)
            {
                flowCondition = (int)FlowTestState.NoFlowTestCompleted;
            }
            return flowCondition;
        }

        /// <summary>
        /// Returns the later time; on a tie t2 is returned, which has the same value.
        /// </summary>
        private DateTime GetLatestTime(DateTime t1, DateTime t2)
        {
            return t1 > t2 ? t1 : t2;
        }

        /// <summary>
        /// A missing position reads as Untested instead of throwing; e.g. with two results, index 2
        /// gives Untested. Count and ElementAt each enumerate the sequence.
        /// </summary>
        private static VerificationResults GetItemResultAt(IEnumerable<AnalogOutputItemResult> results, int index)
        {
            return results.Count() > index ? results.ElementAt(index).Result : VerificationResults.Untested;
        }

        /// <summary>
        /// DateTime.MinValue marks a test that never ran and yields an empty cell; any other time
        /// shows as a short date in the current culture, dropping the time of day.
        /// </summary>
        private string FormatLatestDateTime(DateTime latestTime)
        {
            return latestTime == DateTime.MinValue ? "" : latestTime.ToShortDateString();
        }

        /// <summary>
        /// Takes the later of the no-flow and flow times; e.g. no-flow never run (MinValue) and
        /// flow set shows the flow date.
        /// </summary>
        private string GetLatestTestDateTime(StandardVerificationResult result)
        {
            DateTime latestTime = DateTime.MinValue;
            latestTime = result.NoFlowLastTime;
            if (result.FlowLastTime > latestTime)
            {
                latestTime = result.FlowLastTime;
            }
            return FormatLatestDateTime(latestTime);
        }

        /// <summary>
        /// Folds the list from MinValue; an empty list therefore formats as an empty string.
        /// </summary>
        private string GetLatestTestDateTime(List<VerificationResult> results)
        {
            DateTime latestTime = DateTime.MinValue;
            foreach (var item in results)
            {
                latestTime = GetLatestTime(latestTime, item.LastTime);
            }

            return FormatLatestDateTime(latestTime);
        }

        /// <summary>
        /// The maximum with MinValue is the item's own time, so this just formats result.LastTime.
        /// </summary>
        private string GetLatestTestDateTime(VerificationResult result)
        {
            DateTime latestTime = DateTime.MinValue;
            latestTime = GetLatestTime(latestTime, result.LastTime);
            return FormatLatestDateTime(latestTime);
        }
        #endregion
        #region verification item

        /// <summary>
        /// Checks run in priority order: open loop, then N/A, then Untested (empty), then
        /// NotExecuted (N/A), otherwise the value with two decimals, e.g. 5 gives "5.00MΩ". Only
        /// MeasuredValue is set; the other fields keep their defaults.
        /// </summary>
        private EnhancedVerificationItem CreateInsResistanceVerificationItem(InsResistanceItemResult result)
        {
            EnhancedVerificationItem item = new EnhancedVerificationItem();

            if (result.IsOpenLoop)
            {
                item.MeasuredValue = Resources.Label_OpenLoop;
            }
            else if (result.IsNA)
            {
                item.MeasuredValue = Resources.Label_Result_NA;
            }
            else if (result.Result == VerificationResults.Untested)
            {
                item.MeasuredValue = string.Empty;
            }
            else if (result.Result == VerificationResults.NotExecuted)
            {
                item.MeasuredValue = Resources.Label_Result_NA;
            }
            else
            {
                item.MeasuredValue = String.Format("{0:0.00}MΩ", result.MeasuredValue);
            }

            return item;
        }

        /// <summary>
        /// Untested gives three empty cells; NotExecuted gives N/A, N/A and Unknown; otherwise e.g.
        /// setting 4 gives "4.000mA" and error 0.5 gives "0.50%".
        /// </summary>
        private EnhancedVerificationItem CreateAIVerificationItem(AnalogInputItemResult result)
        {
            EnhancedVerificationItem item = new EnhancedVerificationItem();

            if (result.Result == VerificationResults.Untested)
            {
                item.SettingValue = string.Empty;
                item.MeasuredValue = string.Empty;
                item.ErrorValue = string.Empty;
            }
            else if (VerificationResults.NotExecuted == result.Result)
            {
                item.SettingValue = Resources.Label_Result_NA;
                item.MeasuredValue = Resources.Label_Result_NA;
                item.ErrorValue = Resources.Label_Result_Unknown; ;
            }
            else
            {
                item.SettingValue = String.Format("{0:0.000}mA", result.SettingValue);
                item.MeasuredValue = String.Format("{0:0.000}mA", result.MeasuredValue);
                item.ErrorValue = String.Format("{0:0.00}%", result.ErrorValue);
            }

            return item;
        }

        /// <summary>
        /// Unlike the analog input, NotExecuted still shows the setpoint. The setting uses the
        /// general format, e.g. 1000 gives "1000pps", while measured and error use one decimal,
        /// e.g. 999.5 gives "999.5pps".
        /// </summary>
        private EnhancedVerificationItem CreatePOVerificationItem(AnalogOutputItemResult result)
        {
            EnhancedVerificationItem item = new EnhancedVerificationItem();

            if (result.Result == VerificationResults.Untested)
            {
                item.SettingValue = string.Empty;
                item.MeasuredValue = string.Empty;
                item.ErrorValue = string.Empty;
            }
            else if (VerificationResults.NotExecuted == result.Result)
            {
                item.SettingValue = string.Format("{0}pps", result.SettingValue);
                item.MeasuredValue = Resources.Label_Result_NA;
                item.ErrorValue = Resources.Label_Result_Unknown;
            }
            else
            {
                item.SettingValue = String.Format("{0}pps", result.SettingValue);
                item.MeasuredValue = String.Format("{0:0.0}pps", result.MeasuredValue);
                item.ErrorValue = String.Format("{0:0.0}pps", result.ErrorValue);
            }

            return item;
        }

        /// <summary>
        /// The setpoint uses the general format, e.g. 12 gives "12mA"; the measured value uses
        /// three decimals and the error is a percent with two decimals. NotExecuted keeps the
        /// setpoint and marks the rest N/A and Unknown.
        /// </summary>
        private EnhancedVerificationItem CreateAOVerificationItem(AnalogOutputItemResult result)
        {
            EnhancedVerificationItem item = new EnhancedVerificationItem();
            if (result.Result == VerificationResults.Untested)
            {
                item.SettingValue = string.Empty;
                item.MeasuredValue = string.Empty;
                item.ErrorValue = string.Empty;
            }
            else if (VerificationResults.NotExecuted == result.Result)
            {
                item.SettingValue = string.Format("{0}mA", result.SettingValue);
                item.MeasuredValue = Resources.Label_Result_NA;
                item.ErrorValue = Resources.Label_Result_Unknown;
            }
            else
            {
                item.SettingValue = string.Format("{0}mA", result.SettingValue);
                item.MeasuredValue = String.Format("{0:0.000}mA", result.MeasuredValue);
                item.ErrorValue = String.Format("{0:0.00}%", result.ErrorValue);
            }

            return item;
        }

        /// <summary>
        /// The setpoint is a percent of span, shown both as a velocity and as the percent: span 10
        /// and setting 50 give 50 / 100 × 10 = 5, formatted "5.0000m/s(50%)". NotExecuted keeps
        /// this setpoint text.
        /// </summary>
        private EnhancedVerificationItem CreateTransmitterVerificationItem(float spanValue, AnalogOutputItemResult result)
        {
            EnhancedVerificationItem item = new EnhancedVerificationItem();

            if (result.Result == VerificationResults.Untested)
            {
                item.SettingValue = string.Empty;
                item.MeasuredValue = string.Empty;
                item.ErrorValue = string.Empty;
            }
            else if (VerificationResults.NotExecuted == result.Result)
            {
                item.SettingValue = String.Format("{0:0.0000}m/s({1}%)", result.SettingValue / 100f * spanValue, result.SettingValue);
                item.MeasuredValue = Resources.Label_Result_NA;
                item.ErrorValue = Resources.Label_Result_Unknown;
            }
            else
            {
                item.SettingValue = String.Format("{0:0.0000}m/s({1}%)", result.SettingValue / 100f * spanValue, result.SettingValue);
                item.MeasuredValue = String.Format("{0:0.0000}m/s", result.MeasuredValue);
                item.ErrorValue = String.Format("{0:0.00}%", result.ErrorValue);
            }

            return item;
        }

        /// <summary>
        /// Row with a fixed label and the localized text of the verdict.
        /// </summary>
        private VerificationItem CreateVerificationItem(string label, VerificationResults result)
        {
            return CreateVerificationItem(label, result.GetLocalizedDescription());
        }

        /// <summary>
        /// Row labelled with the result's own Name.
        /// </summary>
        private VerificationItem CreateVerificationItem(VerificationResult result)
        {
            return CreateVerificationItem(result.Name, result.Result.GetLocalizedDescription());
        }

        /// <summary>
        /// Codes longer than 60 characters get a single CR LF inserted at position 60; e.g. a
        /// 75-character code becomes 60 characters, a break, then 15. Longer codes still get only
        /// that one break. Null or empty values pass through unchanged.
        /// </summary>
        private VerificationItem CreateMSCodeVerificationItem(DeviceInfoModel devicInfoModel)
        {
            string mscode = devicInfoModel.Value;
            if (!string.IsNullOrEmpty(mscode) && mscode.Length > 60)
            {
                mscode = mscode.Insert(60, "\r\n");
            }
            return new VerificationItem(devicInfoModel.Name, mscode);
        }

        /// <summary>
        /// Row built from the device field's name and raw value.
        /// </summary>
        private VerificationItem CreateVerificationItem(DeviceInfoModel devicInfoModel)
        {
            return new VerificationItem(devicInfoModel.Name, devicInfoModel.Value);
        }

        /// <summary>
        /// Unlike VerificationItem, this keeps the unit alongside the name and value.
        /// </summary>
        private SensorItem CreateSensorItem(SensorConstantMode sensorConstantMode)
        {
            return new SensorItem(sensorConstantMode.Name, sensorConstantMode.Value, sensorConstantMode.Unit);
        }

        private VerificationItem CreateVerificationItem(string name, string value)
        {
            return new VerificationItem(name, value);
        }
        #endregion

        /// <summary>
        /// Working set for one report fill: one aggregate per test area, the three device flags and
        /// the flow condition. CalculateOverStatus turns them into the overall verdict and
        /// precision text.
        /// </summary>
        class OverallResult
        {
            /// <summary>
            /// Holds the FlowTestState value as an int, as produced by GetFlowCondition.
            /// </summary>
            public int Condition;

            public VerificationResults OverallAnalogOutputAO1 { get; set; }
            public VerificationResults OverallAnalogOutputAO2 { get; set; }
            public VerificationResults OverallAnalogOutputAO { get; set; }
            public VerificationResults OverallPulseOutputPO1 { get; set; }
            public VerificationResults OverallPulseOutputPO2 { get; set; }
            public VerificationResults OverallPulseOutputPO { get; set; }
            public VerificationResults OverallAnalogInput { get; set; }
            public VerificationResults OverallTransmitterAO1 { get; set; }
            public VerificationResults OverallTransmitterAO { get; set; }
            
            public VerificationResults OverallInsulationResistanceEX1C { get; set; }
            public VerificationResults OverallInsulationResistanceAC { get; set; }
            public VerificationResults OverallInsulationResistanceBC { get; set; }
            public VerificationResults OverallInsulationResistance { get; set; }
            public VerificationResults OverallCircuit { get; set; }
            public VerificationResults OverallDeviceStatus { get; set; }
            public VerificationResults OverallConnectionStatus { get; set; }
            public VerificationResults OverallIndicatorBCheck { get; set; }
            public VerificationResults OverallPhysicalAppearance { get; set; }

            /// <summary>
            /// A new list of the five enhanced aggregates on each read; CalculateOverStatus uses it
            /// only to count how many passed.
            /// </summary>
            List<VerificationResults> EnhancedResult
            {
                get
                {
                    return new List<VerificationResults>() 
            {
                OverallAnalogOutputAO,
                OverallPulseOutputPO,
                OverallAnalogInput,
                OverallTransmitterAO,
                OverallInsulationResistance,
            };
                }
            }

            /// <summary>
            /// Any of these three flags forces the ±4.0% precision on a Pass, whatever the flow
            /// condition or enhanced results.
            /// </summary>
            public bool IsDcCutOn { get; set; }
            public bool IsCapacitySensorType { get; set; }
            public bool IsNominalSizeOver400 { get; set; }

            /// <summary>
            /// Priority order: any Untested among the five standard areas gives Untested, even if
            /// another area failed. Otherwise any Fail among all ten gives Fail. Otherwise the
            /// result is Pass, and Other or NotExecuted values do not prevent it. An Untested
            /// enhanced area never blocks a Pass; it only affects the precision.
            /// </summary>
            public void CalculateOverStatus(out VerificationResults result, out string precesion)
            {
                result = VerificationResults.Untested;
                precesion = string.Empty;
                var enhancedResultPassCount = 0;
                // Counted before the verdict is decided; the count is only read on the
                // NoFlowTestCompleted and NormalVerify Pass path.
                foreach (var item in EnhancedResult)
                {
                    if (item == VerificationResults.Pass)
                    {
                        enhancedResultPassCount++;
                    }
                }

                if (OverallCircuit == VerificationResults.Untested
                    || OverallDeviceStatus == VerificationResults.Untested
                    || OverallConnectionStatus == VerificationResults.Untested
                    || OverallIndicatorBCheck == VerificationResults.Untested
                    || OverallPhysicalAppearance == VerificationResults.Untested)
                {
                    result = VerificationResults.Untested;
                    precesion = string.Empty;
                }
                else if (OverallCircuit == VerificationResults.Fail
                    || OverallDeviceStatus == VerificationResults.Fail
                    || OverallConnectionStatus == VerificationResults.Fail
                    || OverallIndicatorBCheck == VerificationResults.Fail
                    || OverallPhysicalAppearance == VerificationResults.Fail
                    || OverallAnalogOutputAO == VerificationResults.Fail
                    || OverallPulseOutputPO == VerificationResults.Fail
                    || OverallAnalogInput == VerificationResults.Fail
                    || OverallTransmitterAO == VerificationResults.Fail
                    || OverallInsulationResistance == VerificationResults.Fail)
                {
                    result = VerificationResults.Fail;
                    precesion = string.Empty;
                }
                else
                {
                    // Device flags are checked before the flow condition, so e.g. NormalVerify
                    // with a passing transmitter still gets ±4.0% when DC noise cut is on.
                    if (IsDcCutOn || IsCapacitySensorType || IsNominalSizeOver400)
                    {
                        result = VerificationResults.Pass;
                        precesion = "±4.0%";
                    }
                    else if (Condition == (int)FlowTestState.NoFlowTestCompleted
                        || Condition == (int)FlowTestState.NormalVerify)
                    {
                        result = VerificationResults.Pass;
                        precesion = GetPrecession(enhancedResultPassCount);
                    }
                    else
                    {
                        // FlowTestCompleted and any other condition value end here with ±4.0%.
                        result = VerificationResults.Pass;
                        precesion = "±4.0%";
                    }
                }
            }

            /// <summary>
            /// A passing transmitter already makes the count at least 1, so the result is ±2.0%
            /// exactly when OverallTransmitterAO is Pass, and ±4.0% otherwise.
            /// </summary>
            string GetPrecession(int enhancedResultPassCount)
            {
                string result = string.Empty;
                if (enhancedResultPassCount == 0)
                {
                    result = "±4.0%";
                }
                else if (enhancedResultPassCount >= 0 && this.OverallTransmitterAO == VerificationResults.Pass)
                {
                    result = "±2.0%";
                }
                else
                {
                    result = "±4.0%";
                }

                return result;
            }

            #region Test Methods

            /// <summary>
            /// Runs the six case generators; each builds input combinations with an expected
            /// verdict and hands every case to Judge.
            /// </summary>
            internal static void TestCalculateStatus()
            {
                new TestCaseCreater(VerificationReportViewModel.OverallResult.Judge).CheckAllBlankResult();
                new TestCaseCreater(VerificationReportViewModel.OverallResult.Judge).CheckAllFailedResult();
                new TestCaseCreater(VerificationReportViewModel.OverallResult.Judge).CheckAllDCNoiseCutONResult();
                new TestCaseCreater(VerificationReportViewModel.OverallResult.Judge).CheckAllSensorTypeResult();
                new TestCaseCreater(VerificationReportViewModel.OverallResult.Judge).CheckAllNominalSizeResult();
                new TestCaseCreater(VerificationReportViewModel.OverallResult.Judge).CheckAllOtherResult();
            }

            /// <summary>
            /// Copies a case's inputs into a fresh OverallResult, runs CalculateOverStatus, and
            /// compares both outputs with the expected Result and Prcession. On a mismatch it
            /// formats a tab-separated line of the condition, the ten inputs and the outputs.
            /// </summary>
            private static void Judge(TestOverallStatusModel rCase)
            {
                VerificationReportViewModel.OverallResult target = new VerificationReportViewModel.OverallResult();
                target.OverallCircuit = rCase.OverallCircuit;
                target.OverallDeviceStatus = rCase.OverallDeviceStatus;
                target.OverallConnectionStatus = rCase.OverallConnectionStatus;
                target.OverallIndicatorBCheck = rCase.OverallIndicatorBCheck;
                target.OverallPhysicalAppearance = rCase.OverallPhysicalAppearance;
                target.OverallAnalogOutputAO = rCase.OverallAnalogOutputAO;
                target.OverallPulseOutputPO = rCase.OverallPulseOutputPO;
                target.OverallAnalogInput = rCase.OverallAnalogInput;
                target.OverallTransmitterAO = rCase.OverallTransmitterAO;
                target.OverallInsulationResistance = rCase.OverallInsulationResistance;
                target.IsDcCutOn = rCase.IsDcCutOn;
                target.IsCapacitySensorType = rCase.IsCapacitySensorType;
                target.IsNominalSizeOver400 = rCase.IsNominalSizeOver400;
                target.Condition = rCase.FlowCondition;

                VerificationResults result = VerificationResults.Untested;
                string prcession = string.Empty;
                target.CalculateOverStatus(out result, out prcession);
                if (result != rCase.Result || prcession != rCase.Prcession)
                {
                    string.Format(
                        "{0}\t\t,{1}\t\t{2}\t\t,{3}\t\t{4}\t\t,{5}\t\t{6}\t\t,{7}\t\t{8}\t\t,{9}\t\t{10}\t\t,{11}\t\t,{12}\t\t,{13}",
                        target.Condition,
                        target.OverallCircuit, target.OverallDeviceStatus, target.OverallConnectionStatus, target.OverallIndicatorBCheck, target.OverallPhysicalAppearance,
                        target.OverallAnalogOutputAO, target.OverallPulseOutputPO,
                        target.OverallAnalogInput, target.OverallTransmitterAO,
                        target.OverallInsulationResistance,
                        result, prcession, false);
                }
            }

            /// <summary>
            /// One test case: the inputs CalculateOverStatus reads, plus the expected Result and
            /// Prcession.
            /// </summary>
            class TestOverallStatusModel
            {
                public VerificationResults OverallCircuit { get; set; }
                public VerificationResults OverallDeviceStatus { get; set; }
                public VerificationResults OverallConnectionStatus { get; set; }
                public VerificationResults OverallIndicatorBCheck { get; set; }
                public VerificationResults OverallPhysicalAppearance { get; set; }
                public VerificationResults OverallAnalogOutputAO { get; set; }
                public VerificationResults OverallPulseOutputPO { get; set; }
                public VerificationResults OverallAnalogInput { get; set; }
                public VerificationResults OverallTransmitterAO { get; set; }
                public VerificationResults OverallInsulationResistance { get; set; }

                public bool IsDcCutOn { get; set; }
                public bool IsCapacitySensorType { get; set; }
                public bool IsNominalSizeOver400 { get; set; }
                public int FlowCondition { get; set; }
                /// <summary>
                /// Compares only the input fields; the expected Result and Prcession are not part
                /// of the comparison.
                /// </summary>
                public bool IsSameInput(TestOverallStatusModel target)
                {
                    return (this.OverallCircuit == target.OverallCircuit)
                        && (this.OverallDeviceStatus == target.OverallDeviceStatus)
                        && (this.OverallConnectionStatus == target.OverallConnectionStatus)
                        && (this.OverallIndicatorBCheck == target.OverallIndicatorBCheck)
                        && (this.OverallPhysicalAppearance == target.OverallPhysicalAppearance)
                        && (this.OverallAnalogOutputAO == target.OverallAnalogOutputAO)
                        && (this.OverallPulseOutputPO == target.OverallPulseOutputPO)
                        && (this.OverallAnalogInput == target.OverallAnalogInput)
                        && (this.OverallTransmitterAO == target.OverallTransmitterAO)
                        && (this.OverallInsulationResistance == target.OverallInsulationResistance)
                        && (this.IsDcCutOn == target.IsDcCutOn)
                        && (this.IsCapacitySensorType == target.IsCapacitySensorType)
                        && (this.IsNominalSizeOver400 == target.IsNominalSizeOver400)
                    && this.FlowCondition == target.FlowCondition;
                }
                public VerificationResults Result { get; set; }
                public string Prcession { get; set; }

                /// <summary>
                /// Mirrors FromatOverallStatusMessege: Pass formats with the precision, Fail gives
                /// the fixed text, anything else is empty.
                /// </summary>
                public string Message
                {
                    get
                    {
                        if (Result == VerificationResults.Pass)
                        {
                            return String.Format(Resources.Message_OverallStatus_Passed, Prcession);
                        }
                        else if (Result == VerificationResults.Fail)
                        {
                            return Resources.Message_OverallStatus_Failed;
                        }
                        else
                        {
                            return string.Empty;
                        }
                    }
                }
            }

            /// <summary>
            /// Generates lists of ten results whose positions map to the areas in the order the
            /// checks assign them: 0–4 circuit, device, connection, indicator, appearance, and 5–9
            /// analog output, pulse output, analog input, transmitter, insulation.
            /// </summary>
            class TestCaseCreater
            {
                /// <summary>
                /// Set once by the constructor and called for every generated case.
                /// </summary>
                public Action<TestOverallStatusModel> Checker
                {
                    get;
                    private set;
                }
                public TestCaseCreater(Action<TestOverallStatusModel> checker)
                {
                    Checker = checker;
                }
                #region AllBlank
                /// <summary>
                /// Flow conditions 0, 1 and 2, each with exactly one of the three device flags set.
                /// </summary>
                public void CheckAllBlankResult()
                {
                    for (int flowCondition = 0; flowCondition < 3; flowCondition++)
                    {
                        CheckAllBlankResult(flowCondition, true, false, false);
                        CheckAllBlankResult(flowCondition, false, true, false);
                        CheckAllBlankResult(flowCondition, false, false, true);
                    }
                }
                /// <summary>
                /// For each i from 0 to 4, position i is Untested, earlier positions are any
                /// non-Untested value and later positions any of the five values, so each list is
                /// produced once. For i = 0 that is 5^9 = 1,953,125 lists; the five values of i
                /// give 6,565,625 in total, all expected Untested.
                /// </summary>
                public void CheckAllBlankResult(int flowCondition, bool on1, bool on2, bool on3)
                {
                    var circuit_5_cases = new List<List<VerificationResults>>();
                    for (int i = 0; i < 5; i++)
                    {
                        CreateBlankCases(i, 0, new List<VerificationResults>(), circuit_5_cases);
                    }

                    foreach (var item in circuit_5_cases)
                    {
                        //check every resule can caculate the blank result
                        TestOverallStatusModel rCase = new TestOverallStatusModel()
                        {
                            Result = VerificationResults.Untested,
                            Prcession = string.Empty,
                            FlowCondition = flowCondition,
                            IsDcCutOn = on1,
                            IsCapacitySensorType = on2,
                            IsNominalSizeOver400 = on3
                        };
                        rCase.OverallCircuit = item[0];
                        rCase.OverallDeviceStatus = item[1];
                        rCase.OverallConnectionStatus = item[2];
                        rCase.OverallIndicatorBCheck = item[3];
                        rCase.OverallPhysicalAppearance = item[4];
                        rCase.OverallAnalogOutputAO = item[5];
                        rCase.OverallPulseOutputPO = item[6];
                        rCase.OverallAnalogInput = item[7];
                        rCase.OverallTransmitterAO = item[8];
                        rCase.OverallInsulationResistance = item[9];
                        Checker.Invoke(rCase);
                    }
                }
                /// <summary>
                /// Copies the prefix, appends each candidate and recurses to the next position; at
                /// position 9 the finished ten-entry list is stored as its own copy.
                /// </summary>
                public void CreateBlankCasesWithCurrentResults(List<VerificationResults> resultable,
                    int index1, int index2,
                    List<VerificationResults> preResult,
                    List<List<VerificationResults>> results)
                {
                    foreach (var item in resultable)
                    {
                        var current = new List<VerificationResults>();
                        current.AddRange(preResult);
                        current.Add(item);

                        if (index2 < 9)
                        {
                            CreateBlankCases(index1, index2 + 1, current, results);
                        }
                        else
                        {
                            results.Add(new List<VerificationResults>(current));
                        }
                    }
                }
                /// <summary>
                /// Chooses the candidates for position index2: exactly Untested at index1, the four
                /// non-Untested values before it, all five after it. Positions past 9 add nothing.
                /// </summary>
                public void CreateBlankCases(int index1, int index2, List<VerificationResults> preResult, List<List<VerificationResults>> results)
                {
                    if (index2 == index1)
                    {
                        var currentResults = new List<VerificationResults>() { VerificationResults.Untested };
                        CreateBlankCasesWithCurrentResults(currentResults, index1, index2, preResult, results);
                    }
                    else if (index2 < index1)
                    {
                        var currentResults = new List<VerificationResults>() { VerificationResults.NotExecuted, VerificationResults.Pass, VerificationResults.Other, VerificationResults.Fail, };
                        CreateBlankCasesWithCurrentResults(currentResults, index1, index2, preResult, results);
                    }
                    else if (index2 > index1 && index2 <= 9)
                    {
                        var currentResults = new List<VerificationResults>() { VerificationResults.NotExecuted, VerificationResults.Pass, VerificationResults.Other, VerificationResults.Untested, VerificationResults.Fail, };
                        CreateBlankCasesWithCurrentResults(currentResults, index1, index2, preResult, results);
                    }
                }
                #endregion
                #region AllFail
                /// <summary>
                /// Same flow-condition and single-flag loops as the blank checks, with Fail as the
                /// expected verdict.
                /// </summary>
                public void CheckAllFailedResult()
                {
                    for (int flowCondition = 0; flowCondition < 3; flowCondition++)
                    {
                        CheckAllFailedResult(flowCondition, true, false, false);
                        CheckAllFailedResult(flowCondition, false, true, false);
                        CheckAllFailedResult(flowCondition, false, false, true);
                    }
                }
                /// <summary>
                /// For each i from 0 to 9, position i is the first Fail. Standard positions are
                /// never Untested, so the Untested branch cannot win, and the expected result is
                /// Fail with empty precision.
                /// </summary>
                public void CheckAllFailedResult(int flowCondition, bool on1, bool on2, bool on3)
                {
                    var circuit_10_cases = new List<List<VerificationResults>>();
                    for (int i = 0; i < 10; i++)
                    {
                        CreateFailedCases(i, 0, new List<VerificationResults>(), circuit_10_cases);
                    }

                    foreach (var item in circuit_10_cases)
                    {
                        TestOverallStatusModel rCase = new TestOverallStatusModel()
                        {
                            Result = VerificationResults.Fail,
                            Prcession = string.Empty,
                            FlowCondition = flowCondition,
                            IsDcCutOn = on1,
                            IsCapacitySensorType = on2,
                            IsNominalSizeOver400 = on3
                        };
                        rCase.OverallCircuit = item[0];
                        rCase.OverallDeviceStatus = item[1];
                        rCase.OverallConnectionStatus = item[2];
                        rCase.OverallIndicatorBCheck = item[3];
                        rCase.OverallPhysicalAppearance = item[4];
                        rCase.OverallAnalogOutputAO = item[5];
                        rCase.OverallPulseOutputPO = item[6];
                        rCase.OverallAnalogInput = item[7];
                        rCase.OverallTransmitterAO = item[8];
                        rCase.OverallInsulationResistance = item[9];
                        Checker.Invoke(rCase);
                    }
                }
                /// <summary>
                /// Runs the four-argument check with the third flag set and then cleared.
                /// </summary>
                private void CheckAllFailedResult(int flowCondition, bool on1, bool on2)
                {
                    CheckAllFailedResult(flowCondition, on1, on2, true);
                    CheckAllFailedResult(flowCondition, on1, on2, false);
                }
                /// <summary>
                /// The same prefix-copy recursion as the blank helper, feeding CreateFailedCases.
                /// </summary>
                public void CreateFailedCasesWithCurrentResults(List<VerificationResults> resultable,
                    int index1, int index2,
                    List<VerificationResults> preResult,
                    List<List<VerificationResults>> results)
                {
                    foreach (var item in resultable)
                    {
                        var current = new List<VerificationResults>();
                        current.AddRange(preResult);
                        current.Add(item);

                        if (index2 < 9)
                        {
                            CreateFailedCases(index1, index2 + 1, current, results);
                        }
                        else
                        {
                            results.Add(new List<VerificationResults>(current));
                        }
                    }
                }
                /// <summary>
                /// Before index1 there is no Fail; after it Fail is allowed. Positions 0–4 never
                /// get Untested, while positions 5–9 may.
                /// </summary>
                public void CreateFailedCases(int index1, int index2, List<VerificationResults> preResult, List<List<VerificationResults>> results)
                {
                    if (index2 == index1)
                    {
                        var currentResults = new List<VerificationResults>() { VerificationResults.Fail };
                        CreateFailedCasesWithCurrentResults(currentResults, index1, index2, preResult, results);
                    }
                    else if (index2 < index1)
                    {
                        List<VerificationResults> currentResults = null;
                        if (index2 < 5)
                        {
                            currentResults = new List<VerificationResults>() { VerificationResults.NotExecuted, VerificationResults.Pass, VerificationResults.Other, };
                        }
                        else
                        {
                            currentResults = new List<VerificationResults>() { VerificationResults.NotExecuted, VerificationResults.Pass, VerificationResults.Other, VerificationResults.Untested, };
                        }
                        CreateFailedCasesWithCurrentResults(currentResults, index1, index2, preResult, results);
                    }
                    else if (index2 > index1 && index2 <= 9)
                    {
                        List<VerificationResults> currentResults = null;
                        if (index2 < 5)
                        {
                            currentResults = new List<VerificationResults>() { VerificationResults.NotExecuted, VerificationResults.Pass, VerificationResults.Fail, VerificationResults.Other, };
                        }
                        else
                        {
                            currentResults = new List<VerificationResults>() { VerificationResults.NotExecuted, VerificationResults.Pass, VerificationResults.Fail, VerificationResults.Other, VerificationResults.Untested, };
                        }
                        CreateFailedCasesWithCurrentResults(currentResults, index1, index2, preResult, results);
                    }
                }
                #endregion

                #region DCNoiseCutON
                /// <summary>
                /// Each flow condition in turn, expanded over the other two flags by the overloads
                /// below.
                /// </summary>
                public void CheckAllDCNoiseCutONResult()
                {
                    for (int flowCondition = 0; flowCondition < 3; flowCondition++)
                    {
                        CheckAllDCNoiseCutONResult(flowCondition);
                    }
                }
                public void CheckAllSensorTypeResult()
                {
                    for (int flowCondition = 0; flowCondition < 3; flowCondition++)
                    {
                        CheckAllSensorTypeResult(flowCondition);
                    }
                }
                public void CheckAllNominalSizeResult()
                {
                    for (int flowCondition = 0; flowCondition < 3; flowCondition++)
                    {
                        CheckAllNominalSizeResult(flowCondition);
                    }
                }
                /// <summary>
                /// Builds DC-noise-cut cases with the given sensor and size flags and the
                /// expectation Pass with ±4.0%.
                /// </summary>
                private void CheckAllDCNoiseCutONResult(int flowCondition, bool on2, bool on3)
                {
                    var circuit_10_cases = new List<List<VerificationResults>>();
                    CreateDCNoisCutONCases(0, new List<VerificationResults>(), circuit_10_cases);

                    foreach (var item in circuit_10_cases)
                    {
                        TestOverallStatusModel rCase = new TestOverallStatusModel()
                        {
                            Result = VerificationResults.Pass,
                            Prcession = "±4.0%",
                            IsDcCutOn = true,
                            FlowCondition = flowCondition,
                            IsCapacitySensorType = on2,
                            IsNominalSizeOver400 = on3
                        };
                        rCase.OverallCircuit = item[0];
                        rCase.OverallDeviceStatus = item[1];
                        rCase.OverallConnectionStatus = item[2];
                        rCase.OverallIndicatorBCheck = item[3];
                        rCase.OverallPhysicalAppearance = item[4];
                        rCase.OverallAnalogOutputAO = item[5];
                        rCase.OverallPulseOutputPO = item[6];
                        rCase.OverallAnalogInput = item[7];
                        rCase.OverallTransmitterAO = item[8];
                        rCase.OverallInsulationResistance = item[9];
                    }
                }
                /// <summary>
                /// Together with the next overload this covers all four combinations of the sensor
                /// and size flags.
                /// </summary>
                private void CheckAllDCNoiseCutONResult(int flowCondition)
                {
                    CheckAllDCNoiseCutONResult(flowCondition, true);
                    CheckAllDCNoiseCutONResult(flowCondition, false);
                }
                private void CheckAllDCNoiseCutONResult(int flowCondition, bool on2)
                {
                    CheckAllDCNoiseCutONResult(flowCondition, on2, true);
                    CheckAllDCNoiseCutONResult(flowCondition, on2, false);
                }
                /// <summary>
                /// Capacity sensor flag forced on, with Pass at ±4.0% expected for every generated
                /// list.
                /// </summary>
                private void CheckAllSensorTypeResult(int flowCondition, bool on1, bool on3)
                {
                    var circuit_10_cases = new List<List<VerificationResults>>();
                    CreateDCNoisCutONCases(0, new List<VerificationResults>(), circuit_10_cases);

                    foreach (var item in circuit_10_cases)
                    {
                        TestOverallStatusModel rCase = new TestOverallStatusModel()
                        {
                            Result = VerificationResults.Pass,
                            Prcession = "±4.0%",
                            FlowCondition = flowCondition,
                            IsDcCutOn = on1,
                            IsCapacitySensorType = true,
                            IsNominalSizeOver400 = on3
                        };
                        rCase.OverallCircuit = item[0];
                        rCase.OverallDeviceStatus = item[1];
                        rCase.OverallConnectionStatus = item[2];
                        rCase.OverallIndicatorBCheck = item[3];
                        rCase.OverallPhysicalAppearance = item[4];
                        rCase.OverallAnalogOutputAO = item[5];
                        rCase.OverallPulseOutputPO = item[6];
                        rCase.OverallAnalogInput = item[7];
                        rCase.OverallTransmitterAO = item[8];
                        rCase.OverallInsulationResistance = item[9];
                        Checker.Invoke(rCase);
                    }
                }
                /// <summary>
                /// Only the DC-cut-on variant is expanded here, over both size flag values.
                /// </summary>
                private void CheckAllSensorTypeResult(int flowCondition)
                {
                    CheckAllSensorTypeResult(flowCondition, true);
                }
                private void CheckAllSensorTypeResult(int flowCondition, bool on1)
                {
                    CheckAllSensorTypeResult(flowCondition, on1, true);
                    CheckAllSensorTypeResult(flowCondition, on1, false);
                }

                /// <summary>
                /// Only the size flag is set, with Pass at ±4.0% expected.
                /// </summary>
                private void CheckAllNominalSizeResult(int flowCondition)
                {
                    var circuit_10_cases = new List<List<VerificationResults>>();
                    CreateDCNoisCutONCases(0, new List<VerificationResults>(), circuit_10_cases);

                    foreach (var item in circuit_10_cases)
                    {
                        TestOverallStatusModel rCase = new TestOverallStatusModel()
                        {
                            Result = VerificationResults.Pass,
                            Prcession = "±4.0%",
                            FlowCondition = flowCondition,
                            IsDcCutOn = false,
                            IsCapacitySensorType = false,
                            IsNominalSizeOver400 = true
                        };
                        rCase.OverallCircuit = item[0];
                        rCase.OverallDeviceStatus = item[1];
                        rCase.OverallConnectionStatus = item[2];
                        rCase.OverallIndicatorBCheck = item[3];
                        rCase.OverallPhysicalAppearance = item[4];
                        rCase.OverallAnalogOutputAO = item[5];
                        rCase.OverallPulseOutputPO = item[6];
                        rCase.OverallAnalogInput = item[7];
                        rCase.OverallTransmitterAO = item[8];
                        rCase.OverallInsulationResistance = item[9];
                        Checker.Invoke(rCase);
                    }
                }

                /// <summary>
                /// Position 0 is Other or Pass, 1–3 Pass, 4 Pass or Other, and 5–9 any of
                /// NotExecuted, Pass, Other and Untested. No position can hold Fail and the
                /// standard ones are never Untested, so every list is a Pass: 2 × 2 × 4^5 = 4,096
                /// lists.
                /// </summary>
                public void CreateDCNoisCutONCases(int index2, List<VerificationResults> preResult, List<List<VerificationResults>> results)
                {
                    if (index2 == 0)
                    {
                        var currentResults = new List<VerificationResults>() { VerificationResults.Other, VerificationResults.Pass};
                        CreateDCNoisCutONWithCurrentResults(currentResults, index2, preResult, results);
                    }
                    else if (index2 >= 1 && index2 <= 3)
                    {
                        var currentResults = new List<VerificationResults>() {VerificationResults.Pass};
                        CreateDCNoisCutONWithCurrentResults(currentResults, index2, preResult, results);
                    }
                    else if (index2 == 4)
                    {
                        var currentResults = new List<VerificationResults>() { VerificationResults.Pass, VerificationResults.Other };
                        CreateDCNoisCutONWithCurrentResults(currentResults, index2, preResult, results);
                    }
                    else if (index2 > 4 && index2 <= 9)
                    {
                        var currentResults = new List<VerificationResults>() { VerificationResults.NotExecuted, VerificationResults.Pass, VerificationResults.Other, VerificationResults.Untested, };
                        CreateDCNoisCutONWithCurrentResults(currentResults, index2, preResult, results);
                    }
                }
                /// <summary>
                /// Prefix-copy recursion over positions 0 to 9 for CreateDCNoisCutONCases.
                /// </summary>
                public void CreateDCNoisCutONWithCurrentResults(List<VerificationResults> resultable,
                    int index2,
                    List<VerificationResults> preResult,
                    List<List<VerificationResults>> results)
                {
                    foreach (var item in resultable)
                    {
                        var current = new List<VerificationResults>();
                        current.AddRange(preResult);
                        current.Add(item);

                        if (index2 < 9)
                        {
                            CreateDCNoisCutONCases(index2 + 1, current, results);
                        }
                        else
                        {
                            results.Add(new List<VerificationResults>(current));
                        }
                    }
                }
                #endregion
                #region All Other Result

                /// <summary>
                /// One run per flow condition 0, 1 and 2.
                /// </summary>
                public void CheckAllOtherResult()
                {
                    for (int flowCondition = 0; flowCondition < 3; flowCondition++)
                    {
                        CheckAllOtherResult(flowCondition);
                    }
                }
                /// <summary>
                /// Builds the lists for each i from 0 to 4, with Pass at ±4.0% as the starting
                /// expectation and the size flag set.
                /// </summary>
                private void CheckAllOtherResult(int flowCondition)
                {
                    var circuit_5_cases = new List<List<VerificationResults>>();
                    for (int i = 0; i < 5; i++)
                    {
                        CreateOtherCases(i, 0, new List<VerificationResults>(), circuit_5_cases);
                    }

                    foreach (var item in circuit_5_cases)
                    {
                        TestOverallStatusModel rCase = new TestOverallStatusModel()
                        {
                            Result = VerificationResults.Pass,
                            Prcession = "±4.0%",
                            IsNominalSizeOver400 = true,
                            FlowCondition = flowCondition
                        };
                        rCase.OverallCircuit = item[0];
                        rCase.OverallDeviceStatus = item[1];
                        rCase.OverallConnectionStatus = item[2];
                        rCase.OverallIndicatorBCheck = item[3];
                        rCase.OverallPhysicalAppearance = item[4];
                        rCase.OverallAnalogOutputAO = item[5];
                        rCase.OverallPulseOutputPO = item[6];
                        rCase.OverallAnalogInput = item[7];
                        rCase.OverallTransmitterAO = item[8];
                        rCase.OverallInsulationResistance = item[9];

                        // For NoFlowTestCompleted and NormalVerify the expected precision becomes
                        // ±2.0% whenever the transmitter entry is Pass; the all-Pass test is a
                        // special case of that.
                        if (flowCondition == (int)FlowTestState.NoFlowTestCompleted
                        || flowCondition == (int)FlowTestState.NormalVerify)
                        {
                            if (rCase.OverallCircuit == VerificationResults.Pass
                                && rCase.OverallDeviceStatus == VerificationResults.Pass
                                && rCase.OverallConnectionStatus == VerificationResults.Pass
                                && rCase.OverallIndicatorBCheck == VerificationResults.Pass
                                && rCase.OverallPhysicalAppearance == VerificationResults.Pass
                                && rCase.OverallAnalogOutputAO == VerificationResults.Pass
                                && rCase.OverallPulseOutputPO == VerificationResults.Pass
                                && rCase.OverallAnalogInput == VerificationResults.Pass
                                && rCase.OverallTransmitterAO == VerificationResults.Pass
                                && rCase.OverallInsulationResistance == VerificationResults.Pass)
                            {
                                rCase.Prcession = "±2.0%";
                            }
                            else if (rCase.OverallTransmitterAO == VerificationResults.Pass)
                            {
                                rCase.Prcession = "±2.0%";
                            }
                        }
                        Checker.Invoke(rCase);
                    }
                }
                /// <summary>
                /// Positions 0–4 follow the same pattern as the DC cases. From 5 on, positions
                /// below 4 + index1 are Pass and the rest are NotExecuted, Other or Untested,
                /// giving max(0, index1 − 1) passing enhanced entries; e.g. index1 = 4 makes 5–7
                /// Pass and 8–9 free.
                /// </summary>
                public void CreateOtherCases(int index1, int index2, List<VerificationResults> preResult, List<List<VerificationResults>> results)
                {
                    if (index2 == 0)
                    {
                        var currentResults = new List<VerificationResults>() { VerificationResults.Other, VerificationResults.Pass };
                        CreateOtherWithCurrentResults(currentResults, index1, index2, preResult, results);
                    }
                    else if (index2 >= 1 && index2 <= 3)
                    {
                        var currentResults = new List<VerificationResults>() { VerificationResults.Pass };
                        CreateOtherWithCurrentResults(currentResults, index1, index2, preResult, results);
                    }
                    else if (index2 == 4)
                    {
                        var currentResults = new List<VerificationResults>() { VerificationResults.Pass, VerificationResults.Other };
                        CreateOtherWithCurrentResults(currentResults, index1, index2, preResult, results);
                    }
                    else if (index2 > 4 && index2 <= 9)
                    {
                        List<VerificationResults> currentResults = null;
                        if (index2 < 4 + index1)
                        {
                            currentResults = new List<VerificationResults>() { VerificationResults.Pass };
                        }
                        else
                        {
                            currentResults = new List<VerificationResults>() { VerificationResults.NotExecuted, VerificationResults.Other, VerificationResults.Untested, };
                        }
                        CreateOtherWithCurrentResults(currentResults, index1, index2, preResult, results);
                    }
                }
                /// <summary>
                /// Prefix-copy recursion passing index1 through unchanged, so the cut-off between
                /// Pass and free positions stays fixed for the whole list.
                /// </summary>
                public void CreateOtherWithCurrentResults(List<VerificationResults> resultable,
                    int index1, int index2,
                    List<VerificationResults> preResult,
                    List<List<VerificationResults>> results)
                {
                    foreach (var item in resultable)
                    {
                        var current = new List<VerificationResults>();
                        current.AddRange(preResult);
                        current.Add(item);

                        if (index2 < 9)
                        {
                            CreateOtherCases(index1, index2 + 1, current, results);
                        }
                        else
                        {
                            results.Add(new List<VerificationResults>(current));
                        }
                    }
                }


                #endregion
            }

            #endregion
        }

        /// <summary>
        /// Values are used singly as action ids in the switch and in EnableDisableButton lookups;
        /// Unknown (0) matches the placeholder entries' id.
        /// </summary>
        [Flags]
        public enum CustomActionIds : int
        {
            Unknown = 0,
            Refresh = 1,
            Back = 2,
        }
    }
}
