namespace Welbetor.IA.SELVATRA.Verification.UI.Report.Model
{
    using Resources = Welbetor.IA.SELVATRA.Verification.Resources.Resources;

    /// <summary>
    ///  ReportTextModel  class which defined all display test
    /// </summary>
    public class ReportTextModel
    {
        /// <summary>
        /// ReportTextModel Header 
        /// </summary>
        public string YEWFLOVerificatioReportHeader
        {
            // Each getter reads the shared resource on every access, so the caption follows the
            // culture in effect when the report binds it. Nothing is cached here.
            get { return Resources.Report_Header; }
        }

        /// <summary>
        /// ReportTextModel Integral  
        /// </summary>
        public string Integral
        {
            get { return Resources.Report_Integral; }
        }

        /// <summary>
        /// ReportTextModel Remote  
        /// </summary>
        public string Remote
        {
            get { return Resources.Report_Remote; }
        }

        /// <summary>
        /// ReportTextModel ModelCode_Detector  
        /// </summary>
        public string ModelCode_Detector
        {
            // ModelCode_Detector reads the Sensor resource key, so the key name does not follow
            // the property name.
            get { return Resources.Report_MSCode_Sensor; }
        }

        /// <summary>
        /// ReportTextModel ModelCode_Transmitter  
        /// </summary>
        public string ModelCode_Transmitter
        {
            get { return Resources.Report_MSCode_Transmitter; }
        }

        /// <summary>
        /// ReportTextModel Style 
        /// </summary>
        public string Style
        {
            get { return Resources.Report_Style_Code; }
        }

        /// <summary>
        /// ReportTextModel  Style Transmitter
        /// </summary>
        public string StyleCodeTransmitter
        {
            get { return Resources.Report_Transmitter_Style_Code; }
        }

        /// <summary>
        /// ReportTextModel Tag 
        /// </summary>
        public string Tag
        {
            get { return Resources.Report_Label_Tag; }
        }

        /// <summary>
        /// ReportTextModel Nominal Size 
        /// </summary>
        public string NominalSize
        {
            get { return Resources.Report_Nominal_Size; }
        }

        /// <summary>
        /// ReportTextModel  SerialNo Detector
        /// </summary>
        public string SerialNo_Detector
        {
            get { return Resources.Report_SerialNo_Sensor; }
        }

        /// <summary>
        /// ReportTextModel  SerialNo Transmitter
        /// </summary>
        public string SerialNo_Transmitter
        {
            get { return Resources.Report_SerialNo_Transmitter; }
        }

        /// <summary>
        /// ReportTextModel  Body Type
        /// </summary>
        public string BodyType
        {
            get { return Resources.Report_Body_Type; }
        }

        /// <summary>
        /// ReportTextModel  SensorType
        /// </summary>
        public string SensorType
        {
            get { return Resources.Report_Sensor_Type; }
        }

        /// <summary>
        /// ReportTextModel  OperationTime 
        /// </summary>
        public string OperationTime
        {
            get { return Resources.Report_OperationTime; }
        }

        /// <summary>
        /// ReportTextModel  KFactor 
        /// </summary>
        public string KFactor
        {
            get { return Resources.Report_K_Factor; }
        }

        /// <summary>
        /// ReportTextModel  AmpUnitAssyPN 
        /// </summary>
        public string AmpUnitAssyPN
        {
            get { return Resources.Report_Amp_Unit_Assy_PN; }
        }

        /// <summary>
        /// ReportTextModel  PreAmpAssyPN 
        /// </summary>
        public string PreAmpAssyPN
        {
            get { return Resources.Report_Pre_Amp_Assy_PN; }
        }

        /// <summary>
        /// ReportTextModel  DisplayAssyPN 
        /// </summary>
        public string DisplayAssyPN
        {
            get { return Resources.Report_Display_Assy_PN; }
        }
        /// <summary>
        /// ReportTextModel  MainFirmRev
        /// </summary>
        public string MainFirmRev
        {
            get { return Resources.Report_Firmware_Rev; }
        }

        /// <summary>
        /// ReportTextModel  PreAmpFirmRev
        /// </summary>
        public string PreAmpFirmRev
        {
            // The property name and the resource key differ here. The report binds by property
            // name, so renaming either one changes what is printed.
            get { return Resources.Report_Hardware_Rev; }
        }

        /// <summary>
        /// ReportTextModel  CommunicationType
        /// </summary>
        public string CommunicationType
        {
            get { return Resources.Report_Communication_Type; }
        }
        /// <summary>
        /// This caption has no summary, but it reads its resource the same way as the others.
        /// </summary>
        public string VerificationItem
        {
            get { return Resources.Report_Verification_Item; }
        }

        /// <summary>
        /// ReportTextModel  SigProcessingCircuit
        /// </summary>
        public string SigProcessingCircuit
        {
            get { return Resources.Report_Signal_Processing_Circuit; }
        }

        /// <summary>
        /// ReportTextModel  Item
        /// </summary>
        public string Item
        {
            get { return Resources.Report_Item; }
        }

        /// <summary>
        /// ReportTextModel  Measured
        /// </summary>
        public string Measured
        {
            get { return Resources.Report_Measured; }
        }

        /// <summary>
        /// ReportTextModel  StandardVerification
        /// </summary>
        public string StandardVerification
        {
            get { return Resources.Report_Standard_Verification; }
        }

        /// <summary>
        /// ReportTextModel  EnhancedVerification
        /// </summary>
        public string EnhancedVerification
        {
            get { return Resources.Report_Enhanced_Verification; }
        }

        /// <summary>
        /// ReportTextModel  DateOfTest
        /// </summary>
        public string DateOfTest
        {
            get { return Resources.Report_Date_Of_Test; }
        }

        /// <summary>
        /// ReportTextModel  Comments
        /// </summary>
        public string Comments
        {
            get { return Resources.Report_Comments; }
        }

        /// <summary>
        /// ReportTextModel  Inconclusive
        /// </summary>
        public string Inconclusive
        {
            // The resource key is spelled Resport_, and it must match the resource name exactly.
            get { return Resources.Resport_Inconclusive; }
        }

        /// <summary>
        /// ReportTextModel  NotPerformed
        /// </summary>
        public string NotPerformed
        {
            // Uses the same Resport_ key spelling as Inconclusive.
            get { return Resources.Resport_NotPerformed; }
        }

        /// <summary>
        /// ReportTextModel  legendSymbols
        /// </summary>
        public string legendSymbols
        {
            // The lowercase property name is the name the report binds to, so renaming it changes
            // the binding.
            get { return Resources.Report_LegendSymbols; }
        }

        /// <summary>
        /// ReportTextModel  Date
        /// </summary>
        public string Date
        {
            get { return Resources.Report_Date; }
        }

        /// <summary>
        /// ReportTextModel  Detailoftestdate
        /// </summary>
        public string Detailoftestdate
        {
            get { return Resources.Report_DetailOfTestDate; }
        }

        /// <summary>
        /// ReportTextModel  Drawer
        /// </summary>
        public string Drawer
        {
            get { return Resources.Report_Drawer; }
        }

        /// <summary>
        /// ReportTextModel  Signature
        /// </summary>
        public string Signature
        {
            get { return Resources.Report_Signature; }
        }

        /// <summary>
        /// ReportTextModel  Ed1
        /// </summary>
        public string Ed1
        {
            // Ed1 reads Report_Version, so the property name does not follow the resource key.
            get { return Resources.Report_Version; }
        }

        /// <summary>
        /// ReportTextModel  AO
        /// </summary>
        public string AO
        {
            get { return Resources.Report_AO; }
        }

        /// <summary>
        /// ReportTextModel  PO
        /// </summary>
        public string PO
        {
            get { return Resources.Report_PO; }
        }

        /// <summary>
        /// ReportTextModel  SO
        /// </summary>
        public string SO
        {
            get { return Resources.Report_SO; }
        }

        /// <summary>
        /// ReportTextModel  AI
        /// </summary>
        public string AI
        {
            get { return Resources.Report_AI; }
        }

        /// <summary>
        /// ReportTextModel  LoadResistance
        /// </summary>
        public string LoadResistance
        {
            get { return Resources.Report_Load_Resistance; }
        }

        /// <summary>
        /// ReportTextModel  Ohm
        /// </summary>
        public string Ohm
        {
            // Reads a Label_ resource rather than a Report_ one, so the caption is shared with
            // other screens.
            get { return Resources.Label_Unit_Ohm; }
        }

        /// <summary>
        /// ReportTextModel  Circuit
        /// </summary>
        public string Circuit
        {
            get { return Resources.Label_Standard_Circuit; }
        }

        /// <summary>
        /// ReportTextModel  DeviceStatus
        /// </summary>
        public string DeviceStatus
        {
            get { return Resources.Label_Standard_DeviceStatus; }
        }

        /// <summary>
        /// ReportTextModel  PhysicalAppearance
        /// </summary>
        public string PhysicalAppearance
        {
            get { return Resources.Label_Standard_PhysicalAppearance; }
        }

        /// <summary>
        /// ReportTextModel  Display
        /// </summary>
        public string Display
        {
            get { return Resources.Label_Standard_Display; }
        }

        /// <summary>
        /// ReportTextModel  Analog Output
        /// </summary>
        public string AnalogOutput
        {
            // AnalogOutput, PulseOutput, StatusOutput and AnalogInput use the Label_Enhanced_
            // captions. AO, PO, SO and AI above use the short Report_ forms.
            get { return Resources.Label_Enhanced_AO; }
        }

        /// <summary>
        /// ReportTextModel  PulseOutput
        /// </summary>
        public string PulseOutput
        {
            get { return Resources.Label_Enhanced_PO; }
        }

        /// <summary>
        /// ReportTextModel  StatusOutput
        /// </summary>
        public string StatusOutput
        {
            get { return Resources.Label_Enhanced_SO; }
        }

        /// <summary>
        /// ReportTextModel  AnalogInput
        /// </summary>
        public string AnalogInput
        {
            get { return Resources.Label_Enhanced_AI; }
        }

        /// <summary>
        /// ReportTextModel  Result
        /// </summary>
        public string Result
        {
            get { return Resources.Label_Result; }
        }

        /// <summary>
        /// ReportTextModel  SettingValue
        /// </summary>
        public string SettingValue
        {
            get { return Resources.Report_Setting; }
        }

        /// <summary>
        /// ReportTextModel  ExpectedValue
        /// </summary>
        public string ExpectedValue
        {
            get { return Resources.Label_Expected_Value; }
        }

        /// <summary>
        /// ReportTextModel  Error
        /// </summary>
        public string Error
        {
            get { return Resources.Label_Error; }
        }

        /// <summary>
        /// ReportTextModel  Overall Status
        /// </summary>
        public string OverallStatus
        {
            get { return Resources.Report_Overall_Status; }
        }

        /// <summary>
        /// ReportTextModel  SensorAssyPN
        /// </summary>
        public string SensorAssyPN
        {
            // SensorAssyPN reads the Detector resource key, so the key name does not follow the
            // property name.
            get { return Resources.Report_Detector_Assy_PN; }
        }

        /// <summary>
        /// ReportTextModel  ReleaseDate
        /// </summary>
        public string ReleaseDate
        {
            get { return Resources.Report_Release_Date; }
        }
    }

        
}
