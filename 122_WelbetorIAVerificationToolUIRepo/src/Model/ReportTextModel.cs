/*
 * Exposes report label texts as read-only string properties, each forwarding to one entry of the
 * generated resource class. Nothing is cached or stored: every read of a property runs a fresh
 * resource lookup, so an instance kept for a long time returns whatever the resource class yields
 * at the moment of access, not at construction. With no fields and no setters, every instance
 * returns the same texts.
 */
using Welbetor.IA.VerificationTool.Resources;

namespace Welbetor.IA.VerificationTool.UI.Report.Model
{
    /// <summary>
    /// Stateless, so creating one instance per report or sharing a single instance gives the same
    /// values.
    /// </summary>
    public class ReportTextModel
    {
        /// <summary>
        /// A bare Resources here resolves to the enclosing Welbetor.IA.VerificationTool.Resources
        /// namespace, so the class inside it has to be named again. AC reads key Report_Label_A_C;
        /// the key's underscore is absent from the property name.
        /// </summary>
        public string AC => Resources.Resources.Report_Label_A_C;
        public string AlarmCheck => Resources.Resources.Report_Label_AlarmCheck;
        public string AlarmHistory => Resources.Resources.Report_Label_AlarmHistory;
        public string AnalogInput => Resources.Resources.Report_Label_AnalogInput;
        public string AnalogOutput => Resources.Resources.Report_Label_AnalogOutput;
        public string AO1 => Resources.Resources.Report_Label_AO1;
        public string AO2 => Resources.Resources.Report_Label_AO2;
        /// <summary>
        /// Same pattern as AC: BC reads Report_Label_B_C.
        /// </summary>
        public string BC => Resources.Resources.Report_Label_B_C;
        public string CableConnection => Resources.Resources.Report_Label_CableConnection;
        public string CalculationCircuit => Resources.Resources.Report_Label_CalculationCircuit;
        public string Circuit => Resources.Resources.Report_Label_Circuit;
        /// <summary>
        /// Circuit_Flow and Circuit_NoFlow read their own keys, separate from Flow, NoFlow and
        /// NoFlowFlow, so rewording one entry leaves the others untouched.
        /// </summary>
        public string Circuit_Flow => Resources.Resources.Report_Label_Circuit_Flow;
        public string Circuit_NoFlow => Resources.Resources.Report_Label_Circuit_NoFlow;
        public string Coil => Resources.Resources.Report_Label_Coil;
        public string ConnectionStatus => Resources.Resources.Report_Label_ConnectionStatus;
        public string Date => Resources.Resources.Report_Label_Date;
        public string DateofTest => Resources.Resources.Report_Label_DateofTest;
        public string DetailOfTestDate => Resources.Resources.Report_Label_DetailOfTestDate;
        public string DeviceStatus => Resources.Resources.Report_Label_DeviceStatus;
        public string Drawer => Resources.Resources.Report_Label_Drawer;
        public string EnhancedVerification => Resources.Resources.Report_Label_EnhancedVerification;
        public string Error => Resources.Resources.Report_Label_Error;
        public string EX1C => Resources.Resources.Report_Label_EX1C;
        public string ExcitationCircuit => Resources.Resources.Report_Label_ExcitationCircuit;
        public string FlowSensor => Resources.Resources.Report_Label_FlowSensor;
        public string HighMF => Resources.Resources.Report_Label_HighMF;
        public string IndicatorBCheck => Resources.Resources.Report_Label_IndicatorBCheck;
        public string IndicatorBoardRev => Resources.Resources.Report_Label_IndicatorBoardRev;
        public string IndicatorStatus => Resources.Resources.Report_Label_IndicatorStatus;
        public string InsulationResistance => Resources.Resources.Report_Label_InsulationResistance;
        /// <summary>
        /// Here and on the next property the key ends in _Coil or _Signal, while the property name
        /// drops that underscore.
        /// </summary>
        public string InsulationResistanceCoil => Resources.Resources.Report_Label_InsulationResistance_Coil;
        public string InsulationResistanceSignal =>
            Resources.Resources.Report_Label_InsulationResistance_Signal;
        public string Integral => Resources.Resources.Report_Label_Integral;
        public string IOType => Resources.Resources.Report_Label_IOType;
        public string Item => Resources.Resources.Report_Label_Item;
        public string LCDDisplay => Resources.Resources.Report_Label_LCDDisplay;
        public string LegendSymbols => Resources.Resources.Report_Label_LegendSymbols;
        public string LowMF => Resources.Resources.Report_Label_LowMF;
        public string MagneticCircuit => Resources.Resources.Report_Label_MagneticCircuit;
        public string MainBoardRev => Resources.Resources.Report_Label_MainBoardRev;
        public string Measured => Resources.Resources.Report_Label_Measured;
        /// <summary>
        /// The suffix after the underscore tells apart two entries with the same stem: the flow
        /// sensor and the transmitter variants read different keys, as do the serial number pair
        /// below.
        /// </summary>
        public string MSCode_FlowSensor => Resources.Resources.Report_Label_MSCode_FlowSensor;
        public string MSCode_Transmitter => Resources.Resources.Report_Label_MSCode_Transmitter;
        public string NoFlowFlow => Resources.Resources.Report_Label_NoFlowFlow;
        public string NominalSize => Resources.Resources.Report_Label_NominalSize;
        public string OverallStatus => Resources.Resources.Report_Label_OverallStatus;
        public string Passed => Resources.Resources.Report_Label_Passed;
        public string PhysicalAppearance => Resources.Resources.Report_Label_PhysicalAppearance;
        public string PulseOutput => Resources.Resources.Report_Label_PulseOutput;
        public string PVDamping => Resources.Resources.Report_Label_PVDamping;
        public string PVSpan => Resources.Resources.Report_Label_PVSpan;
        public string Result => Resources.Resources.Report_Label_Result;
        /// <summary>
        /// Readers must use the name Rmote; the value comes from key Report_Label_Remote, so a
        /// search by key will not turn up this property name.
        /// </summary>
        public string Rmote => Resources.Resources.Report_Label_Remote;
        public string SensorBoardRev => Resources.Resources.Report_Label_SensorBoardRev;
        public string SerialNo_FlowSensor => Resources.Resources.Report_Label_SerialNo_FlowSensor;
        public string SerialNo_Transmitter => Resources.Resources.Report_Label_SerialNo_Transmitter;
        public string SettingValue => Resources.Resources.Report_Label_SettingValue;
        public string SignalElectrode => Resources.Resources.Report_Label_SignalElectrode;
        public string Signature => Resources.Resources.Report_Label_Signature;
        public string StandardVerification => Resources.Resources.Report_Label_StandardVerification;
        public string Tag => Resources.Resources.Report_Label_Tag;
        public string TestCondition => Resources.Resources.Report_Label_TestCondition;
        public string Transmitter => Resources.Resources.Report_Label_Transmitter;
        public string VelocityCheck => Resources.Resources.Report_Label_VelocityCheck;
        public string VerificationItem => Resources.Resources.Report_Label_VerificationItem;
        public string Zero => Resources.Resources.Report_Label_Zero;
        /// <summary>
        /// Header reads Report_Header, without the Label segment that most keys here carry.
        /// </summary>
        public string Header => Resources.Resources.Report_Header;
        /// <summary>
        /// This key and those behind NotPerformed and Comments start with Resport_Label_, so these
        /// exact spellings must match the resource entries, and a search for Report_Label_ will not
        /// reach them.
        /// </summary>
        public string Inconclusive => Resources.Resources.Resport_Label_Inconclusive;
        public string NotPerformed => Resources.Resources.Resport_Label_NotPerformed;
        public string OperationTime => Resources.Resources.Report_Label_OperationTime;
        public string InputValue => Resources.Resources.Report_Label_InputValue;
        public string PO1 => Resources.Resources.Report_Label_PO1;
        public string PO2 => Resources.Resources.Report_Label_PO2;
        public string Comments => Resources.Resources.Resport_Label_Comments;
        /// <summary>
        /// The version text comes from resource entry Report_Version, so it changes only when that
        /// entry is edited.
        /// </summary>
        public string ReportTemplateVersion => Resources.Resources.Report_Version;
        /// <summary>
        /// Flow and NoFlow are standalone entries, distinct from the Circuit_ variants and from
        /// NoFlowFlow above.
        /// </summary>
        public string Flow => Resources.Resources.Report_Label_Flow;
        public string NoFlow => Resources.Resources.Report_Label_NoFlow;
    }
}
