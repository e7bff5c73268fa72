/*
 * Builds the text-report view model for a HART verification run from the inherited
 * VerificationResult. The first read of ReportTxtViewModel creates a CAReportViewModel and fills
 * it through ConvertReportModel. That method copies the I/O validity flags and device information,
 * then FillVerificationResult fills each report section and gathers per-section verdicts in an
 * OverallResult. CalculateOverallStatus then turns those verdicts into labels, an overall verdict
 * and a precision message. The validity flags must be on the target before the sections are
 * filled, because AO/PO ordering, the test-date rows and the overall names read them back from the
 * target. The nested OverallResult also carries generators that enumerate result combinations and
 * compare the verdict rule against expected outcomes.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Welbetor.IA.VerificationTool.Datatypes;
using Welbetor.IA.VerificationTool.UI;
using Welbetor.IA.VerificationTool.UI.Model;
using Welbetor.IA.VerificationTool.UI.Report;
using Welbetor.IA.VerificationTool.UI.Report.Model;
using Welbetor.IA.VerificationTool.UI.Report.ViewModel;
using Welbetor.IA.VerificationTool.UI.ViewModel;

namespace Welbetor.IA.Dtm.VerificationTool.UI.CA.HART.ViewModel
{
    /// <summary>
    /// All report data comes from the inherited VerificationResult and is read when the report is
    /// built, not continuously. Assigning null through the ReportTxtViewModel setter makes the next
    /// read build a fresh report from the current values; calling ConvertReportModel directly
    /// refills the existing instance instead.
    /// </summary>
    public class VerificationTxtViewModel : VerificationModelBase
    {
        /// <summary>
        /// Backing field for the lazily built report; null means not yet built. The getter assigns
        /// it before filling starts, so ConvertReportModel, which reads the property, finds this
        /// instance instead of starting another build.
        /// </summary>
        private ReportViewModel reportTxtViewModel;

        /// <summary>
        /// Initializes a new instance of the <see cref="VerificationTxtViewModel"/> class.
        /// </summary>
        /// <param name="context">The context.</param>
        public VerificationTxtViewModel(VerificationFunctionContext context)
            : base(context)
        {
        }

        #region properties

        /// <summary>
        /// Gets or sets the report text view model.
        /// </summary>
        /// <value>
        /// The report text view model.
        /// </value>
        public ReportViewModel ReportTxtViewModel
        {
            get
            {
                // The field is assigned before CreateReportTxtData runs because ConvertReportModel
                // reads this same property; with the field still null, that read would land back
                // here and start another build inside the first one. ConvertReportModel returns
                // the instance it filled, which is this new one, so the assignment inside
                // CreateReportTxtData keeps the same object. Lazy creation here raises no change
                // notification.
                if (reportTxtViewModel == null)
                {
                    reportTxtViewModel = new CAReportViewModel();
                    CreateReportTxtData();
                }

                return reportTxtViewModel;
            }

            // Only the setter raises the change notification. Assigning null clears the report so
            // the next read builds and fills a new CAReportViewModel from the current verification
            // result.
            set
            {
                this.reportTxtViewModel = value;
                RaisePropertyChanged("ReportTxtViewModel");
            }
        }
        #endregion

        #region methods

        /// <summary>
        /// Creates the report text data.
        /// </summary>
        private void CreateReportTxtData()
        {
            // ConvertReportModel fills and returns the object already held in the field, so this
            // assignment stores the same reference back.
            reportTxtViewModel = ConvertReportModel();
        }

        /// <summary>
        /// Gets the device basic information.
        /// </summary>
        /// <returns>Return Device Basic Information.</returns>
        private DeviceBasicInformationModel GetDeviceBasicInfo()
        {
            // The device block of the inherited result. FillVerificationResult checks it for null
            // before reading its three flags, but FillDeviceInformation reads its members
            // directly, so a null here throws inside the first try block of ConvertReportModel and
            // leaves device fields as they were.
            return this.VerificationResult.DeviceInfoModel;
        }

        /// <summary>
        /// Gets the verification tool result.
        /// </summary>
        /// <returns>Return the verification tool result.</returns>
        private VerificationToolResult GetVerificationToolResult()
        {
            return this.VerificationResult;
        }

        /// <summary>
        /// Converts the report model(text).
        /// </summary>
        public ReportViewModel ConvertReportModel()
        {
            // Reading the property ties this method to the lazy getter: during the first build it
            // returns the fresh instance created there, and on a later call it returns the
            // existing report, which is then refilled in place rather than replaced.
            var target = ReportTxtViewModel;

            // The flags are copied before anything else because FillVerificationResult and
            // CalculateOverallStatus read them back from the target: they decide whether AO and PO
            // rows are swapped, which test-date rows appear and how the overall outputs are named.
            // IsNoDisp is the negation of the display-installed flag, so a device without a
            // display gets no indicator test-date row.
            try
            {
                ////can not use common function because of lack of item, use independent function process.
                target.IsRemote = this.VerificationResult.FlowSensorType == EnumFlowSensorType.Remote;
                target.IsNoDisp = !this.VerificationResult.IsDisplayIntalled;
                target.AO1IsValid = this.VerificationResult.IsIOTypeAO1Valid;
                target.AO2IsValid = this.VerificationResult.IsIOTypeAO2Valid;
                target.PO1IsValid = this.VerificationResult.PulseOutput1Valid;
                target.PO2IsValid = this.VerificationResult.PulseOutput2Valid;
                target.AIIsValid = this.VerificationResult.IsIOTypeAIValid;
                // If device information fails part way, only the rest of this block is skipped;
                // the verification sections below are still filled, using whatever flags were set
                // before the failure.
                FillDeviceInformation(target, GetDeviceBasicInfo());
            }
            catch (Exception)
            {
            }

            // If this block throws part way, every section after that point keeps whatever it held
            // before. Missing analog output or transmitter entries are read as Untested.
            try
            {
                // GetDeviceBasicInfo is read again here so the overall verdict can apply the
                // DC-noise-cut, capacity-sensor and nominal-size rules even if the first block
                // failed.
                FillVerificationResult(target, GetVerificationToolResult(), GetDeviceBasicInfo());
            }
            catch (Exception)
            {
            }

            // The same object is returned whether or not either block threw, so a caller always
            // receives a report, which may be only partly refreshed.
            return target;
        }

        /// <summary>
        /// Fills the device information.
        /// </summary>
        /// <param name="target">The target.</param>
        /// <param name="src">The SRC.</param>
        private void FillDeviceInformation(ReportViewModel target, DeviceBasicInformationModel src)
        {
            ////Overall
            target.TransmitterType = src.TransmitterType;

            ////CheckItems
            target.ModelSuffixCode.Clear();
            // Each model/suffix entry becomes one name/value row, with long values wrapped by
            // CreateMSCodeVerificationItem. The list is cleared just before, so a refill replaces
            // earlier rows rather than appending to them.
            src.ModelSuffixCode.ForEach(mscode =>
                {
                    target.ModelSuffixCode.Add(CreateMSCodeVerificationItem(mscode));
                });
            // An empty source list still yields one row, labelled with the MS-code label and an
            // empty value, so the section is printed with at least one line.
            if (target.ModelSuffixCode.Count() == 0)
            {
                target.ModelSuffixCode.Add(new VerificationItem(ReportTxtOutputString.Report_Label_MSCode, string.Empty));
            }

            // For IOType, the board revisions, tag, serial numbers and operation time only the
            // Value strings are copied; their names are not carried over.
            target.IOType = src.IOType.Value;

            ////Performance
            target.NominalSize = CreateSensorItem(src.NominalSize);
            // Low and high MF become plain name/value items, while nominal size, zero, span,
            // damping and velocity check go through CreateSensorItem so their unit is kept
            // alongside the value.
            target.LowHighMF1 = CreateVerificationItem(src.LowMF);
            target.LowHighMF2 = CreateVerificationItem(src.HighMF);
            target.Zero = CreateSensorItem(src.Zero);

            ////Hardware Revision
            target.MainBoardRevision = src.MainBoardRevision.Value;
            target.SensorBoardRevision = src.SensorBoardRevision.Value;
            target.IndicatorBoardRevision = src.IndicatorBoardRevision.Value;

            target.Tag = src.Tag.Value;
            target.SerialNoTransmitter = src.SerialNoTransmitter.Value;
            target.SerialNoFlowSensor = src.SerialNoFlowSensor.Value;
            target.OperationTime = src.OperationTime.Value;

            ////Performance
            target.PVSpan = CreateSensorItem(src.PVSpan);
            target.PVDamping = CreateSensorItem(src.PVDamping);
            target.VelocityCheck = CreateSensorItem(src.VelocityCheck);
        }

        /// <summary>
        /// Fills the verification result.
        /// </summary>
        /// <param name="target">The target.</param>
        /// <param name="src">The SRC.</param>
        private void FillVerificationResult(ReportViewModel target, VerificationToolResult src, DeviceBasicInformationModel devInfo)
        {
            // Collects every section's aggregate verdict for CalculateOverallStatus. When the
            // device block is null the three flags stay false, so the precision then depends only
            // on the flow condition and the transmitter result.
            OverallResult overallResult = new OverallResult();
            if (devInfo != null)
            {
                overallResult.IsDcCutOn = devInfo.IsDCNoiseCutOn;
                overallResult.IsCapacitySensorType = devInfo.SensorIsCapacityType;
                overallResult.IsNominalSizeOver400 = devInfo.IsNominalSizeOver400;
            }

            target.Circuit.Clear();
            int flowCondition = 0;
            // GetFlowCondition yields 1 when only flow circuit results exist, 2 when only no-flow
            // results exist, 3 when both exist, and the 0 passed in when neither has entries.
            flowCondition = GetFlowCondition(src, flowCondition);

            target.FlowCondition = flowCondition;
            overallResult.Condition = flowCondition;

            // In every branch the circuit section gets exactly three rows, magnetic, excitation
            // and calculation in that order, and OverallCircuit combines exactly the three values
            // shown in those rows.
            if (flowCondition == 1)
            {
                var mag = src.FlowMagneticCircuitVerificationResult; ////Magnetic Circuit
                var exc = src.FlowExcitationCircuitVerificationResult;
                var cal = src.FlowCalculationCircuitVerificationResult; ////shoudleb calcuate item
                target.Circuit.Add(CreateVerificationItem(ReportTxtOutputString.Report_Label_MagneticCircuit, mag.Result));
                target.Circuit.Add(CreateVerificationItem(ReportTxtOutputString.Report_Label_ExcitationCircuit, exc.Result));
                target.Circuit.Add(CreateVerificationItem(ReportTxtOutputString.Report_Label_CalculationCircuit, cal.Result));
                overallResult.OverallCircuit = VerificationToolResult.GetTotalResult(mag.Result, exc.Result, cal.Result);
            }
            else if (flowCondition == 2)
            {
                var mag = src.NoFlowMagneticCircuitVerificationResult; ////Magnetic Circuit
                var exc = src.NoFlowExcitationCircuitVerificationResult;
                var cal = src.NoFlowCalculationCircuitVerificationResult; ////shoudleb calcuate item
                target.Circuit.Add(CreateVerificationItem(ReportTxtOutputString.Report_Label_MagneticCircuit, mag.Result));
                target.Circuit.Add(CreateVerificationItem(ReportTxtOutputString.Report_Label_ExcitationCircuit, exc.Result));
                target.Circuit.Add(CreateVerificationItem(ReportTxtOutputString.Report_Label_CalculationCircuit, cal.Result));
                overallResult.OverallCircuit = VerificationToolResult.GetTotalResult(mag.Result, exc.Result, cal.Result);
            }
            else if (flowCondition == 3)
            {
                // With both runs present, each circuit first merges its flow and no-flow verdicts
                // through GetTotalResult, and the overall circuit merges those three merged
                // values, so each row and the total reflect both runs.
                VerificationResults magCircuit = VerificationToolResult.GetTotalResult(
                    src.FlowMagneticCircuitVerificationResult.Result,
                    src.NoFlowMagneticCircuitVerificationResult.Result);
                VerificationResults excCircuit = VerificationToolResult.GetTotalResult(
                    src.FlowExcitationCircuitVerificationResult.Result,
                    src.NoFlowExcitationCircuitVerificationResult.Result);
                VerificationResults calCircuit = VerificationToolResult.GetTotalResult(
                    src.FlowCalculationCircuitVerificationResult.Result,
                    src.NoFlowCalculationCircuitVerificationResult.Result);

                target.Circuit.Add(CreateVerificationItem(ReportTxtOutputString.Report_Label_MagneticCircuit, magCircuit));
                target.Circuit.Add(CreateVerificationItem(ReportTxtOutputString.Report_Label_ExcitationCircuit, excCircuit));
                target.Circuit.Add(CreateVerificationItem(ReportTxtOutputString.Report_Label_CalculationCircuit, calCircuit));
                overallResult.OverallCircuit = VerificationToolResult.GetTotalResult(magCircuit, excCircuit, calCircuit);
            }
            else
            {
                // Condition 0 shows all three rows as Blank; a Blank OverallCircuit later makes
                // CalculateOverStatus report Blank for the whole report.
                target.Circuit.Add(CreateVerificationItem(ReportTxtOutputString.Report_Label_MagneticCircuit, VerificationResults.Blank)); ////Magnetic Circuit
                target.Circuit.Add(CreateVerificationItem(ReportTxtOutputString.Report_Label_ExcitationCircuit, VerificationResults.Blank));
                target.Circuit.Add(CreateVerificationItem(ReportTxtOutputString.Report_Label_CalculationCircuit, VerificationResults.Blank)); ////shoudleb calcuate item
                overallResult.OverallCircuit = VerificationResults.Blank;
            }

            target.DeviceStatus.Clear();
            // The two device-status rows show alarm check and alarm history, but the section's
            // overall verdict comes from LastDeviceStatusResult, not from combining these two
            // rows.
            target.DeviceStatus.Add(CreateVerificationItem(ReportTxtOutputString.Report_Label_AlarmCheck, src.LastAlarmCheckResult.Result)); ////alarm validation 
            target.DeviceStatus.Add(CreateVerificationItem(ReportTxtOutputString.Report_Label_AlarmHistory, src.LastAlarmHistoryResult.Result));
            overallResult.OverallDeviceStatus = src.LastDeviceStatusResult.Result;

            target.ConnectionStatus.Clear();
            target.ConnectionStatus.Add(CreateVerificationItem(ReportTxtOutputString.Report_Label_CableConnection, src.LastCableConnectStatusResult.Result));
            // Connection status shows only the cable row, while its overall verdict is taken from
            // LastConnectStatusResult.
            overallResult.OverallConnectionStatus = src.LastConnectStatusResult.Result;

            target.IndicatorBCheck.Clear();
            target.IndicatorBCheck.Add(CreateVerificationItem(ReportTxtOutputString.Report_Label_IndicatorStatus, src.LastIndicatorStatusResult.Result));
            target.IndicatorBCheck.Add(CreateVerificationItem(ReportTxtOutputString.Report_Label_LCDDisplay, src.LcdDisplayResult.Result));
            // Unlike device and connection status, the indicator and physical-appearance totals
            // are computed from exactly the two rows shown in each section.
            overallResult.OverallIndicatorBCheck = VerificationToolResult.GetTotalResult(src.LastIndicatorStatusResult.Result, src.LcdDisplayResult.Result);

            target.PhysicalAppearance.Clear();
            target.PhysicalAppearance.Add(CreateVerificationItem(ReportTxtOutputString.Report_Label_FlowSensor, src.PhysicalAppearenceFlowSensorResult.Result));
            target.PhysicalAppearance.Add(CreateVerificationItem(ReportTxtOutputString.Report_Label_Transmitter, src.PhysicalAppearenceTransmitterResult.Result));
            overallResult.OverallPhysicalAppearance = VerificationToolResult.GetTotalResult(
                src.PhysicalAppearenceFlowSensorResult.Result,
                src.PhysicalAppearenceTransmitterResult.Result);

            target.AnalogOutputAO1.Clear();
            target.AnalogOutputAO2.Clear();
            // When only AO2 is valid, AO2's results go in the first slot and AO1's in the second,
            // so the sole valid output is listed first. Every other flag combination, including
            // both or neither valid, keeps the natural order. The overall AO1/AO2 verdicts
            // computed below are not swapped here; CalculateOverallStatus applies the same swap
            // when it names them.
            if (target.AO2IsValid && !target.AO1IsValid)
            {
                src.AnalogOutput2VerificationResult.Results.ForEach(r =>
                {
                    target.AnalogOutputAO1.Add(CreateAOVerificationItem(r));
                });

                src.AnalogOutput1VerificationResult.Results.ForEach(r =>
                {
                    target.AnalogOutputAO2.Add(CreateAOVerificationItem(r));
                });
            }
            else
            {
                src.AnalogOutput1VerificationResult.Results.ForEach(r =>
                {
                    target.AnalogOutputAO1.Add(CreateAOVerificationItem(r));
                });

                src.AnalogOutput2VerificationResult.Results.ForEach(r =>
                {
                    target.AnalogOutputAO2.Add(CreateAOVerificationItem(r));
                });
            }

            // The totals are taken from the source outputs as numbered, not from the display
            // lists, which may have been swapped above.
            var analogOutput1 = src.AnalogOutput1VerificationResult;
            var analogOutput2 = src.AnalogOutput2VerificationResult;
            // Each analog output is judged on its first three results; a missing one is read as
            // Untested.
            var ao1Total = VerificationToolResult.GerAO1OrAO2Result(
                GetItemResultAt(analogOutput1.Results, 0),
                GetItemResultAt(analogOutput1.Results, 1),
                GetItemResultAt(analogOutput1.Results, 2));
            // GerAO1OrAO2Result reduces the first three results of each output to one verdict, and
            // GetAOTotalResult then merges the two per-output verdicts into the single AO value
            // that CalculateOverStatus counts among the enhanced results.
            var ao2Total = VerificationToolResult.GerAO1OrAO2Result(
                GetItemResultAt(analogOutput2.Results, 0),
                GetItemResultAt(analogOutput2.Results, 1),
                GetItemResultAt(analogOutput2.Results, 2));
            overallResult.OverallAnalogOutputAO1 = ao1Total;
            overallResult.OverallAnalogOutputAO2 = ao2Total;
            overallResult.OverallAnalogOutputAO = VerificationToolResult.GetAOTotalResult(ao1Total, ao2Total);

            target.PulseOutputPO1.Clear();
            target.PulseOutputPO2.Clear();
            // Pulse outputs follow the same swap rule as the analog outputs, with exactly one row
            // per output.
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

            // The outer Result is the output's item result and the inner one its verdict. The
            // combined PO verdict reuses GetAOTotalResult, the same merge applied to the analog
            // outputs.
            overallResult.OverallPulseOutputPO1 = src.PulseOutput1VerificationResult.Result.Result;
            overallResult.OverallPulseOutputPO2 = src.PulseOutput2VerificationResult.Result.Result;
            overallResult.OverallPulseOutputPO = VerificationToolResult.GetAOTotalResult(
                overallResult.OverallPulseOutputPO1, 
                overallResult.OverallPulseOutputPO2);

            target.AnalogInput.Clear();
            // Analog input has a single row, and its verdict serves directly as the section's
            // overall verdict.
            target.AnalogInput.Add(CreateAIVerificationItem(src.AnalogInputVerificationResult.Result));
            overallResult.OverallAnalogInput = src.AnalogInputVerificationResult.Result.Result;

            target.TransmitterAO1.Clear();
            // Each transmitter result becomes a row whose setting is scaled by the shared
            // SpanValue; only the first transmitter's results are read.
            src.Transmitter1VerificationResult.Results.ForEach(r =>
                {
                    target.TransmitterAO1.Add(CreateTransmitterVerificationItem(src.Transmitter1VerificationResult.SpanValue, r));
                });

            var src1 = src.Transmitter1VerificationResult.Results;
            // The transmitter check uses its first five results; a missing one is read as Untested.
            var total = VerificationToolResult.GetTransmitter1Or2Result(GetItemResultAt(src1, 0), GetItemResultAt(src1, 1), GetItemResultAt(src1, 2), GetItemResultAt(src1, 3), GetItemResultAt(src1, 4));
            // The combined transmitter verdict is simply the first transmitter's total, and it is
            // the value GetPrecession checks when choosing ±2.0%.
            overallResult.OverallTransmitterAO1 = total;
            overallResult.OverallTransmitterAO = overallResult.OverallTransmitterAO1;

            // Rows are added in coil, signal-circuit, case order; the overall row labels in
            // CalculateOverallStatus use the same three values.
            target.InsulationResistance.Clear();
            target.InsulationResistance.Add(CreateInsResistanceVerificationItem(src.InsResistanceEXCVerificationResult)); ////Excitation Coil - case,otherwise item name is SignalCircut
            target.InsulationResistance.Add(CreateInsResistanceVerificationItem(src.InsResistanceACVerificationResult)); ////Signal Circuit
            target.InsulationResistance.Add(CreateInsResistanceVerificationItem(src.InsResistanceBCVerificationResult)); ////Case
            overallResult.OverallInsulationResistanceEX1C = src.InsResistanceEXCVerificationResult.Result;
            overallResult.OverallInsulationResistanceAC = src.InsResistanceACVerificationResult.Result;
            overallResult.OverallInsulationResistanceBC = src.InsResistanceBCVerificationResult.Result;
            // The insulation total combines the three raw verdicts, regardless of the open-loop or
            // N/A text chosen for each row's display.
            overallResult.OverallInsulationResistance = VerificationToolResult.GetTotalResult(overallResult.OverallInsulationResistanceEX1C, overallResult.OverallInsulationResistanceAC, overallResult.OverallInsulationResistanceBC);

            ////Date of Previous Tests
            target.StanadVFTestDate.Clear();
            // The no-flow date comes before the flow date, and each is listed only when the
            // condition includes that run, so condition 0 lists neither. Example: condition 3 with
            // a display installed gives six rows: no-flow, flow, device status, indicator check,
            // physical appearance and the trailing empty row; condition 0 without a display gives
            // three.
            if (target.FlowCondition == 2 || target.FlowCondition == 3)
            {
                target.StanadVFTestDate.Add(CreateVerificationItem(ReportTxtOutputString.Report_Label_Circuit_NoFlow, FormatLatestDateTime(src.GetCircuitTotalResult().NoFlowLastTime)));
            }

            if (target.FlowCondition == 1 || target.FlowCondition == 3)
            {
                target.StanadVFTestDate.Add(CreateVerificationItem(ReportTxtOutputString.Report_Label_Circuit_Flow, FormatLatestDateTime(src.GetCircuitTotalResult().FlowLastTime)));
            }

            ////(Test Date of) Device Status
            target.StanadVFTestDate.Add(CreateVerificationItem(ReportTxtOutputString.Report_Label_DeviceStatus, GetLatestTestDateTime(src.GetDeviceStatusTotalResult())));
            // The indicator-check date is left out for a device without a display; the
            // device-status and physical-appearance dates are added in every case.
            if (!target.IsNoDisp)
            {
                ////(Test Date of) Indicator Check
                target.StanadVFTestDate.Add(CreateVerificationItem(ReportTxtOutputString.Report_Label_IndicatorBCheck, GetLatestTestDateTime(src.GetIndicatorStatusTotalResult())));
            }
            ////(Test Date of) Physical appearance
            target.StanadVFTestDate.Add(CreateVerificationItem(ReportTxtOutputString.Report_Label_PhysicalAppearance, GetLatestTestDateTime(src.GetPhysicalAppearanceTotalResult())));

            // A row with empty label and value is appended at the end of the standard date section
            // on every fill.
            target.StanadVFTestDate.Add(CreateVerificationItem(string.Empty, string.Empty));

            target.EnhancedVFTestDate.Clear();
            // Enhanced dates appear only for outputs and inputs marked valid, so this section can
            // be empty, unlike the standard one, which always has at least three rows.
            if (target.AO1IsValid || target.AO2IsValid)
            {
                ////Analog Output
                target.EnhancedVFTestDate.Add(CreateVerificationItem(ReportTxtOutputString.Report_Label_AnalogOutput, FormatLatestDateTime(src.GetAnalogOutputToatalResult().LastTime)));
            }

            if (target.PO1IsValid || target.PO2IsValid)
            {
                ////Pulse Output
                target.EnhancedVFTestDate.Add(CreateVerificationItem(ReportTxtOutputString.Report_Label_PulseOutput, FormatLatestDateTime(src.GetPulseOutputToatalResult().LastTime)));
            }

            if (target.AIIsValid)
            {
                ////Analog Input
                target.EnhancedVFTestDate.Add(CreateVerificationItem(ReportTxtOutputString.Report_Label_AnalogInput, FormatLatestDateTime(src.GetAnalogInputToatalResult().LastTime)));
            }

            // A remote sensor adds the transmitter date and two insulation dates. The coil row
            // uses the EXC date alone, while the signal row shows the later of the AC and BC dates
            // through GetLatestTime.
            if (target.IsRemote)
            {
                target.EnhancedVFTestDate.Add(CreateVerificationItem(ReportTxtOutputString.Report_Label_Transmitter, FormatLatestDateTime(src.GetTransmitterToatalResult().LastTime)));               
                target.EnhancedVFTestDate.Add(CreateVerificationItem(ReportTxtOutputString.Report_Label_InsulationResistance_Coil, FormatLatestDateTime(src.InsResistanceEXCVerificationResult.LastTime)));
                target.EnhancedVFTestDate.Add(CreateVerificationItem(ReportTxtOutputString.Report_Label_InsulationResistance_Signal, FormatLatestDateTime(GetLatestTime(src.InsResistanceACVerificationResult.LastTime, src.InsResistanceBCVerificationResult.LastTime))));
            }

            // This runs last because it reads the validity flags and every aggregate gathered
            // above to set the overall labels and verdict.
            CalculateOverallStatus(overallResult, target);
        }

        /// <summary>
        /// Returns the verdict at a position, or Untested when the sequence is shorter. Example:
        /// with two results, index 2 yields Untested while indexes 0 and 1 yield their own
        /// verdicts.
        /// </summary>
        private static VerificationResults GetItemResultAt(IEnumerable<AnalogOutputItemResult> results, int index)
        {
            return results.Count() > index ? results.ElementAt(index).Result : VerificationResults.Untested;
        }

        /// <summary>
        /// Sets the overall verdict and message first, then converts each aggregate to its label.
        /// AO and PO names and values are swapped under the same condition as in
        /// FillVerificationResult, so the overall rows line up with the section rows above them.
        /// </summary>
        private void CalculateOverallStatus(OverallResult overallResult, ReportViewModel target)
        {
            CalceOverallStatusMessege(overallResult, target);
            if (target.AO2IsValid && !target.AO1IsValid)
            {
                target.OverallAO1Name = ReportTxtOutputString.Label_AO2;
                target.OverallAnalogOutputAO1 = ConverterResult(overallResult.OverallAnalogOutputAO2);
                target.OverallAO2Name = ReportTxtOutputString.Label_AO1;
                target.OverallAnalogOutputAO2 = ConverterResult(overallResult.OverallAnalogOutputAO1);
            }
            else
            {
                target.OverallAO1Name = ReportTxtOutputString.Label_AO1;
                target.OverallAnalogOutputAO1 = ConverterResult(overallResult.OverallAnalogOutputAO1);
                target.OverallAO2Name = ReportTxtOutputString.Label_AO2;
                target.OverallAnalogOutputAO2 = ConverterResult(overallResult.OverallAnalogOutputAO2);
            }

            if (target.PO2IsValid && !target.PO1IsValid)
            {
                target.OverallPO1Name = ReportTxtOutputString.Label_PO2;
                target.OverallPulseOutputPO1 = ConverterResult(overallResult.OverallPulseOutputPO2);
                target.OverallPO2Name = ReportTxtOutputString.Label_PO1;
                target.OverallPulseOutputPO2 = ConverterResult(overallResult.OverallPulseOutputPO1);
            }
            else
            {
                target.OverallPO1Name = ReportTxtOutputString.Label_PO1;
                target.OverallPulseOutputPO1 = ConverterResult(overallResult.OverallPulseOutputPO1);
                target.OverallPO2Name = ReportTxtOutputString.Label_PO2;
                target.OverallPulseOutputPO2 = ConverterResult(overallResult.OverallPulseOutputPO2);
            }

            target.OverallAnalogInput = ConverterResult(overallResult.OverallAnalogInput);
            // The single transmitter row gets an empty name; its value is the first transmitter's
            // total.
            target.OverallTransmitterAO1Name = string.Empty;
            target.OverallTransmitterAO1 = ConverterResult(overallResult.OverallTransmitterAO1);
            target.OverallInsulationResistanceEX1C = ConverterResult(overallResult.OverallInsulationResistanceEX1C);
            target.OverallInsulationResistanceAC = ConverterResult(overallResult.OverallInsulationResistanceAC);
            target.OverallInsulationResistanceBC = ConverterResult(overallResult.OverallInsulationResistanceBC);

            target.OverallCircuit = ConverterResult(overallResult.OverallCircuit);
            target.OverallDeviceStatus = ConverterResult(overallResult.OverallDeviceStatus);
            target.OverallConnectionStatus = ConverterResult(overallResult.OverallConnectionStatus);
            target.OverallIndicatorBCheck = ConverterResult(overallResult.OverallIndicatorBCheck);
            target.OverallPhysicalAppearance = ConverterResult(overallResult.OverallPhysicalAppearance);
        }

        private void CalceOverallStatusMessege(OverallResult overallResult, ReportViewModel target)
        {
            VerificationResults result = VerificationResults.Blank;
            string prcession = string.Empty;
            // The starting values are overwritten through the out parameters; the status label and
            // the message are both derived from the same verdict.
            overallResult.CalculateOverStatus(out result, out prcession);

            target.OverallStatusResult = ConverterResult(result);
            FromatOverallStatusMessege(target, result, prcession);
        }

        /// <summary>
        /// Froamts the overall status messege.
        /// </summary>
        /// <param name="target">The target.</param>
        /// <param name="result">The result.</param>
        /// <param name="prcession">The prcession.</param>
        private void FromatOverallStatusMessege(ReportViewModel target, VerificationResults result, string prcession)
        {
            // Cleared first so that a refill with a Blank verdict removes any earlier message.
            // Passed inserts the precision, for example ±4.0%, into the passed template; Failed
            // uses a fixed message without precision. CalculateOverStatus only produces Blank,
            // Failed or Passed.
            target.OverallStatusMessage = string.Empty;

            if (result == VerificationResults.Passed)
            {
                target.OverallStatusMessage = string.Format(ReportTxtOutputString.Message_OverallStatus_Passed, prcession);
            }
            else if (result == VerificationResults.Failed)
            {
                target.OverallStatusMessage = ReportTxtOutputString.Message_OverallStatus_Failed;
            }
        }

        /// <summary>
        /// Gets the flow condition.
        /// </summary>
        /// <param name="src">The SRC.</param>
        /// <param name="flowCondition">The flow condition.</param>
        /// <returns>The flow condition.</returns>
        private static int GetFlowCondition(VerificationToolResult src, int flowCondition)
        {
            // The combined check comes first so that having both runs wins over either alone. When
            // neither collection has entries, the caller's value is returned unchanged;
            // FillVerificationResult passes 0.
            if (src.FlowCircuitVerificationResults.Count() != 0 && src.NoFlowCircuitVerificationResults.Count() != 0)
            {
                flowCondition = 3;
            }
            else if (src.FlowCircuitVerificationResults.Count() != 0)
            {
                flowCondition = 1;
            }
            else if (src.NoFlowCircuitVerificationResults.Count() != 0)
            {
                flowCondition = 2;
            }

            return flowCondition;
        }

        /// <summary>
        /// Gets the latest time.
        /// </summary>
        /// <param name="t1">The t1.</param>
        /// <param name="t2">The t2.</param>
        /// <returns>Return Last Time</returns>
        private DateTime GetLatestTime(DateTime t1, DateTime t2)
        {
            // Returns t2 when the two are equal. Passing DateTime.MinValue as one argument lets
            // the other win, which the date helpers use as an unset starting point.
            return t1 > t2 ? t1 : t2;
        }

        /// <summary>
        /// Formats the latest date time.
        /// </summary>
        /// <param name="latestTime">The latest time.</param>
        /// <returns>We format time format</returns>
        private string FormatLatestDateTime(DateTime latestTime)
        {
            // DateTime.MinValue stands for no recorded test and prints as an empty cell; any other
            // time prints only its date, in the current culture's short date format.
            return latestTime == DateTime.MinValue ? "" : latestTime.ToShortDateString();
        }

        /// <summary>
        /// Gets the latest test date time.
        /// </summary>
        /// <param name="result">The result.</param>
        /// <returns>ReturnLast Test date string</returns>
        private string GetLatestTestDateTime(StandardVerificationResult result)
        {
            // Takes the later of the no-flow and flow times; when both are MinValue the cell stays
            // empty.
            DateTime last = DateTime.MinValue;
            last = result.NoFlowLastTime;
            last = result.FlowLastTime > last ? result.FlowLastTime : last;
            return FormatLatestDateTime(last);
        }

        /// <summary>
        /// Gets the latest test date time.
        /// </summary>
        /// <param name="results">The results.</param>
        /// <returns>ReturnLast Test date string</returns>
        private string GetLatestTestDateTime(List<VerificationResult> results)
        {
            // Starts at MinValue and keeps the latest LastTime across the list; an empty list
            // therefore prints an empty cell.
            DateTime last = DateTime.MinValue;

            foreach (var v in results)
            {
                last = GetLatestTime(last, v.LastTime);
            }

            return FormatLatestDateTime(last);
        }

        /// <summary>
        /// Gets the latest test date time.
        /// </summary>
        /// <param name="result">The result.</param>
        /// <returns>ReturnLast Test date string</returns>
        private string GetLatestTestDateTime(VerificationResult result)
        {
            // Comparing with MinValue leaves the result's own LastTime, so this formats that
            // single time.
            DateTime last = DateTime.MinValue;
            last = GetLatestTime(last, result.LastTime);
            
            return FormatLatestDateTime(last);
        }

        /// <summary>
        /// Creates the ins resistance verification item.
        /// </summary>
        /// <param name="result">The result.</param>
        /// <returns>We create EnhancedVerification ITem</returns>
        private EnhancedVerificationItem CreateInsResistanceVerificationItem(InsResistanceItemResult result)
        {
            // Only MeasuredValue is filled. The checks run in priority order: open loop, then the
            // IsNA flag, then a Blank or NA verdict, and only otherwise the number, printed with
            // two decimals and an Ohm suffix, e.g. 12.3 becomes 12.30Ohm. An open loop therefore
            // shows its label even when the verdict is NA.
            EnhancedVerificationItem target = new EnhancedVerificationItem();
            if (result.IsOpenLoop)
            {
                target.MeasuredValue = ReportTxtOutputString.Label_OpenLoop;
            }
            else if (result.IsNA)
            {
                target.MeasuredValue = ReportTxtOutputString.Label_Result_NA;
            }
            else if (result.Result == VerificationResults.Blank)
            {
                target.MeasuredValue = string.Empty;
            }
            else if (result.Result == VerificationResults.NA)
            {
                target.MeasuredValue = ReportTxtOutputString.Label_Result_NA;
            }
            else
            {
                target.MeasuredValue = string.Format("{0:0.00}Ohm", result.MeasuredValue);
            }

            return target;
        }

        /// <summary>
        /// Creates the ai verification item.
        /// </summary>
        /// <param name="result">The result.</param>
        /// <returns>We create Analog input Verification item</returns>
        private EnhancedVerificationItem CreateAIVerificationItem(AnalogInputItemResult result)
        {
            // Blank clears all three cells. NA shows N/A for setting and measured and the unknown
            // label for the error. Otherwise setting and measured print three decimals in mA and
            // the error two decimals as a percentage, e.g. 4 gives 4.000mA and 0.5 gives 0.50%.
            EnhancedVerificationItem target = new EnhancedVerificationItem();
            if (result.Result == VerificationResults.Blank)
            {
                target.SettingValue = string.Empty;
                target.MeasuredValue = string.Empty;
                target.ErrorValue = string.Empty;
            }
            else if (VerificationResults.NA == result.Result)
            {
                target.SettingValue = ReportTxtOutputString.Label_Result_NA;
                target.MeasuredValue = ReportTxtOutputString.Label_Result_NA;
                target.ErrorValue = ReportTxtOutputString.Label_Result_Unknown;
            }
            else
            {
                target.SettingValue = string.Format("{0:0.000}mA", result.SettingValue);
                target.MeasuredValue = string.Format("{0:0.000}mA", result.MeasuredValue);
                target.ErrorValue = string.Format("{0:0.00}%", result.ErrorValue);
            }

            return target;
        }

        /// <summary>
        /// Creates the po verification item.
        /// </summary>
        /// <param name="result">The result.</param>
        /// <returns>We create Pulse output Verification item</returns>
        private EnhancedVerificationItem CreatePOVerificationItem(AnalogOutputItemResult result)
        {
            // Unlike the analog input, NA keeps the setting, printed without a format and suffixed
            // pps, and marks only the measured and error cells. Otherwise measured and error print
            // one decimal, e.g. a measured 1000 gives 1000.0pps.
            EnhancedVerificationItem target = new EnhancedVerificationItem();
            if (result.Result == VerificationResults.Blank)
            {
                target.SettingValue = string.Empty;
                target.MeasuredValue = string.Empty;
                target.ErrorValue = string.Empty;
            }
            else if (VerificationResults.NA == result.Result)
            {
                target.SettingValue = string.Format("{0}pps", result.SettingValue);
                target.MeasuredValue = ReportTxtOutputString.Label_Result_NA;
                target.ErrorValue = ReportTxtOutputString.Label_Result_Unknown;
            }
            else
            {
                target.SettingValue = string.Format("{0}pps", result.SettingValue);
                target.MeasuredValue = string.Format("{0:0.0}pps", result.MeasuredValue);
                target.ErrorValue = string.Format("{0:0.0}pps", result.ErrorValue);
            }

            return target;
        }

        /// <summary>
        /// Creates the ao verification item.
        /// </summary>
        /// <param name="result">The result.</param>
        /// <returns>We get Anlog output item</returns>
        private EnhancedVerificationItem CreateAOVerificationItem(AnalogOutputItemResult result)
        {
            // Same layout as the pulse output but in mA: the setting is printed as given, the
            // measured value with three decimals and the error as a percentage with two, e.g. a
            // measured 12 gives 12.000mA.
            EnhancedVerificationItem target = new EnhancedVerificationItem();
            if (result.Result == VerificationResults.Blank)
            {
                target.SettingValue = string.Empty;
                target.MeasuredValue = string.Empty;
                target.ErrorValue = string.Empty;
            }
            else if (VerificationResults.NA == result.Result)
            {
                target.SettingValue = string.Format("{0}mA", result.SettingValue);
                target.MeasuredValue = ReportTxtOutputString.Label_Result_NA;
                target.ErrorValue = ReportTxtOutputString.Label_Result_Unknown;
            }
            else
            {
                target.SettingValue = string.Format("{0}mA", result.SettingValue);
                target.MeasuredValue = string.Format("{0:0.000}mA", result.MeasuredValue);
                target.ErrorValue = string.Format("{0:0.00}%", result.ErrorValue);
            }

            return target;
        }
        
        /// <summary>
        /// Creates the transmitter verification item.
        /// </summary>
        /// <param name="spanValue">The span value.</param>
        /// <param name="result">The result.</param>
        /// <returns>we Create Transmitter verification item</returns>
        private EnhancedVerificationItem CreateTransmitterVerificationItem(float spanValue, AnalogOutputItemResult result)
        {
            // The setting is a percentage of span converted to velocity: SettingValue / 100 ×
            // spanValue in float arithmetic. Example: setting 50 with span 2 gives 1, shown as
            // 1.0000m/s(50%). Otherwise the measured value prints four decimals in m/s and the
            // error two decimals in percent; NA keeps the converted setting and marks the other
            // two cells.
            EnhancedVerificationItem target = new EnhancedVerificationItem();
            if (result.Result == VerificationResults.Blank)
            {
                target.SettingValue = string.Empty;
                target.MeasuredValue = string.Empty;
                target.ErrorValue = string.Empty;
            }
            else if (VerificationResults.NA == result.Result)
            {
                target.SettingValue = string.Format("{0:0.0000}m/s({1}%)", result.SettingValue / 100f * spanValue, result.SettingValue);
                target.MeasuredValue = ReportTxtOutputString.Label_Result_NA;
                target.ErrorValue = ReportTxtOutputString.Label_Result_Unknown;
            }
            else
            {
                target.SettingValue = string.Format("{0:0.0000}m/s({1}%)", result.SettingValue / 100f * spanValue, result.SettingValue);
                target.MeasuredValue = string.Format("{0:0.0000}m/s", result.MeasuredValue);
                target.ErrorValue = string.Format("{0:0.00}%", result.ErrorValue);
            }

            return target;
        }

        /// <summary>
        /// Creates the verification item.
        /// </summary>
        /// <param name="label">The label.</param>
        /// <param name="result">The result.</param>
        /// <returns>We create VErification Item</returns>
        private VerificationItem CreateVerificationItem(string label, VerificationResults result)
        {
            // Turns an enum verdict into its report label before building the name/value row.
            return CreateVerificationItem(label, ConverterResult(result));
        }

        /// <summary>
        /// Creates the verification item.
        /// </summary>
        /// <param name="result">The result.</param>
        /// <returns>WE get verification item</returns>
        private VerificationItem CreateVerificationItem(VerificationResult result)
        {
            // Uses the result's own name as the row label.
            return CreateVerificationItem(result.Name, ConverterResult(result.Result));
        }

        /// <summary>
        /// Creates the m s code verification item.
        /// </summary>
        /// <param name="devicInfoModel">The devic info model.</param>
        /// <returns>WE get verification Item</returns>
        private VerificationItem CreateMSCodeVerificationItem(DeviceInfoModel devicInfoModel)
        {
            // A value longer than 60 characters gets one CRLF inserted after its 60th character.
            // Only a single break is added, so a 75-character value splits into 60 and 15
            // characters, and a 150-character value leaves 90 on the second line. Null or empty
            // values pass through unchanged.
            string value = devicInfoModel.Value;

            if (!string.IsNullOrEmpty(value) && value.Length > 60)
            {
                value = value.Insert(60, "\r\n");
            }

            return new VerificationItem(devicInfoModel.Name, value);
        }

        /// <summary>
        /// Creates the verification item.
        /// </summary>
        /// <param name="devicInfoModel">The devic info model.</param>
        /// <returns>Return object</returns>
        private VerificationItem CreateVerificationItem(DeviceInfoModel devicInfoModel)
        {
            // Copies name and value as given, without the wrapping applied to model/suffix codes.
            return new VerificationItem(devicInfoModel.Name, devicInfoModel.Value);
        }

        /// <summary>
        /// Creates the sensor item.
        /// </summary>
        /// <param name="sensorConstantMode">The sensor constant mode.</param>
        /// <returns>Sensorconstant</returns>
        private SensorItem CreateSensorItem(SensorConstantMode sensorConstantMode)
        {
            // Keeps the unit with name and value so the report can print the three together.
            return new SensorItem(sensorConstantMode.Name, sensorConstantMode.Value, sensorConstantMode.Unit);
        }

        /// <summary>
        /// Creates the verification item.
        /// </summary>
        /// <param name="name">The name.</param>
        /// <param name="value">The value.</param>
        /// <returns>Return Name pair</returns>
        private VerificationItem CreateVerificationItem(string name, string value)
        {
            return new VerificationItem(name, value);
        }

        /// <summary>
        /// Converters the result.
        /// </summary>
        /// <param name="vfResult">The vf result.</param>
        /// <returns>Return the result label.</returns>
        private string ConverterResult(VerificationResults vfResult)
        {
            // Failed, NA, Passed and Unknown each map to their own label; Blank, Untested and any
            // other value map to the blank label.
            string result = string.Empty;

            if (vfResult == VerificationResults.Failed)
            {
                result = ReportTxtOutputString.Label_Result_Failed;
            }
            else if (vfResult == VerificationResults.NA)
            {
                result = ReportTxtOutputString.Label_Result_NA;
            }
            else if (vfResult == VerificationResults.Passed)
            {
                result = ReportTxtOutputString.Label_Result_Passed;
            }
            else if (vfResult == VerificationResults.Unknown)
            {
                result = ReportTxtOutputString.Label_Result_Unknown;
            }
            else
            {
                result = ReportTxtOutputString.Label_Result_Blank;
            }

            return result;
        }
        #endregion

        #region Inner classes
        /// <summary>
        /// Per-report record of aggregate verdicts plus the three device flags and the flow
        /// condition; CalculateOverStatus turns it into one verdict and a precision. The per-output
        /// AO1/AO2/PO1/PO2 and per-pair insulation values are only used for display labels; the
        /// verdict reads the combined values.
        /// </summary>
        private class OverallResult
        {
            /// <summary>
            /// Flow condition from 0 to 3 as produced by GetFlowCondition; only 2 and 3 can lead to
            /// the ±2.0% precision.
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
            /// The five combined enhanced verdicts, rebuilt as a new list on every read;
            /// CalculateOverStatus counts how many of them are Passed.
            /// </summary>
            private List<VerificationResults> EnhancedResult
            {
                get
                {
                    return new List<VerificationResults>
                        {
                            OverallAnalogOutputAO,
                            OverallPulseOutputPO,
                            OverallAnalogInput,
                            OverallTransmitterAO,
                            OverallInsulationResistance
                        };
                }
            }

            /// <summary>
            /// If any of these flags is true, a passed verdict is reported at ±4.0% whatever the
            /// flow condition.
            /// </summary>
            public bool IsDcCutOn { get; set; }
            public bool IsCapacitySensorType { get; set; }
            public bool IsNominalSizeOver400 { get; set; }

            /// <summary>
            /// Rules in order: any Blank among the five standard verdicts gives Blank; else any
            /// Failed among all ten gives Failed; else Passed. A Blank enhanced verdict does not
            /// block a pass, and NA or Unknown anywhere still allow one. Example: standard all
            /// Passed, AO Unknown, transmitter Passed, condition 3, no flags gives Passed at ±2.0%;
            /// the same inputs with condition 1 give ±4.0%.
            /// </summary>
            public void CalculateOverStatus(
                out VerificationResults result, out string precesion)
            {
                result = VerificationResults.Blank;
                precesion = string.Empty;
                var enhancedResultPassCount = 0;
                foreach (var v in EnhancedResult)
                {
                    if (v == VerificationResults.Passed)
                    {
                        enhancedResultPassCount++;
                    }
                }

                // Blank is checked before Failed, so a report with one Blank standard section and
                // another Failed section comes out Blank, not Failed.
                if (OverallCircuit == VerificationResults.Blank
                    || OverallDeviceStatus == VerificationResults.Blank
                    || OverallConnectionStatus == VerificationResults.Blank
                    || OverallIndicatorBCheck == VerificationResults.Blank
                    || OverallPhysicalAppearance == VerificationResults.Blank)
                {
                    result = VerificationResults.Blank;
                    precesion = string.Empty;
                }
                else if (OverallCircuit == VerificationResults.Failed
                    || OverallDeviceStatus == VerificationResults.Failed
                    || OverallConnectionStatus == VerificationResults.Failed
                    || OverallIndicatorBCheck == VerificationResults.Failed
                    || OverallPhysicalAppearance == VerificationResults.Failed
                    || OverallAnalogOutputAO == VerificationResults.Failed
                    || OverallPulseOutputPO == VerificationResults.Failed
                    || OverallAnalogInput == VerificationResults.Failed
                    || OverallTransmitterAO == VerificationResults.Failed
                    || OverallInsulationResistance == VerificationResults.Failed)
                {
                    result = VerificationResults.Failed;
                    precesion = string.Empty;
                }
                else if (IsDcCutOn || IsCapacitySensorType || IsNominalSizeOver400)
                {
                    result = VerificationResults.Passed;
                    precesion = "±4.0%";
                }
                else if (Condition == 3 || Condition == 2)
                {
                    result = VerificationResults.Passed;
                    precesion = GetPrecession(enhancedResultPassCount);
                }
                else
                {
                    result = VerificationResults.Passed;
                    precesion = "±4.0%";
                }
            }

            /// <summary>
            /// Gives ±2.0% only when the transmitter verdict is Passed; since the transmitter is
            /// one of the five counted, its pass already makes the count at least one. Zero passes,
            /// or passes without the transmitter, give ±4.0%.
            /// </summary>
            private string GetPrecession(int enhancedResultPassCount)
            {
                string pre = string.Empty;

                if (enhancedResultPassCount == 0)
                {
                    pre = "±4.0%";
                }
                else if (enhancedResultPassCount > 0 && OverallTransmitterAO == VerificationResults.Passed)
                {
                    pre = "±2.0%";
                }
                else
                {
                    pre = "±4.0%";
                }

                return pre;
            }

            /// <summary>
            /// Runs six case families, each sending expected outcomes through Judge: Blank cases,
            /// Failed cases, one family per device flag, and the remaining pass cases. The families
            /// are large; one Blank call alone builds 6,565,625 cases for a single condition and
            /// flag setting.
            /// </summary>
            internal static void TestCalculateStatus()
            {
                new TestCaseCreater(Judge).CheckAllBlankResult();
                new TestCaseCreater(Judge).CheckAllFailedResult();
                new TestCaseCreater(Judge).CheckAllDCNoiseCutONResult();
                new TestCaseCreater(Judge).CheckAllSensorTypeResult();
                new TestCaseCreater(Judge).CheckAllNominalSizeResult();
                new TestCaseCreater(Judge).CheckAllOtherResult();
            }

            /// <summary>
            /// Copies only the inputs CalculateOverStatus reads into a fresh OverallResult, runs it
            /// and compares verdict and precision with the expected ones. On a mismatch it formats
            /// a tab-separated line with the condition, the ten inputs, the actual verdict, the
            /// precision and the match flag.
            /// </summary>
            private static void Judge(TestOverallStatusModel rCase)
            {
                OverallResult organize = new OverallResult();
                organize.OverallCircuit = rCase.OverallCircuit;
                organize.OverallDeviceStatus = rCase.OverallDeviceStatus;
                organize.OverallConnectionStatus = rCase.OverallConnectionStatus;
                organize.OverallIndicatorBCheck = rCase.OverallIndicatorBCheck;
                organize.OverallPhysicalAppearance = rCase.OverallPhysicalAppearance;
                organize.OverallAnalogOutputAO = rCase.OverallAnalogOutputAO;
                organize.OverallPulseOutputPO = rCase.OverallPulseOutputPO;
                organize.OverallAnalogInput = rCase.OverallAnalogInput;
                organize.OverallTransmitterAO = rCase.OverallTransmitterAO;
                organize.OverallInsulationResistance = rCase.OverallInsulationResistance;
                organize.IsDcCutOn = rCase.IsDcCutOn;
                organize.IsCapacitySensorType = rCase.IsCapacitySensorType;
                organize.IsNominalSizeOver400 = rCase.IsNominalSizeOver400;
                organize.Condition = rCase.FlowCondition;
                VerificationResults result = VerificationResults.Blank;
                string prcession = string.Empty;
                organize.CalculateOverStatus(out result, out prcession);
                bool isValid = false;
                if (result == rCase.Result && prcession == rCase.Prcession)
                {
                    isValid = true;
                }
                else
                {
                    string r = string.Format(
                        "{0}\t\t,{1}\t\t{2}\t\t,{3}\t\t{4}\t\t,{5}\t\t{6}\t\t,{7}\t\t{8}\t\t,{9}\t\t{10}\t\t,{11}\t\t,{12}\t\t,{13}",
                        organize.Condition,
                        organize.OverallCircuit,
                        organize.OverallDeviceStatus,
                        organize.OverallConnectionStatus,
                        organize.OverallIndicatorBCheck,
                        organize.OverallPhysicalAppearance,
                        organize.OverallAnalogOutputAO,
                        organize.OverallPulseOutputPO,
                        organize.OverallAnalogInput,
                        organize.OverallTransmitterAO,
                        organize.OverallInsulationResistance,
                        result,
                        prcession,
                        isValid);
                }
            }

            /// <summary>
            /// One case: ten section verdicts, three device flags and a flow condition as input,
            /// with the expected verdict and precision.
            /// </summary>
            private class TestOverallStatusModel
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
                /// True when every input matches, ignoring the expected Result and Prcession.
                /// </summary>
                public bool IsSameInput(TestOverallStatusModel target)
                {
                    return OverallCircuit == target.OverallCircuit
                       && OverallDeviceStatus == target.OverallDeviceStatus
                       && OverallConnectionStatus == target.OverallConnectionStatus
                       && OverallIndicatorBCheck == target.OverallIndicatorBCheck
                       && OverallPhysicalAppearance == target.OverallPhysicalAppearance
                       && OverallAnalogOutputAO == target.OverallAnalogOutputAO
                       && OverallPulseOutputPO == target.OverallPulseOutputPO
                       && OverallAnalogInput == target.OverallAnalogInput
                       && OverallTransmitterAO == target.OverallTransmitterAO
                       && OverallInsulationResistance == target.OverallInsulationResistance
                       && IsDcCutOn == target.IsDcCutOn
                       && IsCapacitySensorType == target.IsCapacitySensorType
                       && IsNominalSizeOver400 == target.IsNominalSizeOver400
                       && FlowCondition == target.FlowCondition;
                }

                public VerificationResults Result { get; set; }
                public string Prcession { get; set; }

                /// <summary>
                /// Mirrors FromatOverallStatusMessege, deriving the expected message from the
                /// expected verdict and precision.
                /// </summary>
                public string Message
                {
                    get
                    {
                        if (Result == VerificationResults.Passed)
                        {
                            return string.Format(ReportTxtOutputString.Message_OverallStatus_Passed, Prcession);
                        }
                        else if (Result == VerificationResults.Failed)
                        {
                            return ReportTxtOutputString.Message_OverallStatus_Failed;
                        }
                        else
                        {
                            return string.Empty;
                        }
                    }
                }
            }

            /// <summary>
            /// Enumerates verdict combinations as ten-element lists in a fixed order: circuit,
            /// device status, connection, indicator, physical appearance, then AO, PO, AI,
            /// transmitter and insulation, and hands each case to Checker. Each generator recurses
            /// over positions 0 to 9, copying the prefix at every step so branches do not share
            /// lists.
            /// </summary>
            private class TestCaseCreater
            {
                public Action<TestOverallStatusModel> Checker { get; private set; }

                public TestCaseCreater(Action<TestOverallStatusModel> checker)
                {
                    Checker = checker;
                }

                /// <summary>
                /// Check all blank result.
                /// </summary>
                public void CheckAllBlankResult()
                {
                    // Covers flow conditions 0, 1 and 2, each with exactly one device flag on; the
                    // expected verdict is Blank in every case.
                    for (int i = 0; i < 3; i++)
                    {
                        CheckAllBlankResult(i, true, false, false);
                        CheckAllBlankResult(i, false, true, false);
                        CheckAllBlankResult(i, false, false, true);
                    }
                }

                /// <summary>
                /// Check all blank result.
                /// </summary>
                public void CheckAllBlankResult(int flowCondition, bool on1, bool on2, bool on3)
                {
                    var testCases = new List<List<VerificationResults>>();
                    // index1 marks the first Blank among the five standard positions: earlier
                    // positions exclude Blank and later ones allow every value, so each
                    // combination is produced once. Cases for index1 = k number 4^k × 5^(9−k),
                    // which is 1,953,125 for k = 0 and 6,565,625 across k = 0 to 4.
                    for (int index1 = 0; index1 < 5; index1++)
                    {
                        CreateBlankCases(index1, 0,
                            new List<VerificationResults>(),
                            testCases);
                    }

                    foreach (var rCase in testCases)
                    {
                        var ch = new TestOverallStatusModel()
                        {
                            Result = VerificationResults.Blank,
                            Prcession = string.Empty,
                            FlowCondition = flowCondition,
                            IsDcCutOn = on1,
                            IsCapacitySensorType = on2,
                            IsNominalSizeOver400 = on3
                        };
                        ch.OverallCircuit = rCase[0];
                        ch.OverallDeviceStatus = rCase[1];
                        ch.OverallConnectionStatus = rCase[2];
                        ch.OverallIndicatorBCheck = rCase[3];
                        ch.OverallPhysicalAppearance = rCase[4];
                        ch.OverallAnalogOutputAO = rCase[5];
                        ch.OverallPulseOutputPO = rCase[6];
                        ch.OverallAnalogInput = rCase[7];
                        ch.OverallTransmitterAO = rCase[8];
                        ch.OverallInsulationResistance = rCase[9];
                        Checker(ch);
                    }
                }

                /// <summary>
                /// Creates the blank cases with current results.
                /// </summary>
                /// <param name="resultable">The resultable.</param>
                /// <param name="index1">The index1.</param>
                /// <param name="index2">The index2.</param>
                /// <param name="preResult">The pre result.</param>
                /// <param name="results">The results.</param>
                public void CreateBlankCasesWithCurrentResults(List<VerificationResults> resultable, int index1, int index2, List<VerificationResults> preResult, List<List<VerificationResults>> results)
                {
                    // For each allowed value, copies the prefix, appends the value and moves to
                    // the next position; at position 9 the finished ten-value list is stored as
                    // its own copy.
                    foreach (var result in resultable)
                    {
                        var current = new List<VerificationResults>();
                        current.AddRange(preResult);
                        current.Add(result);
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
                /// Creates the blank cases.
                /// </summary>
                /// <param name="index1">The index1.</param>
                /// <param name="index2">The index2.</param>
                /// <param name="preResult">The pre result.</param>
                /// <param name="results">The results.</param>
                public void CreateBlankCases(int index1, int index2, List<VerificationResults> preResult, List<List<VerificationResults>> results)
                {
                    // Chooses the allowed values for position index2: only Blank at index1, the
                    // four non-Blank values before it, and all five values after it through
                    // position 9.
                    if (index2 == index1)
                    {
                        var resultable = new List<VerificationResults>() 
                            { VerificationResults.Blank };
                        CreateBlankCasesWithCurrentResults(resultable, index1, index2, preResult, results);
                    }
                    else if (index2 < index1)
                    {
                        var resultable = new List<VerificationResults>() 
                            { VerificationResults.NA, 
                              VerificationResults.Passed, 
                              VerificationResults.Unknown, 
                              VerificationResults.Failed};
                        CreateBlankCasesWithCurrentResults(resultable, index1, index2, preResult, results);
                    }
                    else if (index2 > index1 && index2 <= 9)
                    {
                        var resultable = new List<VerificationResults>() 
                            { VerificationResults.NA, 
                              VerificationResults.Passed, 
                              VerificationResults.Unknown, 
                              VerificationResults.Blank, 
                              VerificationResults.Failed };
                        CreateBlankCasesWithCurrentResults(resultable, index1, index2, preResult, results);
                    }
                }

                public void CheckAllFailedResult()
                {
                    // Same condition and flag pattern as the Blank family, with Failed expected
                    // for every case.
                    for (int i = 0; i < 3; i++)
                    {
                        CheckAllFailedResult(i, true, false, false);
                        CheckAllFailedResult(i, false, true, false);
                        CheckAllFailedResult(i, false, false, true);
                    }
                }

                public void CheckAllFailedResult(int flowCondition, bool on1, bool on2, bool on3)
                {
                    var testCases = new List<List<VerificationResults>>();
                    // index1 from 0 to 9 marks the first Failed position. Standard positions never
                    // hold Blank here, so the Blank rule cannot apply; enhanced positions may.
                    // Example for index1 = 0: positions 1–4 have four choices and 5–9 have five,
                    // giving 4^4 × 5^5 = 800,000 cases.
                    for (int index1 = 0; index1 < 10; index1++)
                    {
                        CreateFailedCases(index1, 0,
                            new List<VerificationResults>(),
                            testCases);
                    }

                    foreach (var rCase in testCases)
                    {
                        var ch = new TestOverallStatusModel()
                        {
                            Result = VerificationResults.Failed,
                            Prcession = string.Empty,
                            FlowCondition = flowCondition,
                            IsDcCutOn = on1,
                            IsCapacitySensorType = on2,
                            IsNominalSizeOver400 = on3                            
                        };
                        ch.OverallCircuit = rCase[0];
                        ch.OverallDeviceStatus = rCase[1];
                        ch.OverallConnectionStatus = rCase[2];
                        ch.OverallIndicatorBCheck = rCase[3];
                        ch.OverallPhysicalAppearance = rCase[4];
                        ch.OverallAnalogOutputAO = rCase[5];
                        ch.OverallPulseOutputPO = rCase[6];
                        ch.OverallAnalogInput = rCase[7];
                        ch.OverallTransmitterAO = rCase[8];
                        ch.OverallInsulationResistance = rCase[9];
                        Checker(ch);
                    }
                }

                /// <summary>
                /// Runs the four-argument check with the nominal-size flag both on and off.
                /// </summary>
                private void CheckAllFailedResult(int flowCondition, bool on1, bool on2)
                {
                    CheckAllFailedResult(flowCondition, on1, on2, true);
                    CheckAllFailedResult(flowCondition, on1, on2, false);
                }

                /// <summary>
                /// Creates the failed cases with current results.
                /// </summary>
                /// <param name="resultable">The resultable.</param>
                /// <param name="index1">The index1.</param>
                /// <param name="index2">The index2.</param>
                /// <param name="preResult">The pre result.</param>
                /// <param name="results">The results.</param>
                public void CreateFailedCasesWithCurrentResults(List<VerificationResults> resultable, int index1, int index2, List<VerificationResults> preResult, List<List<VerificationResults>> results)
                {
                    foreach (var result in resultable)
                    {
                        var current = new List<VerificationResults>();
                        current.AddRange(preResult);
                        current.Add(result);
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
                /// Creates the Failed cases.
                /// </summary>
                /// <param name="index1">The index1.</param>
                /// <param name="index2">The index2.</param>
                /// <param name="preResult">The pre result.</param>
                /// <param name="results">The results.</param>
                public void CreateFailedCases(int index1, int index2, List<VerificationResults> preResult, List<List<VerificationResults>> results)
                {
                    // At index1 only Failed is allowed. Before it Failed is excluded; after it
                    // Failed is allowed. In both cases Blank is offered only from position 5, the
                    // first enhanced result, onward.
                    if (index2 == index1)
                    {
                        var resultable = new List<VerificationResults>() 
                            { VerificationResults.Failed };
                        CreateFailedCasesWithCurrentResults(resultable, index1, index2, preResult, results);
                    }
                    else if (index2 < index1)
                    {
                        List<VerificationResults> resultable;
                        if (index2 < 5)
                        {
                            resultable = new List<VerificationResults>() 
                            { VerificationResults.NA, 
                              VerificationResults.Passed, 
                              VerificationResults.Unknown };
                        }
                        else
                        {
                            resultable = new List<VerificationResults>() 
                            { VerificationResults.NA, 
                              VerificationResults.Passed, 
                              VerificationResults.Unknown, 
                              VerificationResults.Blank };
                        }

                        CreateFailedCasesWithCurrentResults(resultable, index1, index2, preResult, results);
                    }
                    else if (index2 > index1 && index2 <= 9)
                    {
                        List<VerificationResults> resultable;
                        if (index2 < 5)
                        {
                            resultable = new List<VerificationResults>() 
                            { VerificationResults.NA,
                              VerificationResults.Passed,
                              VerificationResults.Failed ,
                              VerificationResults.Unknown};
                        }
                        else
                        {
                            resultable = new List<VerificationResults>() 
                            { VerificationResults.NA, 
                              VerificationResults.Passed, 
                              VerificationResults.Failed , 
                              VerificationResults.Unknown,
                              VerificationResults.Blank };
                        }

                        CreateFailedCasesWithCurrentResults(resultable, index1, index2, preResult, results);
                    }
                }

                /// <summary>
                /// Check all DCNoise CutON result.
                /// </summary>
                public void CheckAllDCNoiseCutONResult()
                {
                    // Covers conditions 0 to 2, each fanning out over both values of the capacity
                    // and nominal-size flags with DC noise cut on.
                    for (int i = 0; i < 3; i++)
                    {
                        CheckAllDCNoiseCutONResult(i);
                    }
                }

                public void CheckAllSensorTypeResult()
                {
                    for (int i = 0; i < 3; i++)
                    {
                        CheckAllSensorTypeResult(i);
                    }
                }

                public void CheckAllNominalSizeResult()
                {
                    for (int i = 0; i < 3; i++)
                    {
                        CheckAllNominalSizeResult(i);
                    }
                }

                /// <summary>
                /// Check all DCNoise CutON result.
                /// </summary>
                private void CheckAllDCNoiseCutONResult(int flowCondition, bool on2, bool on3)
                {
                    // Builds the shared pass-case set and one expected model per case: Passed at
                    // ±4.0% with DC noise cut on and the other two flags as given.
                    var testCases = new List<List<VerificationResults>>();
                    CreateDCNoisCutONCases(0,
                            new List<VerificationResults>(),
                            testCases);

                    foreach (var rCase in testCases)
                    {
                        var ch = new TestOverallStatusModel();
                        ch.Result = VerificationResults.Passed;
                        ch.Prcession = "±4.0%";
                        ch.IsDcCutOn = true;
                        ch.FlowCondition = flowCondition;
                        ch.IsCapacitySensorType = on2;
                        ch.IsNominalSizeOver400 = on3;
                        ch.OverallCircuit = rCase[0];
                        ch.OverallDeviceStatus = rCase[1];
                        ch.OverallConnectionStatus = rCase[2];
                        ch.OverallIndicatorBCheck = rCase[3];
                        ch.OverallPhysicalAppearance = rCase[4];
                        ch.OverallAnalogOutputAO = rCase[5];
                        ch.OverallPulseOutputPO = rCase[6];
                        ch.OverallAnalogInput = rCase[7];
                        ch.OverallTransmitterAO = rCase[8];
                        ch.OverallInsulationResistance = rCase[9];
                    }
                }

                private void CheckAllDCNoiseCutONResult(int flowCondition)
                {
                    // Fans out over the capacity-sensor flag; the next overload fans out over the
                    // nominal-size flag.
                    CheckAllDCNoiseCutONResult(flowCondition, true);
                    CheckAllDCNoiseCutONResult(flowCondition, false);
                }

                private void CheckAllDCNoiseCutONResult(int flowCondition, bool on2)
                {
                    CheckAllDCNoiseCutONResult(flowCondition, on2, true);
                    CheckAllDCNoiseCutONResult(flowCondition, on2, false);
                }

                /// <summary>
                /// Same pass-case set with the capacity flag on and the DC-noise flag as given;
                /// every case expects Passed at ±4.0%, because any flag forces that precision.
                /// </summary>
                private void CheckAllSensorTypeResult(int flowCondition, bool on1, bool on3)
                {
                    var testCases = new List<List<VerificationResults>>();
                    CreateDCNoisCutONCases(0,
                            new List<VerificationResults>(),
                            testCases);

                    foreach (var rCase in testCases)
                    {
                        var ch = new TestOverallStatusModel()
                        {
                            Result = VerificationResults.Passed,
                            Prcession = "±4.0%",
                            FlowCondition = flowCondition,
                            IsDcCutOn = on1,
                            IsCapacitySensorType = true,
                            IsNominalSizeOver400 = on3
                        };
                        ch.OverallCircuit = rCase[0];
                        ch.OverallDeviceStatus = rCase[1];
                        ch.OverallConnectionStatus = rCase[2];
                        ch.OverallIndicatorBCheck = rCase[3];
                        ch.OverallPhysicalAppearance = rCase[4];
                        ch.OverallAnalogOutputAO = rCase[5];
                        ch.OverallPulseOutputPO = rCase[6];
                        ch.OverallAnalogInput = rCase[7];
                        ch.OverallTransmitterAO = rCase[8];
                        ch.OverallInsulationResistance = rCase[9];
                        Checker(ch);
                    }
                }

                private void CheckAllSensorTypeResult(int flowCondition)
                {
                    // The DC-noise flag is passed as true; the next overload varies the
                    // nominal-size flag.
                    CheckAllSensorTypeResult(flowCondition, true);
                }

                private void CheckAllSensorTypeResult(int flowCondition, bool on1)
                {
                    CheckAllSensorTypeResult(flowCondition, on1, true);
                    CheckAllSensorTypeResult(flowCondition, on1, false);
                }

                /// <summary>
                /// Only the nominal-size flag is on; since any flag forces ±4.0%, that is the
                /// expected precision for every flow condition.
                /// </summary>
                private void CheckAllNominalSizeResult(int flowCondition)
                {
                    var testCases = new List<List<VerificationResults>>();
                    CreateDCNoisCutONCases(0,
                            new List<VerificationResults>(),
                            testCases);

                    foreach (var rCase in testCases)
                    {
                        var ch = new TestOverallStatusModel()
                        {
                            Result = VerificationResults.Passed,
                            Prcession = "±4.0%",
                            FlowCondition = flowCondition,
                            IsDcCutOn = false,
                            IsCapacitySensorType = false,
                            IsNominalSizeOver400 = true
                        };
                        ch.OverallCircuit = rCase[0];
                        ch.OverallDeviceStatus = rCase[1];
                        ch.OverallConnectionStatus = rCase[2];
                        ch.OverallIndicatorBCheck = rCase[3];
                        ch.OverallPhysicalAppearance = rCase[4];
                        ch.OverallAnalogOutputAO = rCase[5];
                        ch.OverallPulseOutputPO = rCase[6];
                        ch.OverallAnalogInput = rCase[7];
                        ch.OverallTransmitterAO = rCase[8];
                        ch.OverallInsulationResistance = rCase[9];
                        Checker(ch);
                    }
                }

                /// <summary>
                /// Creates the DCNoisCutON cases.
                /// </summary>
                /// <param name="index2">The index2.</param>
                /// <param name="preResult">The pre result.</param>
                /// <param name="results">The results.</param>
                public void CreateDCNoisCutONCases(int index2, List<VerificationResults> preResult, List<List<VerificationResults>> results)
                {
                    // Builds pass-only cases: circuit Unknown or Passed, device status, connection
                    // and indicator Passed, physical appearance Passed or Unknown, and each
                    // enhanced verdict from NA, Passed, Unknown and Blank. With no Failed and no
                    // standard Blank the verdict is Passed, over 2 × 2 × 4^5 = 4,096 cases.
                    if (index2 == 0)
                    {
                        var resultable = new List<VerificationResults>() 
                            { VerificationResults.Unknown, VerificationResults.Passed};
                        CreateDCNoisCutONWithCurrentResults(resultable, index2, preResult, results);
                    }
                    else if (index2 >= 1 && index2 <= 3)
                    {
                        var resultable = new List<VerificationResults>() 
                            { VerificationResults.Passed};
                        CreateDCNoisCutONWithCurrentResults(resultable, index2, preResult, results);
                    }
                    else if (index2 == 4)
                    {
                        var resultable = new List<VerificationResults>() 
                            { VerificationResults.Passed, VerificationResults.Unknown};
                        CreateDCNoisCutONWithCurrentResults(resultable, index2, preResult, results);
                    }
                    else if (index2 > 4 && index2 <= 9)
                    {
                        var resultable = new List<VerificationResults>() 
                            { VerificationResults.NA, 
                              VerificationResults.Passed, 
                              VerificationResults.Unknown, 
                              VerificationResults.Blank};
                        CreateDCNoisCutONWithCurrentResults(resultable, index2, preResult, results);
                    }
                }

                /// <summary>
                /// Creates the DCNoisCutON with current results.
                /// </summary>
                /// <param name="resultable">The resultable.</param>
                /// <param name="index2">The index2.</param>
                /// <param name="preResult">The pre result.</param>
                /// <param name="results">The results.</param>
                public void CreateDCNoisCutONWithCurrentResults(List<VerificationResults> resultable, int index2, List<VerificationResults> preResult, List<List<VerificationResults>> results)
                {
                    // Same copy-append-recurse step as the other generators, without index1
                    // because the allowed values depend only on the position.
                    foreach (var result in resultable)
                    {
                        var current = new List<VerificationResults>();
                        current.AddRange(preResult);
                        current.Add(result);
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

                /// <summary>
                /// Pass cases for conditions 0 to 2, with the nominal-size flag set in each
                /// expected model and the other two flags left false.
                /// </summary>
                public void CheckAllOtherResult()
                {
                    for (int i = 0; i < 3; i++)
                    {
                        CheckAllOtherResult(i);
                    }
                }

                private void CheckAllOtherResult(int flowCondition)
                {
                    var testCases = new List<List<VerificationResults>>();
                    // index1 from 0 to 4 decides how many enhanced positions are forced to Passed:
                    // positions 5 up to 3 + index1. index1 0 and 1 force none, 2 forces AO, 3
                    // forces AO and PO, 4 forces AO, PO and AI; the rest take NA, Unknown or
                    // Blank. Case counts are 972, 972, 324, 108 and 36.
                    for (int index1 = 0; index1 < 5; index1++)
                    {
                        CreateOtherCases(index1, 0,
                            new List<VerificationResults>(),
                            testCases);
                    }

                    foreach (var rCase in testCases)
                    {
                        var ch = new TestOverallStatusModel()
                        {
                            Result = VerificationResults.Passed,
                            Prcession = "±4.0%",
                            IsNominalSizeOver400 = true,
                            FlowCondition = flowCondition
                        };

                        ch.OverallCircuit = rCase[0];
                        ch.OverallDeviceStatus = rCase[1];
                        ch.OverallConnectionStatus = rCase[2];
                        ch.OverallIndicatorBCheck = rCase[3];
                        ch.OverallPhysicalAppearance = rCase[4];
                        ch.OverallAnalogOutputAO = rCase[5];
                        ch.OverallPulseOutputPO = rCase[6];
                        ch.OverallAnalogInput = rCase[7];
                        ch.OverallTransmitterAO = rCase[8];
                        ch.OverallInsulationResistance = rCase[9];

                        // For conditions 2 and 3 the expected precision becomes ±2.0% when the
                        // transmitter verdict is Passed; the all-Passed case is one such case, so
                        // both branches depend on the transmitter.
                        if (flowCondition == 2 || flowCondition == 3)
                        {
                            if (ch.OverallCircuit == VerificationResults.Passed
                                && ch.OverallDeviceStatus == VerificationResults.Passed
                                && ch.OverallConnectionStatus == VerificationResults.Passed
                                && ch.OverallIndicatorBCheck == VerificationResults.Passed
                                && ch.OverallPhysicalAppearance == VerificationResults.Passed
                                && ch.OverallAnalogOutputAO == VerificationResults.Passed
                                && ch.OverallPulseOutputPO == VerificationResults.Passed
                                && ch.OverallAnalogInput == VerificationResults.Passed
                                && ch.OverallTransmitterAO == VerificationResults.Passed
                                && ch.OverallInsulationResistance == VerificationResults.Passed)
                            {
                                ch.Prcession = "±2.0%";
                            }
                            else if (ch.OverallTransmitterAO == VerificationResults.Passed)
                            {
                                ch.Prcession = "±2.0%";
                            }
                        }

                        Checker(ch);
                    }
                }

                /// <summary>
                /// Chooses values per position: the standard five match the pass-case set used for
                /// the device flags, while enhanced positions depend on index1.
                /// </summary>
                public void CreateOtherCases(int index1, int index2, List<VerificationResults> preResult, List<List<VerificationResults>> results)
                {
                    ////C2 C3
                    if (index2 == 0)
                    {
                        var resultable = new List<VerificationResults>() 
                            { VerificationResults.Unknown, VerificationResults.Passed};
                        CreateOtherWithCurrentResults(resultable, index1, index2, preResult, results);
                    }
                    ////C4 E2 E3 E4
                    else if (index2 >= 1 && index2 <= 3)
                    {
                        var resultable = new List<VerificationResults>() 
                            { VerificationResults.Passed};
                        CreateOtherWithCurrentResults(resultable, index1, index2, preResult, results);
                    }
                    ////C5
                    else if (index2 == 4)
                    {
                        var resultable = new List<VerificationResults>() 
                            { VerificationResults.Passed,  VerificationResults.Unknown};
                        CreateOtherWithCurrentResults(resultable, index1, index2, preResult, results);
                    }
                    else if (index2 > 4 && index2 <= 9)
                    {
                        List<VerificationResults> resultable;
                        // An enhanced position is forced to Passed while it is below 4 + index1;
                        // for example index1 = 3 forces positions 5 and 6 and leaves 7 to 9 open.
                        if (index2 < 4 + index1)
                        {
                            resultable = new List<VerificationResults>() 
                                { VerificationResults.Passed};
                        }
                        else
                        {
                            resultable = new List<VerificationResults>() 
                                { VerificationResults.NA, 
                                VerificationResults.Unknown, 
                                VerificationResults.Blank };
                        }

                        CreateOtherWithCurrentResults(resultable, index1, index2, preResult, results);
                    }
                }

                /// <summary>
                /// Same recursion pattern as the other generators, passing index1 along so the
                /// forcing rule holds at every depth.
                /// </summary>
                public void CreateOtherWithCurrentResults(List<VerificationResults> resultable, int index1, int index2, List<VerificationResults> preResult, List<List<VerificationResults>> results)
                {
                    foreach (var result in resultable)
                    {
                        var current = new List<VerificationResults>();
                        current.AddRange(preResult);
                        current.Add(result);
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
            }
        }
        #endregion
    }
}
