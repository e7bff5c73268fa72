using System;

namespace Welbetor.IA.VerificationTool.UI.Model
{
    /// <summary>
    /// This class is used to sotre strings of txt file report output.
    /// </summary>
    public static class ReportTxtOutputString
    {
        /// <summary>
        /// Txt file report header.
        /// </summary>
        public static string Report_Header = "ADMAG Verification Report";

        /// <summary>
        /// Report lable title.
        /// </summary>
        public static string Report_Lable_Title = "Title";

        /// <summary>
        /// Report lable device version.
        /// </summary>
        public static string Report_Lable_Device_Version = "Version";

        /// <summary>
        /// Report lable device type.
        /// </summary>
        public static string Report_Lable_Device_Type = "Device Type";

        /// <summary>
        /// Report lable A-C.
        /// </summary>
        public static string Report_Label_A_C = "A-C";

        /// <summary>
        /// Report lable alarm check.
        /// </summary>
        public static string Report_Label_AlarmCheck = "Alarm Check";

        /// <summary>
        /// Report lable alarm history.
        /// </summary>
        public static string Report_Label_AlarmHistory = "Alarm History";

        /// <summary>
        /// Report lable analog input.
        /// </summary>
        public static string Report_Label_AnalogInput = "Analog Input";

        /// <summary>
        /// Report lable analog output.
        /// </summary>
        public static string Report_Label_AnalogOutput = "Analog Output";

        /// <summary>
        /// Report lable AO1.
        /// </summary>
        public static string Report_Label_AO1 = "AO1";

        /// <summary>
        /// Report lable AO2.
        /// </summary>
        public static string Report_Label_AO2 = "AO2";

        /// <summary>
        /// Report lable B-C.
        /// </summary>
        public static string Report_Label_B_C = "B-C";

        /// <summary>
        /// Report lable cable connection.
        /// </summary>
        public static string Report_Label_CableConnection = "Cable Connection";

        /// <summary>
        /// Report lable calculation circuit.
        /// </summary>
        public static string Report_Label_CalculationCircuit = "Calculation Circuit";

        /// <summary>
        /// Report lable circuit.
        /// </summary>
        public static string Report_Label_Circuit = "Circuit";

        /// <summary>
        /// Report lable circuit flow.
        /// </summary>
        public static string Report_Label_Circuit_Flow = "Circuit(Flow)";

        /// <summary>
        /// Report lable no flow.
        /// </summary>
        public static string Report_Label_Circuit_NoFlow = "Circuit(No Flow)";

        /// <summary>
        /// Report lable coil.
        /// </summary>
        public static string Report_Label_Coil = "Coil";

        /// <summary>
        /// Report lable connection status.
        /// </summary>
        public static string Report_Label_ConnectionStatus = "Connection Status";

        /// <summary>
        /// Report lable date.
        /// </summary>
        public static string Report_Label_Date = "Date";

        /// <summary>
        /// Report lable date.
        /// </summary>
        public static string Report_Label_DateofTest = "Date of Test";

        /// <summary>
        /// Report lable date.
        /// </summary>
        public static string Report_Label_DetailOfTestDate = "Detail of test date";

        /// <summary>
        /// Report lable device status.
        /// </summary>
        public static string Report_Label_DeviceStatus = "Device Status";

        /// <summary>
        /// Report lable drawer.
        /// </summary>
        public static string Report_Label_Drawer = "Drawer";

        /// <summary>
        /// Report lable enhanced verification.
        /// </summary>
        public static string Report_Label_EnhancedVerification = "Enhanced Verification";

        /// <summary>
        /// Report lable error.
        /// </summary>
        public static string Report_Label_Error = "Error";

        /// <summary>
        /// Report lable EX1-C.
        /// </summary>
        public static string Report_Label_EX1C = "EX1-C";

        /// <summary>
        /// Report lable exciting circuit.
        /// </summary>
        public static string Report_Label_ExcitationCircuit = "Excitation Circuit";

        /// <summary>
        /// Report lable Flow.
        /// </summary>
        public static string Report_Label_Flow = "Flow";

        /// <summary>
        /// Report lable flow sensor.
        /// </summary>
        public static string Report_Label_FlowSensor = "Flow Sensor";

        /// <summary>
        /// Report lable high MF.
        /// </summary>
        public static string Report_Label_HighMF = "High MF";

        /// <summary>
        /// Report lable high MF (EDF).
        /// </summary>
        public static string Report_Label_HighMF_EDF = "High MF(EDF)";

        /// <summary>
        /// Report lable indicator / B check.
        /// </summary>
        public static string Report_Label_IndicatorBCheck = "Indicator/B Check";

        /// <summary>
        /// Report lable indicator board .
        /// </summary>
        public static string Report_Label_IndicatorBoardRev = "Indicator Board Rev";

        /// <summary>
        /// Report lable indicator status.
        /// </summary>
        public static string Report_Label_IndicatorStatus = "IndicatorStatus";

        /// <summary>
        /// Report lable input value.
        /// </summary>
        public static string Report_Label_InputValue = "Input Value";

        /// <summary>
        /// Report lable insulation resistance.
        /// </summary>
        public static string Report_Label_InsulationResistance = "Insulation Resistance";

        /// <summary>
        /// Report lable insulation resistance coil.
        /// </summary>
        public static string Report_Label_InsulationResistance_Coil = "Insulation Resistance (Coil)";

        /// <summary>
        /// Report lable insulation resistance signal.
        /// </summary>
        public static string Report_Label_InsulationResistance_Signal = "Insulation Resistance (Signal)";

        /// <summary>
        /// Report lable integral.
        /// </summary>
        public static string Report_Label_Integral = "Integral";

        /// <summary>
        /// Report lable IO type.
        /// </summary>
        public static string Report_Label_IOType = "IO Type";

        /// <summary>
        /// Report lable item.
        /// </summary>
        public static string Report_Label_Item = "Item";

        /// <summary>
        /// Report lable LCD display.
        /// </summary>
        public static string Report_Label_LCDDisplay = "LCD display";

        /// <summary>
        /// Report lable Legend symbols.
        /// </summary>
        public static string Report_Label_LegendSymbols = "legend symbols";

        /// <summary>
        /// Report lable low MF.
        /// </summary>
        public static string Report_Label_LowMF = "Low MF";

        /// <summary>
        /// Report lable low MF(EDF).
        /// </summary>
        public static string Report_Label_LowMF_EDF = "Low MF(EDF)";

        /// <summary>
        /// Report lable magnetic circuit.
        /// </summary>
        public static string Report_Label_MagneticCircuit = "Magnetic Circuit";

        /// <summary>
        /// Report lable main board rev.
        /// </summary>
        public static string Report_Label_MainBoardRev = "Main Board Rev";

        /// <summary>
        /// Report lable measured value.
        /// </summary>
        public static string Report_Label_MeasuredValue = "Measured Value";

        /// <summary>
        /// Report lable M.S Code.
        /// </summary>
        public static string Report_Label_MSCode = "Model & Suffix Code";

        /// <summary>
        /// Report lable M.S Code (Flow Sensor).
        /// </summary>
        public static string Report_Label_MSCode_FlowSensor = "Model & Suffix Code(Flow Sensor)";

        /// <summary>
        /// Report lable M.S Code (Transmitter).
        /// </summary>
        public static string Report_Label_MSCode_Transmitter = "Model & Suffix Code(Transmitter)";

        /// <summary>
        /// Report lable no flow.
        /// </summary>
        public static string Report_Label_NoFlow = "No Flow";

        /// <summary>
        /// Report lable no flow + flow.
        /// </summary>
        public static string Report_Label_NoFlowFlow = "No Flow+Flow";

        /// <summary>
        /// Report lable nominal size.
        /// </summary>
        public static string Report_Label_NominalSize = "Nominal Size";

        /// <summary>
        /// Report lable operation time.
        /// </summary>
        public static string Report_Label_OperationTime = "Operation Time";

        /// <summary>
        /// Report lable overall status.
        /// </summary>
        public static string Report_Label_OverallStatus = "Overall Status";

        /// <summary>
        /// Report lable physical appearance.
        /// </summary>
        public static string Report_Label_PhysicalAppearance = "Physical Appearance";

        /// <summary>
        /// Report lable PO1.
        /// </summary>
        public static string Report_Label_PO1 = "PO1";

        /// <summary>
        /// Report lable PO2.
        /// </summary>
        public static string Report_Label_PO2 = "PO2";

        /// <summary>
        /// Report lable pulse output.
        /// </summary>
        public static string Report_Label_PulseOutput = "Pulse Output";

        /// <summary>
        /// Report lable PV damping.
        /// </summary>
        public static string Report_Label_PVDamping = "PV Damping";

        /// <summary>
        /// Report lable PV span.
        /// </summary>
        public static string Report_Label_PVSpan = "PV Span";

        /// <summary>
        /// Report lable remote.
        /// </summary>
        public static string Report_Label_Remote = "Remote";

        /// <summary>
        /// Report lable result
        /// </summary>
        public static string Report_Label_Result = "Result";

        /// <summary>
        /// Report lable total result
        /// </summary>
        public static string Report_Label_TotalResult = "TotalResult";

        /// <summary>
        /// Report lable sensor board rev.
        /// </summary>
        public static string Report_Label_SensorBoardRev = "Sensor Board Rev";

        /// <summary>
        /// Report lable serial nubmer flow sensor.
        /// </summary>
        public static string Report_Label_SerialNo_FlowSensor = "Serial No.(Flow Sensor)";

        /// <summary>
        /// Report lable serial nubmer transmitter.
        /// </summary>
        public static string Report_Label_SerialNo_Transmitter = "Serial No.(Transmitter)";

        /// <summary>
        /// Report lable setting value.
        /// </summary>
        public static string Report_Label_SettingValue = "Setting Value";

        /// <summary>
        /// Report lable signal electrode.
        /// </summary>
        public static string Report_Label_SignalElectrode = "Signal(Electrode)";

        /// <summary>
        /// Report lable signature.
        /// </summary>
        public static string Report_Label_Signature = "Signature";

        /// <summary>
        /// Report lable standard verification.
        /// </summary>
        public static string Report_Label_StandardVerification = "Standard Verification";

        /// <summary>
        /// Report lable tag.
        /// </summary>
        public static string Report_Label_Tag = "Tag";

        /// <summary>
        /// Report lable test condition.
        /// </summary>
        public static string Report_Label_TestCondition = "Test Condition";

        /// <summary>
        /// Report lable transmitter.
        /// </summary>
        public static string Report_Label_Transmitter = "Transmitter";

        /// <summary>
        /// Report lable velocity check.
        /// </summary>
        public static string Report_Label_VelocityCheck = "Velocity Check";

        /// <summary>
        /// Report lable verification item.
        /// </summary>
        public static string Report_Label_VerificationItem = "Verification Item";

        /// <summary>
        /// Report lable zero.
        /// </summary>
        public static string Report_Label_Zero = "Zero";

        /// <summary>
        /// Report lable
        /// </summary>
        public static string Report_Lable_Export = "Export";

        /// <summary>
        /// Report version.
        /// </summary>
        public static string Report_Version = "Ed1:Jul.2012";

        /// <summary>
        /// Report comments
        /// </summary>
        public static string ReportView_Comments = "Comments";

        /// <summary>
        /// Report date.
        /// </summary>
        public static string ReportView_Date = "Date";

        /// <summary>
        /// Report drawer.
        /// </summary>
        public static string ReportView_Drawer = "Drawer";

        /// <summary>
        /// Report view title.
        /// </summary>
        public static string ReportView_Title = "Generate Test Report";

        /// <summary>
        /// Report comments.
        /// </summary>
        public static string Resport_Label_Comments = "Comments";

        /// <summary>
        /// Report message.
        /// </summary>
        public static string Resport_Label_Messgae = "Message";

        /// <summary>
        /// Report result NA.
        /// </summary>
        public static string Label_Result_NA = "N/A";

        /// <summary>
        /// Report result unknown.
        /// </summary>
        public static string Label_Result_Unknown = "----";

        /// <summary>
        /// Report result blank.
        /// </summary>
        public static string Label_Result_Blank = "";

        /// <summary>
        /// Report result failed.
        /// </summary>
        public static string Label_Result_Failed = "Failed";

        /// <summary>
        /// Report result passed.
        /// </summary>
        public static string Label_Result_Passed = "Passed";

        /// <summary>
        /// Report overall status passed message.
        /// </summary>
        public static string Message_OverallStatus_Passed = "This flowmeter was verified to be functioning within {0} of the original factory calibration.";

        /// <summary>
        /// Report overall status failed message.
        /// </summary>
        public static string Message_OverallStatus_Failed = "This flowmeter has not passed this verification test.";

        /// <summary>
        /// AO2.
        /// </summary>
        public static string Label_AO2 = "AO2";

        /// <summary>
        /// AO1.
        /// </summary>
        public static string Label_AO1 = "AO1";

        /// <summary>
        /// PO2.
        /// </summary>
        public static string Label_PO2 = "PO2";

        /// <summary>
        /// PO1.
        /// </summary>
        public static string Label_PO1 = "PO1";

        /// <summary>
        /// Open Loop.
        /// </summary>
        public static string Label_OpenLoop = "Open Loop(O.L.)";
    }
}
