/*
 * Writes a finished verification report to a text file as rows of three tab-separated columns: a
 * label, a value and the same label in parentheses. ExportReportModel makes a name from the tag
 * and the current time, then opens a logger with that name and the device type, revision and ID
 * taken from the context. If the logger starts, four sections write their rows in a fixed order
 * and the logger is stopped. Almost every value comes from the ReportViewModel, read at export
 * time. The device revision comes from the context, and the flag given to the constructor picks
 * the Low/High MF labels. Each section catches its own exceptions, so a failure cuts short only
 * the section it happens in.
 */
using System;
using System.Resources;
using System.Windows;

using VerificationModelBase = Welbetor.IA.VerificationTool.UI.ViewModel.VerificationModelBase;
using VerificationToolResult = Welbetor.IA.VerificationTool.UI.Model.VerificationToolResult;
using VerificationToolTxtOutputLogger = Welbetor.IA.VerificationTool.UI.Model.VerificationToolTxtOutputLogger;

//Report
using ReportViewModel = Welbetor.IA.VerificationTool.UI.Report.ViewModel.ReportViewModel;
using VerificationItem = Welbetor.IA.VerificationTool.UI.Report.Model.VerificationItem;

namespace Welbetor.IA.VerificationTool.UI.Model
{
    /// <summary>
    /// The verification tool result output txt
    /// </summary>
    public class VerificationToolResultOutputTxt : VerificationModelBase
    {
        /// <summary>
        /// Holds the context given to the constructor; its DeviceInfo supplies the identity passed
        /// to the logger's Start and the value of the device revision row. The same object is also
        /// handed to the base class.
        /// </summary>
        private VerificationFunctionContext vfContext;
        /// <summary>
        /// Supplies nearly every value written. Its properties are read while the export runs, so
        /// the file shows the view model's state when ExportReportModel is called, not when this
        /// object was built.
        /// </summary>
        private ReportViewModel reportViewModel;
        /// <summary>
        /// Picks which label variant the Low MF and High MF rows use. It changes only the label
        /// text, never the value written.
        /// </summary>
        private bool isMFEDF;
        /// <summary>
        /// Initializes a new instance of the <see cref="VerificationToolResultOutputTxt"/> class.
        /// </summary>
        /// <param name="context">The context.</param>
        /// <param name="reportViewModel">The ReportViewModel.</param>
        /// <param name="isMFEDF"><c>true</c> if is MF_EDF; otherwise, <c>false</c>.</param>
        public VerificationToolResultOutputTxt(VerificationFunctionContext context, ReportViewModel reportViewModel, bool isMFEDF)
            : base(context)
        {
            // These fields are set only here and never reassigned, so one instance always exports
            // for the same context, view model and label variant.
            vfContext = context;
            this.reportViewModel = reportViewModel;
            this.isMFEDF = isMFEDF;
        }

        /// <summary>
        /// Returns the VerificationResult held by the base class, with no change.
        /// </summary>
        private VerificationToolResult GetVerificationToolResult()
        {
            return this.VerificationResult;
        }

        #region Txt output

        /// <summary>
        /// Exports the report model.
        /// </summary>
        public void ExportReportModel()
        {
            // Each export creates a new logger, so calling this again starts a new file, named
            // from the clock at that call.
            VerificationToolTxtOutputLogger txtOutputLogger = new VerificationToolTxtOutputLogger();

            // Start gets the generated name plus the device type, revision and ID from the
            // context. When it returns false, nothing is written and Stop is not called. An
            // exception from CreatTxtFileName or from reading DeviceInfo is raised here, outside
            // every try block, and reaches the caller.
            if (txtOutputLogger.Start(CreatTxtFileName(), vfContext.DeviceInfo.TypeInfo.DeviceType, vfContext.DeviceInfo.TypeInfo.DeviceRev, vfContext.DeviceInfo.DeviceID))
            {
                // The file's rows come out in this call order: device configuration, verification
                // results, overall status, then user comments. Each writer wraps its body in its
                // own try, so a throw inside one ends that section, and the sections after it
                // still write.
                WriteDeviceConfigInfo(txtOutputLogger);
                WriteVerificationResultInfo(txtOutputLogger);
                WriteOverallStatusInfo(txtOutputLogger);
                WriteUserCommentInfo(txtOutputLogger);

                // Reached whenever Start returned true, because none of the four writers lets an
                // exception escape.
                txtOutputLogger.Stop();
            }
        }

        /// <summary>
        /// Builds the file's base name from the trimmed tag and the local time fields, each
        /// zero-padded. For example, tag "  FIC-1 " on day 4 of month 7 at 09:05:03 gives
        /// "VeriReport_FIC-1_&lt;year&gt;_07_04_09_05_03". No extension is added here.
        /// </summary>
        private string CreatTxtFileName()
        {
            // Stays empty when the tag is null, so the name then has two underscores in a row
            // before the year: "VeriReport__".
            string sensor_unit = string.Empty;

            if (reportViewModel.Tag != null)
            {
                // Removing both leading and trailing whitespace keeps stray spaces around the tag
                // out of the file name. Spaces inside the tag are kept.
                sensor_unit = reportViewModel?.Tag.TrimEnd();
                sensor_unit = sensor_unit.TrimStart();
            }

            // The year uses "0000" and the other fields use "00", so for four-digit years every
            // time field has a fixed width. Names for the same tag then sort in time order as
            // plain text.
            return string.Format("VeriReport_{0}_{1}_{2}_{3}_{4}_{5}_{6}",
                                    sensor_unit,
                                    (DateTime.Now.Year).ToString("0000"),
                                    (DateTime.Now.Month).ToString("00"),
                                    (DateTime.Now.Day).ToString("00"),
                                    (DateTime.Now.Hour).ToString("00"),
                                    (DateTime.Now.Minute).ToString("00"),
                                    (DateTime.Now.Second).ToString("00"));
        }

        /*---------- Write Part ----------*/
        /// <summary>
        /// Writes the device configuration information.
        /// </summary>
        /// <param name="logger">The VerificationTool txt output logger.</param>
        private void WriteDeviceConfigInfo(VerificationToolTxtOutputLogger logger)
        {
            // Every row has the same shape as the header: name, value, and an ID that repeats the
            // name in parentheses. If any step throws, rows already written stay in the file and
            // the rest of the device block is skipped without notice.
            try
            {
                //write header information 20200216
                logger.Write("Name\tValue\tID");
                //Write Verification Report.
                logger.Write(this.ReportTitle());
                // The revision is read from the context, not the view model, so it matches the
                // revision already passed to the logger's Start.
                logger.Write(this.DeviceRevision());
                // Writes Integral or Remote depending on IsRemote. The same flag later decides
                // whether the remote-only rows in the results section are written.
                logger.Write(this.DeviceType());
                // The returned text can hold two rows joined by CR LF, so this single Write can
                // put two lines in the file.
                string ModelSuffixCode = this.ModelSuffixCode();
                logger.Write(ModelSuffixCode);
                //I/O Type
                logger.Write(GetStringtemValue(ReportTxtOutputString.Report_Label_IOType, reportViewModel.IOType));
                //Nominal Size
                string nominalSize = string.Empty;
                // Nominal Size is an object, so it is null-checked before Value and Unit are read.
                // Plain string properties such as IOType are passed straight through, because a
                // null string inside string interpolation becomes empty text.
                if (reportViewModel.NominalSize != null)
                {
                    // Value and unit are joined with no separator: Value "50" with Unit "mm" gives
                    // "50mm".
                    nominalSize = reportViewModel.NominalSize.Value + reportViewModel.NominalSize.Unit;
                }
                logger.Write(GetStringtemValue(ReportTxtOutputString.Report_Label_NominalSize, nominalSize));
                //Low MF
                string lowMF = string.Empty;
                // Only the Value member of LowHighMF1 is used; unlike Nominal Size, no unit is
                // appended.
                if (reportViewModel.LowHighMF1 != null)
                {
                    lowMF = reportViewModel.LowHighMF1.Value;
                }
                // The flag affects the label only. The value column is lowMF in both branches.
                if (this.isMFEDF)
                {
                    logger.Write(GetStringtemValue(ReportTxtOutputString.Report_Label_LowMF_EDF, lowMF));
                }
                else
                {
                    logger.Write(GetStringtemValue(ReportTxtOutputString.Report_Label_LowMF, lowMF));
                }
                //High MF
                string HightMF = string.Empty;
                // Same pattern as Low MF, using LowHighMF2: an empty value when the object is
                // null, otherwise its bare Value.
                if (reportViewModel.LowHighMF2 != null)
                {
                    HightMF = reportViewModel.LowHighMF2.Value;
                }
                // As with Low MF, only the label changes between the EDF and normal variants.
                if (this.isMFEDF)
                {
                    logger.Write(GetStringtemValue(ReportTxtOutputString.Report_Label_HighMF_EDF, HightMF));
                }
                else
                {
                    logger.Write(GetStringtemValue(ReportTxtOutputString.Report_Label_HighMF, HightMF));
                }
                //Zero
                string zero = string.Empty;
                // Zero is written as its bare Value with no unit, like the MF rows.
                if (reportViewModel.Zero != null)
                {
                    zero = reportViewModel.Zero.Value;
                }
                // Zero is followed by the three board revisions, tag, both serial numbers and
                // operation time. These are plain strings written directly, so a null one shows as
                // an empty value.
                logger.Write(GetStringtemValue(ReportTxtOutputString.Report_Label_Zero, zero));
                //Main Board Revision
                logger.Write(GetStringtemValue(ReportTxtOutputString.Report_Label_MainBoardRev, reportViewModel.MainBoardRevision));
                //Sensor Board Revision
                logger.Write(GetStringtemValue(ReportTxtOutputString.Report_Label_SensorBoardRev, reportViewModel.SensorBoardRevision));
                //Indicator Board Revision
                logger.Write(GetStringtemValue(ReportTxtOutputString.Report_Label_IndicatorBoardRev, reportViewModel.IndicatorBoardRevision));
                //Tag
                logger.Write(GetStringtemValue(ReportTxtOutputString.Report_Label_Tag, reportViewModel.Tag));
                //Serial No. (Transmitter)
                logger.Write(GetStringtemValue(ReportTxtOutputString.Report_Label_SerialNo_Transmitter, reportViewModel.SerialNoTransmitter));
                //Serial No. (Flow Sensor)
                logger.Write(GetStringtemValue(ReportTxtOutputString.Report_Label_SerialNo_FlowSensor, reportViewModel.SerialNoFlowSensor));
                //Operation Time
                logger.Write(GetStringtemValue(ReportTxtOutputString.Report_Label_OperationTime, reportViewModel.OperationTime));
                //PV Span
                string pvSpan = string.Empty;
                // PV Span, PV Damping and Velocity Check follow the Nominal Size pattern: empty
                // when the object is null, otherwise value and unit joined.
                if (reportViewModel.PVSpan != null)
                {
                    pvSpan = reportViewModel.PVSpan.Value + reportViewModel.PVSpan.Unit;
                }
                logger.Write(GetStringtemValue(ReportTxtOutputString.Report_Label_PVSpan, pvSpan));
                //PV Damping
                string pvDamping = string.Empty;
                if (reportViewModel.PVDamping != null)
                {
                    pvDamping = reportViewModel.PVDamping.Value + reportViewModel.PVDamping.Unit;
                }
                logger.Write(GetStringtemValue(ReportTxtOutputString.Report_Label_PVDamping, pvDamping));
                //Velocity Check
                string velocityCheck = string.Empty;
                if (reportViewModel.VelocityCheck != null)
                {
                    velocityCheck = reportViewModel.VelocityCheck.Value + reportViewModel.VelocityCheck.Unit;
                }
                // Velocity Check is the last row of the device block. Any rows from the results
                // section come directly after it.
                logger.Write(GetStringtemValue(ReportTxtOutputString.Report_Label_VelocityCheck, velocityCheck));
            }
            catch
            {
            }
        }

        /// <summary>
        /// Writes the verification result information.
        /// </summary>
        /// <param name="logger">The VerificationTool txt output logger.</param>
        private void WriteVerificationResultInfo(VerificationToolTxtOutputLogger logger)
        {
            // The whole results section shares one try block, so the first throw drops every later
            // row, including the test data lists at the end. Most objects below are read without a
            // null check, for example Circuit0 or the first ConnectionStatus entry.
            try
            {
                //Standard Verification : Circuit : Total Result
                var circuit = $"{ReportTxtOutputString.Report_Label_StandardVerification}:{ReportTxtOutputString.Report_Label_Circuit}:{ReportTxtOutputString.Report_Label_TotalResult}";
                // The label joins section names with ':', and the same label is repeated in
                // parentheses as the ID. Total Result rows take the view model's overall string
                // for that group.
                logger.Write($"{circuit}\t{reportViewModel.OverallCircuit}\t({circuit})");
                //Standard Verification : Circuit : Test Condition
                var testCondition = $"{ReportTxtOutputString.Report_Label_StandardVerification}:{ReportTxtOutputString.Report_Label_TestCondition}";
                // The value column here is a fixed label text, not a reading, so this row has the
                // same content in every report.
                logger.Write($"{testCondition}\t{ReportTxtOutputString.Report_Label_NoFlowFlow}\t({testCondition})");
                //Standard Verification : Circuit : Magnetic Circuit
                var magneticCircuit = $"{ReportTxtOutputString.Report_Label_StandardVerification}:{ReportTxtOutputString.Report_Label_MagneticCircuit}";
                // Circuit0, Circuit1 and Circuit2 map in that order to the magnetic, excitation
                // and calculation circuit rows.
                logger.Write($"{magneticCircuit}\t{reportViewModel.Circuit0.Value}\t({magneticCircuit})");
                //Standard Verification : Circuit : Excitation Circuit
                var excitationCircuit = $"{ReportTxtOutputString.Report_Label_StandardVerification}:{ReportTxtOutputString.Report_Label_ExcitationCircuit}";
                logger.Write($"{excitationCircuit}\t{reportViewModel.Circuit1.Value}\t({excitationCircuit})");
                //Standard Verification : Circuit : Calculation Circuit
                var calculationCircuit = $"{ReportTxtOutputString.Report_Label_StandardVerification}:{ReportTxtOutputString.Report_Label_CalculationCircuit}";
                logger.Write($"{calculationCircuit}\t{reportViewModel.Circuit2.Value}\t({calculationCircuit})");

                //Standard Verification : Device Status : Total Result
                var deviceStatus = $"{ReportTxtOutputString.Report_Label_StandardVerification}:{ReportTxtOutputString.Report_Label_DeviceStatus}:{ReportTxtOutputString.Report_Label_TotalResult}";
                // The device status group has a Total Result row from OverallDeviceStatus, then
                // Alarm Check from DeviceStatus0 and Alarm History from DeviceStatus1.
                logger.Write($"{deviceStatus}\t{reportViewModel.OverallDeviceStatus}\t({deviceStatus})");
                //Standard Verification : Device Status : Alarm Check
                var alarmCheck = $"{ReportTxtOutputString.Report_Label_StandardVerification}:{ReportTxtOutputString.Report_Label_DeviceStatus}:{ReportTxtOutputString.Report_Label_AlarmCheck}";
                logger.Write($"{alarmCheck}\t{reportViewModel.DeviceStatus0.Value}\t({alarmCheck})");
                //Standard Verification : Device Status : Alarm History
                var alarmHistory = $"{ReportTxtOutputString.Report_Label_StandardVerification}:{ReportTxtOutputString.Report_Label_DeviceStatus}:{ReportTxtOutputString.Report_Label_AlarmHistory}";
                logger.Write($"{alarmHistory}\t{reportViewModel.DeviceStatus1.Value}\t({alarmHistory})");

                //Standard Verification : Connection Status: Total Result
                var connetionStatus = $"{ReportTxtOutputString.Report_Label_StandardVerification}:{ReportTxtOutputString.Report_Label_ConnectionStatus}:{ReportTxtOutputString.Report_Label_TotalResult}";
                // Connection status follows the same pattern: the overall value first, then its
                // single detail row.
                logger.Write($"{connetionStatus}\t{reportViewModel.OverallConnectionStatus}\t({connetionStatus})");
                //Standard Verification : Connection Status: Cable Connection
                var cableConnection = $"{ReportTxtOutputString.Report_Label_StandardVerification}:{ReportTxtOutputString.Report_Label_ConnectionStatus}:{ReportTxtOutputString.Report_Label_CableConnection}";
                // Only the first ConnectionStatus entry is written. An empty collection throws
                // here and ends the section.
                logger.Write($"{cableConnection}\t{reportViewModel.ConnectionStatus[0].Value}\t({cableConnection})");
                //Standard Verification : Indicator B Check:Total Result
                var indicatorTotalResult = $"{ReportTxtOutputString.Report_Label_StandardVerification}:{ReportTxtOutputString.Report_Label_IndicatorBCheck}:{ReportTxtOutputString.Report_Label_TotalResult}";
                // The Indicator B Check group starts with its overall value. Indicator Status,
                // read from IndicatorBCheck0, is always written.
                logger.Write($"{indicatorTotalResult}\t{reportViewModel.OverallIndicatorBCheck}\t({indicatorTotalResult})");
                //Standard Verification : Indicator B Check:Indicator Status
                var indicatorStatus = $"{ReportTxtOutputString.Report_Label_StandardVerification}:{ReportTxtOutputString.Report_Label_IndicatorBCheck}:{ReportTxtOutputString.Report_Label_IndicatorStatus}";
                logger.Write($"{indicatorStatus}\t{reportViewModel.IndicatorBCheck0.Value}\t({indicatorStatus})");
                // When IsNoDisp is true the LCD Display row is left out, so the group has two rows
                // instead of three and every later row moves up one line.
                if (reportViewModel.IsNoDisp == false)
                {
                    //Standard Verification : Indicator B Check:LCD Display
                    var LCDDisplay = $"{ReportTxtOutputString.Report_Label_StandardVerification}:{ReportTxtOutputString.Report_Label_IndicatorBCheck}:{ReportTxtOutputString.Report_Label_LCDDisplay}";
                    logger.Write($"{LCDDisplay}\t{reportViewModel.IndicatorBCheck1.Value}\t({LCDDisplay})");
                }
                //Standard Verification : Physical Appearance:Total Result
                var physicalAppeance = $"{ReportTxtOutputString.Report_Label_StandardVerification}:{ReportTxtOutputString.Report_Label_PhysicalAppearance}:{ReportTxtOutputString.Report_Label_TotalResult}";
                // The physical appearance group has a total row, then Flow Sensor from
                // PhysicalAppearance0 and Transmitter from PhysicalAppearance1.
                logger.Write($"{physicalAppeance}\t{reportViewModel.OverallPhysicalAppearance}\t({physicalAppeance})");
                //Standard Verification : Physical Appearance:Flow Sensor
                var flowSensor = $"{ReportTxtOutputString.Report_Label_StandardVerification}:{ReportTxtOutputString.Report_Label_PhysicalAppearance}:{ReportTxtOutputString.Report_Label_FlowSensor}";
                logger.Write($"{flowSensor}\t{reportViewModel.PhysicalAppearance0.Value}\t({flowSensor})");
                //Standard Verification : Physical Appearance:Transmitter
                var transmitter = $"{ReportTxtOutputString.Report_Label_StandardVerification}:{ReportTxtOutputString.Report_Label_PhysicalAppearance}:{ReportTxtOutputString.Report_Label_Transmitter}";
                logger.Write($"{transmitter}\t{reportViewModel.PhysicalAppearance1.Value}\t({transmitter})");

                //Enhanced Verification : Analog OutputInfo
                if (reportViewModel.AO1IsValid || reportViewModel.AO2IsValid)
                {
                    // The outer test lets the block run when either channel is valid. Each channel
                    // is then written only if its own flag is set and all three of its points are
                    // non-null. A valid channel with a missing point therefore writes no rows at
                    // all, rather than a partial group.
                    if (reportViewModel.AO1IsValid && reportViewModel.AnalogOutputAO1_0 != null && reportViewModel.AnalogOutputAO1_1 != null && reportViewModel.AnalogOutputAO1_2 != null)
                    {
                        //Enhanced Verification:Analog Output:AO1:First Setting Value:Total Result
                        var analogOutputTotalResult = $"{ReportTxtOutputString.Report_Label_EnhancedVerification}:{ReportTxtOutputString.Report_Label_AnalogOutput}:{ReportTxtOutputString.Report_Label_AO1}:{reportViewModel.AnalogOutputAO1_0.SettingValue}:{ReportTxtOutputString.Report_Label_TotalResult}";
                        // The point's SettingValue becomes a segment of the label, which keeps the
                        // three points' labels distinct. The Total Result value is the
                        // channel-wide OverallAnalogOutputAO1.
                        logger.Write($"{analogOutputTotalResult}\t{reportViewModel.OverallAnalogOutputAO1}\t({analogOutputTotalResult})");
                        //Enhanced Verification:Analog Output:AO1:First Setting Value:Measured Value
                        var analogOutputMeasuredValue = $"{ReportTxtOutputString.Report_Label_EnhancedVerification}:{ReportTxtOutputString.Report_Label_AnalogOutput}:{ReportTxtOutputString.Report_Label_AO1}:{reportViewModel.AnalogOutputAO1_0.SettingValue}:{ReportTxtOutputString.Report_Label_MeasuredValue}";
                        // MeasuredValue and ErrorValue come from the point itself, so these two
                        // rows differ from point to point.
                        logger.Write($"{analogOutputMeasuredValue}\t{reportViewModel.AnalogOutputAO1_0.MeasuredValue}\t({analogOutputMeasuredValue})");
                        //Enhanced Verification:Analog Output:AO1:First Setting Value:Error
                        var analogOutputErrorValue = $"{ReportTxtOutputString.Report_Label_EnhancedVerification}:{ReportTxtOutputString.Report_Label_AnalogOutput}:{ReportTxtOutputString.Report_Label_AO1}:{reportViewModel.AnalogOutputAO1_0.SettingValue}:{ReportTxtOutputString.Report_Label_Error}";
                        logger.Write($"{analogOutputErrorValue}\t{reportViewModel.AnalogOutputAO1_0.ErrorValue}\t({analogOutputErrorValue})");

                        //Enhanced Verification:Analog Output:AO1:Second Setting Value:Total Result
                        var analogOutputTotalResult1 = $"{ReportTxtOutputString.Report_Label_EnhancedVerification}:{ReportTxtOutputString.Report_Label_AnalogOutput}:{ReportTxtOutputString.Report_Label_AO1}:{reportViewModel.AnalogOutputAO1_1.SettingValue}:{ReportTxtOutputString.Report_Label_TotalResult}";
                        // The second point repeats the same three-row pattern. Its Total Result
                        // again shows OverallAnalogOutputAO1, so that value appears three times in
                        // the file.
                        logger.Write($"{analogOutputTotalResult1}\t{reportViewModel.OverallAnalogOutputAO1}\t({analogOutputTotalResult1})");
                        //Enhanced Verification:Analog Output:AO1:Second Setting Value:Measured Value
                        var analogOutputMeasuredValue1 = $"{ReportTxtOutputString.Report_Label_EnhancedVerification}:{ReportTxtOutputString.Report_Label_AnalogOutput}:{ReportTxtOutputString.Report_Label_AO1}:{reportViewModel.AnalogOutputAO1_1.SettingValue}:{ReportTxtOutputString.Report_Label_MeasuredValue}";
                        logger.Write($"{analogOutputMeasuredValue1}\t{reportViewModel.AnalogOutputAO1_1.MeasuredValue}\t({analogOutputMeasuredValue1})");
                        //Enhanced Verification:Analog Output:AO1:Second Setting Value:Error
                        var analogOutputErrorValue1 = $"{ReportTxtOutputString.Report_Label_EnhancedVerification}:{ReportTxtOutputString.Report_Label_AnalogOutput}:{ReportTxtOutputString.Report_Label_AO1}:{reportViewModel.AnalogOutputAO1_1.SettingValue}:{ReportTxtOutputString.Report_Label_Error}";
                        logger.Write($"{analogOutputErrorValue1}\t{reportViewModel.AnalogOutputAO1_1.ErrorValue}\t({analogOutputErrorValue1})");

                        //Enhanced Verification:Analog Output:AO1:Third Setting Value:Total Result
                        var analogOutputTotalResult2 = $"{ReportTxtOutputString.Report_Label_EnhancedVerification}:{ReportTxtOutputString.Report_Label_AnalogOutput}:{ReportTxtOutputString.Report_Label_AO1}:{reportViewModel.AnalogOutputAO1_2.SettingValue}:{ReportTxtOutputString.Report_Label_TotalResult}";
                        // The third point completes AO1 with nine rows in all: three points with
                        // three rows each.
                        logger.Write($"{analogOutputTotalResult2}\t{reportViewModel.OverallAnalogOutputAO1}\t({analogOutputTotalResult2})");
                        //Enhanced Verification:Analog Output:AO1:Third Setting Value:Measured Value
                        var analogOutputMeasuredValue2 = $"{ReportTxtOutputString.Report_Label_EnhancedVerification}:{ReportTxtOutputString.Report_Label_AnalogOutput}:{ReportTxtOutputString.Report_Label_AO1}:{reportViewModel.AnalogOutputAO1_2.SettingValue}:{ReportTxtOutputString.Report_Label_MeasuredValue}";
                        logger.Write($"{analogOutputMeasuredValue2}\t{reportViewModel.AnalogOutputAO1_2.MeasuredValue}\t({analogOutputMeasuredValue2})");
                        //Enhanced Verification:Analog Output:AO1:Third Setting Value:Error
                        var analogOutputErrorValue2 = $"{ReportTxtOutputString.Report_Label_EnhancedVerification}:{ReportTxtOutputString.Report_Label_AnalogOutput}:{ReportTxtOutputString.Report_Label_AO1}:{reportViewModel.AnalogOutputAO1_2.SettingValue}:{ReportTxtOutputString.Report_Label_Error}";
                        logger.Write($"{analogOutputErrorValue2}\t{reportViewModel.AnalogOutputAO1_2.ErrorValue}\t({analogOutputErrorValue2})");
                    }


                    // AO2 mirrors AO1 with its own flag, points and overall value. It is checked
                    // separately, so AO2 rows can appear without any AO1 rows.
                    if (reportViewModel.AO2IsValid && reportViewModel.AnalogOutputAO2_0 != null && reportViewModel.AnalogOutputAO2_1 != null && reportViewModel.AnalogOutputAO2_2 != null)
                    {
                        //Enhanced Verification:Analog Output:AO2:First Setting Value:Total Result
                        var analogOutputTotalResult = $"{ReportTxtOutputString.Report_Label_EnhancedVerification}:{ReportTxtOutputString.Report_Label_AnalogOutput}:{ReportTxtOutputString.Report_Label_AO2}:{reportViewModel.AnalogOutputAO2_0.SettingValue}:{ReportTxtOutputString.Report_Label_TotalResult}";
                        // Uses OverallAnalogOutputAO2, which is repeated for each AO2 point just
                        // as the AO1 overall value is.
                        logger.Write($"{analogOutputTotalResult}\t{reportViewModel.OverallAnalogOutputAO2}\t({analogOutputTotalResult})");
                        //Enhanced Verification:Analog Output:AO2:First Setting Value:Measured Value
                        var analogOutputMeasuredValue = $"{ReportTxtOutputString.Report_Label_EnhancedVerification}:{ReportTxtOutputString.Report_Label_AnalogOutput}:{ReportTxtOutputString.Report_Label_AO2}:{reportViewModel.AnalogOutputAO2_0.SettingValue}:{ReportTxtOutputString.Report_Label_MeasuredValue}";
                        logger.Write($"{analogOutputMeasuredValue}\t{reportViewModel.AnalogOutputAO2_0.MeasuredValue}\t({analogOutputMeasuredValue})");
                        //Enhanced Verification:Analog Output:AO2:First Setting Value:Error
                        var analogOutputErrorValue = $"{ReportTxtOutputString.Report_Label_EnhancedVerification}:{ReportTxtOutputString.Report_Label_AnalogOutput}:{ReportTxtOutputString.Report_Label_AO2}:{reportViewModel.AnalogOutputAO2_0.SettingValue}:{ReportTxtOutputString.Report_Label_Error}";
                        logger.Write($"{analogOutputErrorValue}\t{reportViewModel.AnalogOutputAO2_0.ErrorValue}\t({analogOutputErrorValue})");

                        //Enhanced Verification:Analog Output:AO2:Second Setting Value:Total Result
                        var analogOutputTotalResult1 = $"{ReportTxtOutputString.Report_Label_EnhancedVerification}:{ReportTxtOutputString.Report_Label_AnalogOutput}:{ReportTxtOutputString.Report_Label_AO2}:{reportViewModel.AnalogOutputAO2_1.SettingValue}:{ReportTxtOutputString.Report_Label_TotalResult}";
                        logger.Write($"{analogOutputTotalResult1}\t{reportViewModel.OverallAnalogOutputAO2}\t({analogOutputTotalResult1})");
                        //Enhanced Verification:Analog Output:AO2:Second Setting Value:Measured Value
                        var analogOutputMeasuredValue1 = $"{ReportTxtOutputString.Report_Label_EnhancedVerification}:{ReportTxtOutputString.Report_Label_AnalogOutput}:{ReportTxtOutputString.Report_Label_AO2}:{reportViewModel.AnalogOutputAO2_1.SettingValue}:{ReportTxtOutputString.Report_Label_MeasuredValue}";
                        logger.Write($"{analogOutputMeasuredValue1}\t{reportViewModel.AnalogOutputAO2_1.MeasuredValue}\t({analogOutputMeasuredValue1})");
                        //Enhanced Verification:Analog Output:AO2:Second Setting Value:Error
                        var analogOutputErrorValue1 = $"{ReportTxtOutputString.Report_Label_EnhancedVerification}:{ReportTxtOutputString.Report_Label_AnalogOutput}:{ReportTxtOutputString.Report_Label_AO2}:{reportViewModel.AnalogOutputAO2_1.SettingValue}:{ReportTxtOutputString.Report_Label_Error}";
                        logger.Write($"{analogOutputErrorValue1}\t{reportViewModel.AnalogOutputAO2_1.ErrorValue}\t({analogOutputErrorValue1})");

                        //Enhanced Verification:Analog Output:AO2:Third Setting Value:Total Result
                        var analogOutputTotalResult2 = $"{ReportTxtOutputString.Report_Label_EnhancedVerification}:{ReportTxtOutputString.Report_Label_AnalogOutput}:{ReportTxtOutputString.Report_Label_AO2}:{reportViewModel.AnalogOutputAO2_2.SettingValue}:{ReportTxtOutputString.Report_Label_TotalResult}";
                        logger.Write($"{analogOutputTotalResult2}\t{reportViewModel.OverallAnalogOutputAO2}\t({analogOutputTotalResult2})");
                        //Enhanced Verification:Analog Output:AO2:Third Setting Value:Measured Value
                        var analogOutputMeasuredValue2 = $"{ReportTxtOutputString.Report_Label_EnhancedVerification}:{ReportTxtOutputString.Report_Label_AnalogOutput}:{ReportTxtOutputString.Report_Label_AO2}:{reportViewModel.AnalogOutputAO2_2.SettingValue}:{ReportTxtOutputString.Report_Label_MeasuredValue}";
                        logger.Write($"{analogOutputMeasuredValue2}\t{reportViewModel.AnalogOutputAO2_2.MeasuredValue}\t({analogOutputMeasuredValue2})");
                        //Enhanced Verification:Analog Output:AO2:Third Setting Value:Error
                        var analogOutputErrorValue2 = $"{ReportTxtOutputString.Report_Label_EnhancedVerification}:{ReportTxtOutputString.Report_Label_AnalogOutput}:{ReportTxtOutputString.Report_Label_AO2}:{reportViewModel.AnalogOutputAO2_2.SettingValue}:{ReportTxtOutputString.Report_Label_Error}";
                        logger.Write($"{analogOutputErrorValue2}\t{reportViewModel.AnalogOutputAO2_2.ErrorValue}\t({analogOutputErrorValue2})");
                    }

                }


                //Enhanced Verification : Pulse OutputInfo
                if (reportViewModel.PO1IsValid || reportViewModel.PO2IsValid)
                {
                    // A pulse channel is written only when its flag is set and its list has at
                    // least one entry. Only element 0 is read; any further entries are not
                    // written.
                    if (reportViewModel.PO1IsValid && (reportViewModel.PulseOutputPO1 != null) && (reportViewModel.PulseOutputPO1.Count > 0))
                    {
                        //Enhanced Verification:Pulse Output:PO1:Result
                        var pulseOutput = $"{ReportTxtOutputString.Report_Label_EnhancedVerification}:{ReportTxtOutputString.Report_Label_PulseOutput}:{ReportTxtOutputString.Report_Label_PO1}:{ReportTxtOutputString.Report_Label_Result}";
                        // The Result row uses the channel's overall value. The Setting, Measured
                        // and Error rows read PulseOutputPO1[0].
                        logger.Write($"{pulseOutput}\t{reportViewModel.OverallPulseOutputPO1}\t({pulseOutput})");
                        //Enhanced Verification:Pulse Output:PO1:Setting Value
                        var pulseOutputSetting = $"{ReportTxtOutputString.Report_Label_EnhancedVerification}:{ReportTxtOutputString.Report_Label_PulseOutput}:{ReportTxtOutputString.Report_Label_PO1}:{ReportTxtOutputString.Report_Label_SettingValue}";
                        logger.Write($"{pulseOutputSetting}\t{reportViewModel.PulseOutputPO1[0].SettingValue}\t({pulseOutputSetting})");
                        //Enhanced Verification:Pulse Output:PO1:Measured Value
                        var pulseOutputMeasured = $"{ReportTxtOutputString.Report_Label_EnhancedVerification}:{ReportTxtOutputString.Report_Label_PulseOutput}:{ReportTxtOutputString.Report_Label_PO1}:{ReportTxtOutputString.Report_Label_MeasuredValue}";
                        logger.Write($"{pulseOutputMeasured}\t{reportViewModel.PulseOutputPO1[0].MeasuredValue}\t({pulseOutputMeasured})");
                        //Enhanced Verification:Pulse Output:PO1:Error
                        var pulseOutputError = $"{ReportTxtOutputString.Report_Label_EnhancedVerification}:{ReportTxtOutputString.Report_Label_PulseOutput}:{ReportTxtOutputString.Report_Label_PO1}:{ReportTxtOutputString.Report_Label_Error}";
                        logger.Write($"{pulseOutputError}\t{reportViewModel.PulseOutputPO1[0].ErrorValue}\t({pulseOutputError})");
                    }

                    // PO2 is checked and written separately from PO1, using the same four-row
                    // layout.
                    if (reportViewModel.PO2IsValid && (reportViewModel.PulseOutputPO2 != null) && (reportViewModel.PulseOutputPO2.Count > 0))
                    {
                        //Enhanced Verification:Pulse Output:PO2:Result
                        var pulseOutput = $"{ReportTxtOutputString.Report_Label_EnhancedVerification}:{ReportTxtOutputString.Report_Label_PulseOutput}:{ReportTxtOutputString.Report_Label_PO2}:{ReportTxtOutputString.Report_Label_Result}";
                        logger.Write($"{pulseOutput}\t{reportViewModel.OverallPulseOutputPO2}\t({pulseOutput})");
                        //Enhanced Verification:Pulse Output:PO2:Setting Value
                        var pulseOutputSetting = $"{ReportTxtOutputString.Report_Label_EnhancedVerification}:{ReportTxtOutputString.Report_Label_PulseOutput}:{ReportTxtOutputString.Report_Label_PO2}:{ReportTxtOutputString.Report_Label_SettingValue}";
                        logger.Write($"{pulseOutputSetting}\t{reportViewModel.PulseOutputPO2[0].SettingValue}\t({pulseOutputSetting})");
                        //Enhanced Verification:Pulse Output:PO2:Measured Value
                        var pulseOutputMeasured = $"{ReportTxtOutputString.Report_Label_EnhancedVerification}:{ReportTxtOutputString.Report_Label_PulseOutput}:{ReportTxtOutputString.Report_Label_PO2}:{ReportTxtOutputString.Report_Label_MeasuredValue}";
                        logger.Write($"{pulseOutputMeasured}\t{reportViewModel.PulseOutputPO2[0].MeasuredValue}\t({pulseOutputMeasured})");
                        //Enhanced Verification:Pulse Output:PO2:Error
                        var pulseOutputError = $"{ReportTxtOutputString.Report_Label_EnhancedVerification}:{ReportTxtOutputString.Report_Label_PulseOutput}:{ReportTxtOutputString.Report_Label_PO2}:{ReportTxtOutputString.Report_Label_Error}";
                        logger.Write($"{pulseOutputError}\t{reportViewModel.PulseOutputPO2[0].ErrorValue}\t({pulseOutputError})");
                    }
                }


                //Enhanced Verification : Analog Input Info
                if (reportViewModel.AIIsValid && reportViewModel.AIIsValid && (reportViewModel.AnalogInput != null) && (reportViewModel.AnalogInput.Count > 0))
                {
                    //Enhanced Verification:Analog Input:Result
                    var analogInput = $"{ReportTxtOutputString.Report_Label_EnhancedVerification}:{ReportTxtOutputString.Report_Label_AnalogInput}:{ReportTxtOutputString.Report_Label_Result}";
                    // This group appears only when AIIsValid is set and AnalogInput has an entry.
                    // Like the pulse outputs, only element 0 is written.
                    logger.Write($"{analogInput}\t{reportViewModel.OverallAnalogInput}\t({analogInput})");
                    //Enhanced Verification:Analog Input:Input Value
                    var analogInputValue = $"{ReportTxtOutputString.Report_Label_EnhancedVerification}:{ReportTxtOutputString.Report_Label_AnalogInput}:{ReportTxtOutputString.Report_Label_InputValue}";
                    // The Input Value row shows element 0's SettingValue.
                    logger.Write($"{analogInputValue}\t{reportViewModel.AnalogInput[0].SettingValue}\t({analogInputValue})");
                    //Enhanced Verification:Analog Input:Measured Value
                    var analogInputMeasured = $"{ReportTxtOutputString.Report_Label_EnhancedVerification}:{ReportTxtOutputString.Report_Label_AnalogInput}:{ReportTxtOutputString.Report_Label_MeasuredValue}";
                    logger.Write($"{analogInputMeasured}\t{reportViewModel.AnalogInput[0].MeasuredValue}\t({analogInputMeasured})");
                    //Enhanced Verification:Analog Input:Error
                    var analogInputError = $"{ReportTxtOutputString.Report_Label_EnhancedVerification}:{ReportTxtOutputString.Report_Label_AnalogInput}:{ReportTxtOutputString.Report_Label_Error}";
                    logger.Write($"{analogInputError}\t{reportViewModel.AnalogInput[0].ErrorValue}\t({analogInputError})");
                }

                //remote 
                if (reportViewModel.IsRemote)
                {
                    // Runs only for remote devices. The list's count decides whether the
                    // transmitter rows appear, but the rows themselves read the five separate
                    // properties TransmitterAO1_0 to TransmitterAO1_4.
                    if (reportViewModel.TransmitterAO1 != null && reportViewModel.TransmitterAO1.Count > 0)
                    {
                        //Enhanced Verification:Transmitter:Result
                        var transmitterResult = $"{ReportTxtOutputString.Report_Label_EnhancedVerification}:{ReportTxtOutputString.Report_Label_Transmitter}:{ReportTxtOutputString.Report_Label_TotalResult}";
                        // A single Total Result row from OverallTransmitterAO1 covers all five
                        // points.
                        logger.Write($"{transmitterResult}\t{reportViewModel.OverallTransmitterAO1}\t({transmitterResult})");
                        //Enhanced Verification:Transmitter:Setting Value(0%)
                        var transmitterSetting0 = $"{ReportTxtOutputString.Report_Label_EnhancedVerification}:{ReportTxtOutputString.Report_Label_Transmitter}:{ReportTxtOutputString.Report_Label_SettingValue}(0%)";
                        // The percentage is added to the label as literal text. TransmitterAO1_0
                        // is the 0% point, _1 is 25%, _2 is 50%, _3 is 75% and _4 is 100%.
                        logger.Write($"{transmitterSetting0}\t{reportViewModel.TransmitterAO1_0.SettingValue}\t({transmitterSetting0})");
                        //Enhanced Verification:Transmitter:Measured Value(0%)
                        var transmitterMeasured0 = $"{ReportTxtOutputString.Report_Label_EnhancedVerification}:{ReportTxtOutputString.Report_Label_Transmitter}:{ReportTxtOutputString.Report_Label_MeasuredValue}(0%)";
                        logger.Write($"{transmitterMeasured0}\t{reportViewModel.TransmitterAO1_0.MeasuredValue}\t({transmitterMeasured0})");
                        //Enhanced Verification:Transmitter:Error(0%)
                        var transmitterError0 = $"{ReportTxtOutputString.Report_Label_EnhancedVerification}:{ReportTxtOutputString.Report_Label_Transmitter}:{ReportTxtOutputString.Report_Label_Error}(0%)";
                        logger.Write($"{transmitterError0}\t{reportViewModel.TransmitterAO1_0.ErrorValue}\t({transmitterError0})");

                        //Enhanced Verification:Transmitter:Setting Value(25%)
                        var transmitterSetting1 = $"{ReportTxtOutputString.Report_Label_EnhancedVerification}:{ReportTxtOutputString.Report_Label_Transmitter}:{ReportTxtOutputString.Report_Label_SettingValue}(25%)";
                        // The 25% point repeats the Setting, Measured and Error pattern of the 0%
                        // point, reading TransmitterAO1_1.
                        logger.Write($"{transmitterSetting1}\t{reportViewModel.TransmitterAO1_1.SettingValue}\t({transmitterSetting1})");
                        //Enhanced Verification:Transmitter:Measured Value(25%)
                        var transmitterMeasured1 = $"{ReportTxtOutputString.Report_Label_EnhancedVerification}:{ReportTxtOutputString.Report_Label_Transmitter}:{ReportTxtOutputString.Report_Label_MeasuredValue}(25%)";
                        logger.Write($"{transmitterMeasured1}\t{reportViewModel.TransmitterAO1_1.MeasuredValue}\t({transmitterMeasured1})");
                        //Enhanced Verification:Transmitter:Error(25%)
                        var transmitterError1 = $"{ReportTxtOutputString.Report_Label_EnhancedVerification}:{ReportTxtOutputString.Report_Label_Transmitter}:{ReportTxtOutputString.Report_Label_Error}(25%)";
                        logger.Write($"{transmitterError1}\t{reportViewModel.TransmitterAO1_1.ErrorValue}\t({transmitterError1})");

                        //Enhanced Verification:Transmitter:Setting Value(50%)
                        var transmitterSetting2 = $"{ReportTxtOutputString.Report_Label_EnhancedVerification}:{ReportTxtOutputString.Report_Label_Transmitter}:{ReportTxtOutputString.Report_Label_SettingValue}(50%)";
                        // The 50% point reads TransmitterAO1_2.
                        logger.Write($"{transmitterSetting2}\t{reportViewModel.TransmitterAO1_2.SettingValue}\t({transmitterSetting2})");
                        //Enhanced Verification:Transmitter:Measured Value(50%)
                        var transmitterMeasured2 = $"{ReportTxtOutputString.Report_Label_EnhancedVerification}:{ReportTxtOutputString.Report_Label_Transmitter}:{ReportTxtOutputString.Report_Label_MeasuredValue}(50%)";
                        logger.Write($"{transmitterMeasured2}\t{reportViewModel.TransmitterAO1_2.MeasuredValue}\t({transmitterMeasured2})");
                        //Enhanced Verification:Transmitter:Error(50%)
                        var transmitterError2 = $"{ReportTxtOutputString.Report_Label_EnhancedVerification}:{ReportTxtOutputString.Report_Label_Transmitter}:{ReportTxtOutputString.Report_Label_Error}(50%)";
                        logger.Write($"{transmitterError2}\t{reportViewModel.TransmitterAO1_2.ErrorValue}\t({transmitterError2})");

                        //Enhanced Verification:Transmitter:Setting Value(75%)
                        var transmitterSetting3 = $"{ReportTxtOutputString.Report_Label_EnhancedVerification}:{ReportTxtOutputString.Report_Label_Transmitter}:{ReportTxtOutputString.Report_Label_SettingValue}(75%)";
                        // The 75% point reads TransmitterAO1_3.
                        logger.Write($"{transmitterSetting3}\t{reportViewModel.TransmitterAO1_3.SettingValue}\t({transmitterSetting3})");
                        //Enhanced Verification:Transmitter:Measured Value(75%)
                        var transmitterMeasured3 = $"{ReportTxtOutputString.Report_Label_EnhancedVerification}:{ReportTxtOutputString.Report_Label_Transmitter}:{ReportTxtOutputString.Report_Label_MeasuredValue}(75%)";
                        logger.Write($"{transmitterMeasured3}\t{reportViewModel.TransmitterAO1_3.MeasuredValue}\t({transmitterMeasured3})");
                        //Enhanced Verification:Transmitter:Error(75%)
                        var transmitterError3 = $"{ReportTxtOutputString.Report_Label_EnhancedVerification}:{ReportTxtOutputString.Report_Label_Transmitter}:{ReportTxtOutputString.Report_Label_Error}(75%)";
                        logger.Write($"{transmitterError3}\t{reportViewModel.TransmitterAO1_3.ErrorValue}\t({transmitterError3})");

                        //Enhanced Verification:Transmitter:Setting Value(100%)
                        var transmitterSetting4 = $"{ReportTxtOutputString.Report_Label_EnhancedVerification}:{ReportTxtOutputString.Report_Label_Transmitter}:{ReportTxtOutputString.Report_Label_SettingValue}(100%)";
                        // The 100% point reads TransmitterAO1_4, which ends the fifteen point
                        // rows.
                        logger.Write($"{transmitterSetting4}\t{reportViewModel.TransmitterAO1_4.SettingValue}\t({transmitterSetting4})");
                        //Enhanced Verification:Transmitter:Measured Value(100%)
                        var transmitterMeasured4 = $"{ReportTxtOutputString.Report_Label_EnhancedVerification}:{ReportTxtOutputString.Report_Label_Transmitter}:{ReportTxtOutputString.Report_Label_MeasuredValue}(100%)";
                        logger.Write($"{transmitterMeasured4}\t{reportViewModel.TransmitterAO1_4.MeasuredValue}\t({transmitterMeasured4})");
                        //Enhanced Verification:Transmitter:Error(100%)
                        var transmitterError4 = $"{ReportTxtOutputString.Report_Label_EnhancedVerification}:{ReportTxtOutputString.Report_Label_Transmitter}:{ReportTxtOutputString.Report_Label_Error}(100%)";
                        logger.Write($"{transmitterError4}\t{reportViewModel.TransmitterAO1_4.ErrorValue}\t({transmitterError4})");
                    }

                    //Enhanced Verification : Insulation Resistance Info
                    //Enhanced Verification:Insulation Resistance:EX1-C:Total Result
                    var insulationRes = $"{ReportTxtOutputString.Report_Label_EnhancedVerification}:{ReportTxtOutputString.Report_Label_InsulationResistance}:{ReportTxtOutputString.Report_Label_EX1C}:{ReportTxtOutputString.Report_Label_TotalResult}";
                    // The insulation resistance rows are written for every remote device, outside
                    // the transmitter count check. EX1-C, A-C and B-C each get a Total Result row
                    // from their overall property and a Measured Value row from
                    // InsulationResistance0, 1 and 2 respectively.
                    logger.Write($"{insulationRes}\t{reportViewModel.OverallInsulationResistanceEX1C}\t({insulationRes})");
                    //Enhanced Verification:Insulation Resistance:EX1-C:Measured Value
                    var insulationResMeasured = $"{ReportTxtOutputString.Report_Label_EnhancedVerification}:{ReportTxtOutputString.Report_Label_InsulationResistance}:{ReportTxtOutputString.Report_Label_EX1C}:{ReportTxtOutputString.Report_Label_MeasuredValue}";
                    logger.Write($"{insulationResMeasured}\t{reportViewModel.InsulationResistance0.MeasuredValue}\t({insulationResMeasured})");
                    //Enhanced Verification:Insulation Resistance:A-C:Total Result
                    var acTotalResult = $"{ReportTxtOutputString.Report_Label_EnhancedVerification}:{ReportTxtOutputString.Report_Label_InsulationResistance}:{ReportTxtOutputString.Report_Label_A_C}:{ReportTxtOutputString.Report_Label_TotalResult}";
                    // The A-C pair reads OverallInsulationResistanceAC and InsulationResistance1.
                    logger.Write($"{acTotalResult}\t{reportViewModel.OverallInsulationResistanceAC}\t({acTotalResult})");
                    //Enhanced Verification:Insulation Resistance:A-C:Measured Value
                    var acMeasured = $"{ReportTxtOutputString.Report_Label_EnhancedVerification}:{ReportTxtOutputString.Report_Label_InsulationResistance}:{ReportTxtOutputString.Report_Label_A_C}:{ReportTxtOutputString.Report_Label_MeasuredValue}";
                    logger.Write($"{acMeasured}\t{reportViewModel.InsulationResistance1.MeasuredValue}\t({acMeasured})");
                    //Enhanced Verification:Insulation Resistance:B-C:Total Result
                    var bcTotalResult = $"{ReportTxtOutputString.Report_Label_EnhancedVerification}:{ReportTxtOutputString.Report_Label_InsulationResistance}:{ReportTxtOutputString.Report_Label_B_C}:{ReportTxtOutputString.Report_Label_TotalResult}";
                    // The B-C pair reads OverallInsulationResistanceBC and InsulationResistance2.
                    logger.Write($"{bcTotalResult}\t{reportViewModel.OverallInsulationResistanceBC}\t({bcTotalResult})");
                    //Enhanced Verification:Insulation Resistance:B-C:Measured Value
                    var bcMeasured = $"{ReportTxtOutputString.Report_Label_EnhancedVerification}:{ReportTxtOutputString.Report_Label_InsulationResistance}:{ReportTxtOutputString.Report_Label_B_C}:{ReportTxtOutputString.Report_Label_MeasuredValue}";
                    logger.Write($"{bcMeasured}\t{reportViewModel.InsulationResistance2.MeasuredValue}\t({bcMeasured})");
                }

                //Test Data
                if (reportViewModel.StanadVFTestDate.Count > 0)
                {
                    //Test Data:Standard Verification:xxx
                    foreach (VerificationItem item in reportViewModel.StanadVFTestDate)
                    {
                        // Each standard test item becomes one row whose label ends with item.Name.
                        // Rows follow the list's order. Count is read without a null check, so a
                        // null list throws here and skips the enhanced list as well.
                        var testdataStandardVerification = ReportTxtOutputString.Report_Label_DetailOfTestDate + ":" + ReportTxtOutputString.Report_Label_StandardVerification + ":" + item.Name;
                        // Adding the char values to a string joins them as text. The row has the
                        // same name, tab, value, tab, (name) shape as the interpolated rows.
                        logger.Write(testdataStandardVerification + '\t' + item.Value + '\t' + '(' + testdataStandardVerification + ')');
                    }
                }

                // The enhanced list is handled exactly like the standard list. It is skipped when
                // empty, and both lists may be empty.
                if (reportViewModel.EnhancedVFTestDate.Count > 0)
                {
                    //Test Data:Enhanced Verification:xxx
                    foreach (VerificationItem item in reportViewModel.EnhancedVFTestDate)
                    {
                        // Items from both lists can share a Name without clashing in the file,
                        // because the middle segment tells standard and enhanced apart.
                        var testdataEnhancedVerification = ReportTxtOutputString.Report_Label_DetailOfTestDate + ":" + ReportTxtOutputString.Report_Label_EnhancedVerification + ":" + item.Name;
                        logger.Write(testdataEnhancedVerification + '\t' + item.Value + '\t' + '(' + testdataEnhancedVerification + ')');
                    }
                }

            }
            catch
            {
            }
        }

        /// <summary>
        /// Writes the overall status information.
        /// </summary>
        /// <param name="logger">The VerificationTool txt output logger.</param>
        private void WriteOverallStatusInfo(VerificationToolTxtOutputLogger logger)
        {
            // Exactly two rows, the overall result and the message, both plain strings from the
            // view model. A throw here does not stop the comment section, which runs next.
            try
            {
                //Overall Status:Result
                var overalStatusResult = $"{ReportTxtOutputString.Report_Label_OverallStatus}:{ReportTxtOutputString.Report_Label_Result}";
                // A null result string interpolates as empty, so the row is still written with an
                // empty value.
                logger.Write($"{overalStatusResult}\t{reportViewModel.OverallStatusResult}\t({overalStatusResult})");
                //Overall Status:Message
                var overalStatusMessage = $"{ReportTxtOutputString.Report_Label_OverallStatus}:{ReportTxtOutputString.Resport_Label_Messgae}";
                // The message is written on a single row. If the message contains tabs or line
                // breaks, they go into the file unchanged.
                logger.Write($"{overalStatusMessage}\t{reportViewModel.OverallStatusMessage}\t({overalStatusMessage})");
            }
            catch
            {
            }
        }

        /// <summary>
        /// Writes the user comment information.
        /// </summary>
        /// <param name="logger">The VerificationTool txt output logger.</param>
        private void WriteUserCommentInfo(VerificationToolTxtOutputLogger logger)
        {
            // The user section writes exactly three rows: comments, date and drawer, in that
            // order. These are the last rows before the logger is stopped.
            try
            {
                //Comments
                string comments = string.Empty;
                // A null value becomes an empty value column, which is also what interpolating a
                // null would give. A null field and an empty field therefore look identical in the
                // file.
                if (reportViewModel.ReportComments != null)
                {
                    comments = reportViewModel.ReportComments;
                }
                // The comment text goes into the value column as it is, so any line breaks or tabs
                // in it also go into the file unchanged.
                logger.Write($"{ReportTxtOutputString.Resport_Label_Comments}\t{comments}\t({ReportTxtOutputString.Resport_Label_Comments})");
                //Date
                string date = string.Empty;
                // ReportDateStr is used as already formatted; no date formatting is done here.
                if (reportViewModel.ReportDateStr != null)
                {
                    date = reportViewModel.ReportDateStr;
                }
                logger.Write($"{ReportTxtOutputString.Report_Label_Date}\t{date}\t({ReportTxtOutputString.Report_Label_Date})");
                //Drawer
                string drawer = string.Empty;
                // Drawer follows the same null-to-empty rule as the two rows before it.
                if (reportViewModel.Drawer != null)
                {
                    drawer = reportViewModel.Drawer;
                }
                logger.Write($"{ReportTxtOutputString.Report_Label_Drawer}\t{drawer}\t({ReportTxtOutputString.Report_Label_Drawer})");
            }
            catch
            {
            }
        }

        /*---------- Txt Title Device Infoomation Part ----------*/
        private string ReportTitle()
        {
            // The title row keeps the three-column shape: the title label, the header text as the
            // value, and the label again in parentheses.
            return string.Format("{0}\t{1}\t({2})",
                                    ReportTxtOutputString.Report_Lable_Title,
                                    ReportTxtOutputString.Report_Header,
                                    ReportTxtOutputString.Report_Lable_Title);
        }

        /// <summary>
        /// Builds the revision row from the context's DeviceRev, the same value given to the
        /// logger's Start.
        /// </summary>
        private string DeviceRevision()
        {
            return string.Format("{0}\t{1}\t({2})",
                                    ReportTxtOutputString.Report_Lable_Device_Version,
                                    vfContext.DeviceInfo.TypeInfo.DeviceRev,
                                    ReportTxtOutputString.Report_Lable_Device_Version);
        }

        /// <summary>
        /// Chooses the device type text from IsRemote, because that flag also controls the
        /// remote-only results rows.
        /// </summary>
        private string DeviceType()
        {
            // Integral is the default. Only IsRemote being true changes the text to Remote.
            string deviceType = ReportTxtOutputString.Report_Label_Integral;
            if (reportViewModel.IsRemote)
            {
                deviceType = ReportTxtOutputString.Report_Label_Remote;
            }
            return string.Format("{0}\t{1}\t({2})",
                                    ReportTxtOutputString.Report_Lable_Device_Type,
                                    deviceType,
                                    ReportTxtOutputString.Report_Lable_Device_Type);
        }

        /// <summary>
        /// Builds one or two model suffix code rows. With items A and B it returns a transmitter
        /// row for A, then CR LF, then a flow sensor row for B. With only A it returns the
        /// transmitter row followed by CR LF. With no items it returns a transmitter row with an
        /// empty value.
        /// </summary>
        private string ModelSuffixCode()
        {
            string modelcode = string.Empty;

            // Count is read without a null check. A null list throws inside
            // WriteDeviceConfigInfo's try, which ends the device block before the I/O Type row.
            if (reportViewModel.ModelSuffixCode.Count > 0)
            {
                // Counts the items visited. Item 0 maps to the transmitter code and item 1 to the
                // flow sensor code; from the third item on, the loop keeps running but adds
                // nothing.
                int coutfor = 0;
                foreach (VerificationItem item in reportViewModel.ModelSuffixCode)
                {
                    if (coutfor == 0)
                    {
                        // The trailing CR LF separates this row from a flow sensor row that may
                        // follow. With a single item, the returned text still ends with it.
                        modelcode += $"{ReportTxtOutputString.Report_Label_MSCode_Transmitter}\t{item.Value}\t({ReportTxtOutputString.Report_Label_MSCode_Transmitter})\r\n";
                    }
                    if (coutfor == 1)
                    {
                        // No line break is appended after the flow sensor row, so the text ends
                        // right after its closing parenthesis.
                        modelcode += $"{ReportTxtOutputString.Report_Label_MSCode_FlowSensor}\t{item.Value}\t({ReportTxtOutputString.Report_Label_MSCode_FlowSensor})";
                    }
                    coutfor += 1;
                }

            }
            else
            {
                // An empty list still produces the transmitter row with an empty value, so that
                // row always appears. No flow sensor row is written in this case.
                modelcode += $"{ReportTxtOutputString.Report_Label_MSCode_Transmitter}\t{string.Empty}\t({ReportTxtOutputString.Report_Label_MSCode_Transmitter})";
            }


            // The text is passed to a single logger.Write call by WriteDeviceConfigInfo, including
            // any CR LF it contains.
            return modelcode;
        }

        /*---------- Get String ----------*/

        private string GetStringtemValue(string strNAame, string strValue)
        {
            //new Style Output
            return $"{strNAame}\t{strValue}\t({strNAame})";
        }

        #endregion

    }
}
