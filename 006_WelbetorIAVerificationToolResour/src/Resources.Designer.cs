namespace Welbetor.IA.VerificationTool.Resources {
    /// <summary>
    ///   強類型資源類別，用以查閱當地語系化的字串等等。
    /// </summary>
    // 這個類別是自動利用 StronglyTypedResourceBuilder
    // 類別透過如 ResGen 或 Visual Studio 的工具來產生。
    // 若要加入或移除成員，請編輯您的 .ResX 檔，然後重新執行 ResGen
    // (利用 /str 選項)，或重建 VS 專案。
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Resources.Tools.StronglyTypedResourceBuilder", "4.0.0.0")]
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
    public class Resources {
        
        private static global::System.Resources.ResourceManager resourceMan;
        
        private static global::System.Globalization.CultureInfo resourceCulture;
        
        [global::System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
        internal Resources() {
        }
        
        /// <summary>
        ///   會傳回這個類別使用的快取的 ResourceManager 執行個體。
        /// </summary>
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        public static global::System.Resources.ResourceManager ResourceManager {
            get {
                if (object.ReferenceEquals(resourceMan, null)) {
                    global::System.Resources.ResourceManager temp = new global::System.Resources.ResourceManager("Welbetor.IA.VerificationTool.Resources.Resources", typeof(Resources).Assembly);
                    resourceMan = temp;
                }
                return resourceMan;
            }
        }
        
        /// <summary>
        ///   覆寫目前執行緒的 CurrentUICulture 屬性，對
        ///   所有使用這個強類型資源類別的資源查閱執行覆寫。
        /// </summary>
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        public static global::System.Globalization.CultureInfo Culture {
            get {
                return resourceCulture;
            }
            set {
                resourceCulture = value;
            }
        }
        
        public static string ActivationFailed {
            get {
                return ResourceManager.GetString("ActivationFailed", resourceCulture);
            }
        }
        
        public static string AnalogOutput_Step {
            get {
                return ResourceManager.GetString("AnalogOutput_Step", resourceCulture);
            }
        }
        
        public static string AnalogOutput_Step_12mA {
            get {
                return ResourceManager.GetString("AnalogOutput_Step_12mA", resourceCulture);
            }
        }
        
        public static string AnalogOutput_Step_20mA {
            get {
                return ResourceManager.GetString("AnalogOutput_Step_20mA", resourceCulture);
            }
        }
        
        public static string AnalogOutput_Step_4mA {
            get {
                return ResourceManager.GetString("AnalogOutput_Step_4mA", resourceCulture);
            }
        }
        
        public static string AO_Result_Name_12mA {
            get {
                return ResourceManager.GetString("AO_Result_Name_12mA", resourceCulture);
            }
        }
        
        public static string AO_Result_Name_20mA {
            get {
                return ResourceManager.GetString("AO_Result_Name_20mA", resourceCulture);
            }
        }
        
        public static string AO_Result_Name_4mA {
            get {
                return ResourceManager.GetString("AO_Result_Name_4mA", resourceCulture);
            }
        }
        
        public static global::System.Drawing.Bitmap Arrow {
            get {
                object obj = ResourceManager.GetObject("Arrow", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }
        
        public static global::System.Drawing.Bitmap Arrow1 {
            get {
                object obj = ResourceManager.GetObject("Arrow1", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }
        
        public static string Caption_Abort {
            get {
                return ResourceManager.GetString("Caption_Abort", resourceCulture);
            }
        }
        
        public static string Caption_Verification_Tool {
            get {
                return ResourceManager.GetString("Caption_Verification_Tool", resourceCulture);
            }
        }
        
        public static string Caption_Write_Protect {
            get {
                return ResourceManager.GetString("Caption_Write_Protect", resourceCulture);
            }
        }
        
        public static string Description_StartMode_OfflineMode {
            get {
                return ResourceManager.GetString("Description_StartMode_OfflineMode", resourceCulture);
            }
        }
        
        public static string Description_StartMode_OnlineMode {
            get {
                return ResourceManager.GetString("Description_StartMode_OnlineMode", resourceCulture);
            }
        }
        
        public static string EnhancedVFTransmitter_Precision_Other {
            get {
                return ResourceManager.GetString("EnhancedVFTransmitter_Precision_Other", resourceCulture);
            }
        }
        
        public static string EnhancedVFTransmitter_Precision_Passed {
            get {
                return ResourceManager.GetString("EnhancedVFTransmitter_Precision_Passed", resourceCulture);
            }
        }
        
        public static string ErrorMsg_CommunicationHasError {
            get {
                return ResourceManager.GetString("ErrorMsg_CommunicationHasError", resourceCulture);
            }
        }
        
        public static global::System.Drawing.Bitmap Failed {
            get {
                object obj = ResourceManager.GetObject("Failed", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }
        
        public static string InvalidLicenseKey {
            get {
                return ResourceManager.GetString("InvalidLicenseKey", resourceCulture);
            }
        }
        
        public static string Label_1_Flow {
            get {
                return ResourceManager.GetString("Label_1_Flow", resourceCulture);
            }
        }
        
        public static string Label_1_NoFlow {
            get {
                return ResourceManager.GetString("Label_1_NoFlow", resourceCulture);
            }
        }
        
        public static string Label_2_Flow {
            get {
                return ResourceManager.GetString("Label_2_Flow", resourceCulture);
            }
        }
        
        public static string Label_2_NoFlow {
            get {
                return ResourceManager.GetString("Label_2_NoFlow", resourceCulture);
            }
        }
        
        public static string Label_A_C {
            get {
                return ResourceManager.GetString("Label_A_C", resourceCulture);
            }
        }
        
        public static string Label_Abort {
            get {
                return ResourceManager.GetString("Label_Abort", resourceCulture);
            }
        }
        
        public static string Label_Active {
            get {
                return ResourceManager.GetString("Label_Active", resourceCulture);
            }
        }
        
        public static string Label_AI {
            get {
                return ResourceManager.GetString("Label_AI", resourceCulture);
            }
        }
        
        public static string Label_AI_Check_DoNA {
            get {
                return ResourceManager.GetString("Label_AI_Check_DoNA", resourceCulture);
            }
        }
        
        public static string Label_Alarm_Check {
            get {
                return ResourceManager.GetString("Label_Alarm_Check", resourceCulture);
            }
        }
        
        public static string Label_Alarm_History {
            get {
                return ResourceManager.GetString("Label_Alarm_History", resourceCulture);
            }
        }
        
        public static string Label_And {
            get {
                return ResourceManager.GetString("Label_And", resourceCulture);
            }
        }
        
        public static string Label_AO_Check_DoNA {
            get {
                return ResourceManager.GetString("Label_AO_Check_DoNA", resourceCulture);
            }
        }
        
        public static string Label_AO_Connection_CA150 {
            get {
                return ResourceManager.GetString("Label_AO_Connection_CA150", resourceCulture);
            }
        }
        
        public static string Label_AO_Outputting {
            get {
                return ResourceManager.GetString("Label_AO_Outputting", resourceCulture);
            }
        }
        
        public static string Label_AO1 {
            get {
                return ResourceManager.GetString("Label_AO1", resourceCulture);
            }
        }
        
        public static string Label_AO1_OutputMeasure {
            get {
                return ResourceManager.GetString("Label_AO1_OutputMeasure", resourceCulture);
            }
        }
        
        public static string Label_AO2 {
            get {
                return ResourceManager.GetString("Label_AO2", resourceCulture);
            }
        }
        
        public static string Label_Apply {
            get {
                return ResourceManager.GetString("Label_Apply", resourceCulture);
            }
        }
        
        public static string Label_B_C {
            get {
                return ResourceManager.GetString("Label_B_C", resourceCulture);
            }
        }
        
        public static string Label_Back {
            get {
                return ResourceManager.GetString("Label_Back", resourceCulture);
            }
        }
        
        public static string Label_Cable_Connect_Status {
            get {
                return ResourceManager.GetString("Label_Cable_Connect_Status", resourceCulture);
            }
        }
        
        public static string Label_Calculation_Circuit {
            get {
                return ResourceManager.GetString("Label_Calculation_Circuit", resourceCulture);
            }
        }
        
        public static string Label_Cancel {
            get {
                return ResourceManager.GetString("Label_Cancel", resourceCulture);
            }
        }
        
        public static string Label_Check_NA_OR_OP {
            get {
                return ResourceManager.GetString("Label_Check_NA_OR_OP", resourceCulture);
            }
        }
        
        public static string Label_Check_NA_OR_OP1 {
            get {
                return ResourceManager.GetString("Label_Check_NA_OR_OP1", resourceCulture);
            }
        }
        
        public static string Label_Coil {
            get {
                return ResourceManager.GetString("Label_Coil", resourceCulture);
            }
        }
        
        public static string Label_CommunicationStatus {
            get {
                return ResourceManager.GetString("Label_CommunicationStatus", resourceCulture);
            }
        }
        
        public static string Label_Completed {
            get {
                return ResourceManager.GetString("Label_Completed", resourceCulture);
            }
        }
        
        public static string Label_Connection {
            get {
                return ResourceManager.GetString("Label_Connection", resourceCulture);
            }
        }
        
        public static string Label_Connection_1A {
            get {
                return ResourceManager.GetString("Label_Connection_1A", resourceCulture);
            }
        }
        
        public static string Label_Connection_4A {
            get {
                return ResourceManager.GetString("Label_Connection_4A", resourceCulture);
            }
        }
        
        public static string Label_Connection_AM012 {
            get {
                return ResourceManager.GetString("Label_Connection_AM012", resourceCulture);
            }
        }
        
        public static string Label_Connection_CA150 {
            get {
                return ResourceManager.GetString("Label_Connection_CA150", resourceCulture);
            }
        }
        
        public static string Label_ContinueVerificationFlow {
            get {
                return ResourceManager.GetString("Label_ContinueVerificationFlow", resourceCulture);
            }
        }
        
        public static string Label_ContinueVerificationNoFlow {
            get {
                return ResourceManager.GetString("Label_ContinueVerificationNoFlow", resourceCulture);
            }
        }
        
        public static string Label_CPM_Unit {
            get {
                return ResourceManager.GetString("Label_CPM_Unit", resourceCulture);
            }
        }
        
        public static string Label_Data_Load_Optio {
            get {
                return ResourceManager.GetString("Label_Data_Load_Optio", resourceCulture);
            }
        }
        
        public static string Label_Data_Load_Option {
            get {
                return ResourceManager.GetString("Label_Data_Load_Option", resourceCulture);
            }
        }
        
        public static string Label_Data_Lock {
            get {
                return ResourceManager.GetString("Label_Data_Lock", resourceCulture);
            }
        }
        
        public static string Label_Data_Lock_ON {
            get {
                return ResourceManager.GetString("Label_Data_Lock_ON", resourceCulture);
            }
        }
        
        public static string Label_Default {
            get {
                return ResourceManager.GetString("Label_Default", resourceCulture);
            }
        }
        
        public static string Label_Done {
            get {
                return ResourceManager.GetString("Label_Done", resourceCulture);
            }
        }
        
        public static string Label_EnabelWrite {
            get {
                return ResourceManager.GetString("Label_EnabelWrite", resourceCulture);
            }
        }
        
        public static string Label_Enhanced_AI {
            get {
                return ResourceManager.GetString("Label_Enhanced_AI", resourceCulture);
            }
        }
        
        public static string Label_Enhanced_AO {
            get {
                return ResourceManager.GetString("Label_Enhanced_AO", resourceCulture);
            }
        }
        
        public static string Label_Enhanced_InsulationResistance {
            get {
                return ResourceManager.GetString("Label_Enhanced_InsulationResistance", resourceCulture);
            }
        }
        
        public static string Label_Enhanced_PO {
            get {
                return ResourceManager.GetString("Label_Enhanced_PO", resourceCulture);
            }
        }
        
        public static string Label_Enhanced_Transmitter {
            get {
                return ResourceManager.GetString("Label_Enhanced_Transmitter", resourceCulture);
            }
        }
        
        public static string Label_Enhanced_VF {
            get {
                return ResourceManager.GetString("Label_Enhanced_VF", resourceCulture);
            }
        }
        
        public static string Label_Enter_Input_Value {
            get {
                return ResourceManager.GetString("Label_Enter_Input_Value", resourceCulture);
            }
        }
        
        public static string Label_Enter_Measured_Value {
            get {
                return ResourceManager.GetString("Label_Enter_Measured_Value", resourceCulture);
            }
        }
        
        public static string Label_Enter_Measured_Value_ms {
            get {
                return ResourceManager.GetString("Label_Enter_Measured_Value_ms", resourceCulture);
            }
        }
        
        public static string Label_Enter_Measured_Value_MΩ {
            get {
                return ResourceManager.GetString("Label_Enter_Measured_Value_MΩ", resourceCulture);
            }
        }
        
        public static string Label_Error {
            get {
                return ResourceManager.GetString("Label_Error", resourceCulture);
            }
        }
        
        public static string Label_Error_PPS {
            get {
                return ResourceManager.GetString("Label_Error_PPS", resourceCulture);
            }
        }
        
        public static string Label_EX1_C {
            get {
                return ResourceManager.GetString("Label_EX1_C", resourceCulture);
            }
        }
        
        public static string Label_Excitation_Circuit {
            get {
                return ResourceManager.GetString("Label_Excitation_Circuit", resourceCulture);
            }
        }
        
        public static string Label_Flow {
            get {
                return ResourceManager.GetString("Label_Flow", resourceCulture);
            }
        }
        
        public static string Label_Flow_Completed {
            get {
                return ResourceManager.GetString("Label_Flow_Completed", resourceCulture);
            }
        }
        
        public static string Label_Flow_Run_To_NoFlow {
            get {
                return ResourceManager.GetString("Label_Flow_Run_To_NoFlow", resourceCulture);
            }
        }
        
        public static string Label_Flow_Sensor {
            get {
                return ResourceManager.GetString("Label_Flow_Sensor", resourceCulture);
            }
        }
        
        public static string Label_Flow_Sensor_Check_Result {
            get {
                return ResourceManager.GetString("Label_Flow_Sensor_Check_Result", resourceCulture);
            }
        }
        
        public static string Label_Flow_Sensor_Title {
            get {
                return ResourceManager.GetString("Label_Flow_Sensor_Title", resourceCulture);
            }
        }
        
        public static string Label_Generate_Test_Report {
            get {
                return ResourceManager.GetString("Label_Generate_Test_Report", resourceCulture);
            }
        }
        
        public static string Label_HardwareSwitchProtected {
            get {
                return ResourceManager.GetString("Label_HardwareSwitchProtected", resourceCulture);
            }
        }
        
        public static string Label_Indicator_Status {
            get {
                return ResourceManager.GetString("Label_Indicator_Status", resourceCulture);
            }
        }
        
        public static string Label_Input {
            get {
                return ResourceManager.GetString("Label_Input", resourceCulture);
            }
        }
        
        public static string Label_Input_Value {
            get {
                return ResourceManager.GetString("Label_Input_Value", resourceCulture);
            }
        }
        
        public static string Label_Insulation_Resistance_EX1_C {
            get {
                return ResourceManager.GetString("Label_Insulation_Resistance_EX1_C", resourceCulture);
            }
        }
        
        public static string Label_Integral {
            get {
                return ResourceManager.GetString("Label_Integral", resourceCulture);
            }
        }
        
        public static string Label_IOType_0 {
            get {
                return ResourceManager.GetString("Label_IOType_0", resourceCulture);
            }
        }
        
        public static string Label_IOType_1 {
            get {
                return ResourceManager.GetString("Label_IOType_1", resourceCulture);
            }
        }
        
        public static string Label_IOType_10 {
            get {
                return ResourceManager.GetString("Label_IOType_10", resourceCulture);
            }
        }
        
        public static string Label_IOType_11 {
            get {
                return ResourceManager.GetString("Label_IOType_11", resourceCulture);
            }
        }
        
        public static string Label_IOType_12 {
            get {
                return ResourceManager.GetString("Label_IOType_12", resourceCulture);
            }
        }
        
        public static string Label_IOType_13 {
            get {
                return ResourceManager.GetString("Label_IOType_13", resourceCulture);
            }
        }
        
        public static string Label_IOType_14 {
            get {
                return ResourceManager.GetString("Label_IOType_14", resourceCulture);
            }
        }
        
        public static string Label_IOType_15 {
            get {
                return ResourceManager.GetString("Label_IOType_15", resourceCulture);
            }
        }
        
        public static string Label_IOType_16 {
            get {
                return ResourceManager.GetString("Label_IOType_16", resourceCulture);
            }
        }
        
        public static string Label_IOType_17 {
            get {
                return ResourceManager.GetString("Label_IOType_17", resourceCulture);
            }
        }
        
        public static string Label_IOType_18 {
            get {
                return ResourceManager.GetString("Label_IOType_18", resourceCulture);
            }
        }
        
        public static string Label_IOType_19 {
            get {
                return ResourceManager.GetString("Label_IOType_19", resourceCulture);
            }
        }
        
        public static string Label_IOType_2 {
            get {
                return ResourceManager.GetString("Label_IOType_2", resourceCulture);
            }
        }
        
        public static string Label_IOType_20 {
            get {
                return ResourceManager.GetString("Label_IOType_20", resourceCulture);
            }
        }
        
        public static string Label_IOType_3 {
            get {
                return ResourceManager.GetString("Label_IOType_3", resourceCulture);
            }
        }
        
        public static string Label_IOType_4 {
            get {
                return ResourceManager.GetString("Label_IOType_4", resourceCulture);
            }
        }
        
        public static string Label_IOType_5 {
            get {
                return ResourceManager.GetString("Label_IOType_5", resourceCulture);
            }
        }
        
        public static string Label_IOType_6 {
            get {
                return ResourceManager.GetString("Label_IOType_6", resourceCulture);
            }
        }
        
        public static string Label_IOType_7 {
            get {
                return ResourceManager.GetString("Label_IOType_7", resourceCulture);
            }
        }
        
        public static string Label_IOType_8 {
            get {
                return ResourceManager.GetString("Label_IOType_8", resourceCulture);
            }
        }
        
        public static string Label_IOType_9 {
            get {
                return ResourceManager.GetString("Label_IOType_9", resourceCulture);
            }
        }
        
        public static string Label_IR_Attention {
            get {
                return ResourceManager.GetString("Label_IR_Attention", resourceCulture);
            }
        }
        
        public static string Label_IR_Attention_Coil {
            get {
                return ResourceManager.GetString("Label_IR_Attention_Coil", resourceCulture);
            }
        }
        
        public static string Label_IR_Attention_Singal {
            get {
                return ResourceManager.GetString("Label_IR_Attention_Singal", resourceCulture);
            }
        }
        
        public static string Label_IR_Check_DoNA {
            get {
                return ResourceManager.GetString("Label_IR_Check_DoNA", resourceCulture);
            }
        }
        
        public static string Label_IR_Measure_Resistance {
            get {
                return ResourceManager.GetString("Label_IR_Measure_Resistance", resourceCulture);
            }
        }
        
        public static string Label_LastTime {
            get {
                return ResourceManager.GetString("Label_LastTime", resourceCulture);
            }
        }
        
        public static string Label_LastTime_1 {
            get {
                return ResourceManager.GetString("Label_LastTime_1", resourceCulture);
            }
        }
        
        public static string Label_LCD {
            get {
                return ResourceManager.GetString("Label_LCD", resourceCulture);
            }
        }
        
        public static string Label_LCD_Check_Result {
            get {
                return ResourceManager.GetString("Label_LCD_Check_Result", resourceCulture);
            }
        }
        
        public static string Label_LCD_Display {
            get {
                return ResourceManager.GetString("Label_LCD_Display", resourceCulture);
            }
        }
        
        public static string Label_LCD_Prompt_Message {
            get {
                return ResourceManager.GetString("Label_LCD_Prompt_Message", resourceCulture);
            }
        }
        
        public static string Label_LCD_Prompt_Message1 {
            get {
                return ResourceManager.GetString("Label_LCD_Prompt_Message1", resourceCulture);
            }
        }
        
        public static string Label_License_Agreeement {
            get {
                return ResourceManager.GetString("Label_License_Agreeement", resourceCulture);
            }
        }
        
        public static string Label_LicenseKey {
            get {
                return ResourceManager.GetString("Label_LicenseKey", resourceCulture);
            }
        }
        
        public static string Label_Load_From_DB {
            get {
                return ResourceManager.GetString("Label_Load_From_DB", resourceCulture);
            }
        }
        
        public static string Label_Load_From_Last_Setting {
            get {
                return ResourceManager.GetString("Label_Load_From_Last_Setting", resourceCulture);
            }
        }
        
        public static string Label_Magnetic_Circuit {
            get {
                return ResourceManager.GetString("Label_Magnetic_Circuit", resourceCulture);
            }
        }
        
        public static string Label_Measured {
            get {
                return ResourceManager.GetString("Label_Measured", resourceCulture);
            }
        }
        
        public static string Label_Measured_ms {
            get {
                return ResourceManager.GetString("Label_Measured_ms", resourceCulture);
            }
        }
        
        public static string Label_Measured_MΩ {
            get {
                return ResourceManager.GetString("Label_Measured_MΩ", resourceCulture);
            }
        }
        
        public static string Label_Measured_PPS {
            get {
                return ResourceManager.GetString("Label_Measured_PPS", resourceCulture);
            }
        }
        
        public static string Label_Measured_Value {
            get {
                return ResourceManager.GetString("Label_Measured_Value", resourceCulture);
            }
        }
        
        public static string Label_Next {
            get {
                return ResourceManager.GetString("Label_Next", resourceCulture);
            }
        }
        
        public static string Label_Next_To_LCD_Test {
            get {
                return ResourceManager.GetString("Label_Next_To_LCD_Test", resourceCulture);
            }
        }
        
        public static string Label_Next_To_Physical_Appearance {
            get {
                return ResourceManager.GetString("Label_Next_To_Physical_Appearance", resourceCulture);
            }
        }
        
        public static string Label_NoFlow {
            get {
                return ResourceManager.GetString("Label_NoFlow", resourceCulture);
            }
        }
        
        public static string Label_NoFlow_Completed {
            get {
                return ResourceManager.GetString("Label_NoFlow_Completed", resourceCulture);
            }
        }
        
        public static string Label_NoFlow_Run_To_Flow {
            get {
                return ResourceManager.GetString("Label_NoFlow_Run_To_Flow", resourceCulture);
            }
        }
        
        public static string Label_OFF {
            get {
                return ResourceManager.GetString("Label_OFF", resourceCulture);
            }
        }
        
        public static string Label_OK {
            get {
                return ResourceManager.GetString("Label_OK", resourceCulture);
            }
        }
        
        public static string Label_ON {
            get {
                return ResourceManager.GetString("Label_ON", resourceCulture);
            }
        }
        
        public static string Label_OpenLoop {
            get {
                return ResourceManager.GetString("Label_OpenLoop", resourceCulture);
            }
        }
        
        public static string Label_Output_ms {
            get {
                return ResourceManager.GetString("Label_Output_ms", resourceCulture);
            }
        }
        
        public static string Label_Output_Percnet {
            get {
                return ResourceManager.GetString("Label_Output_Percnet", resourceCulture);
            }
        }
        
        public static string Label_Password {
            get {
                return ResourceManager.GetString("Label_Password", resourceCulture);
            }
        }
        
        public static string Label_Physical_Appearance {
            get {
                return ResourceManager.GetString("Label_Physical_Appearance", resourceCulture);
            }
        }
        
        public static string Label_Pipe_Flow {
            get {
                return ResourceManager.GetString("Label_Pipe_Flow", resourceCulture);
            }
        }
        
        public static string Label_Pipe_NoFlow {
            get {
                return ResourceManager.GetString("Label_Pipe_NoFlow", resourceCulture);
            }
        }
        
        public static string Label_PO_Check_DoNA {
            get {
                return ResourceManager.GetString("Label_PO_Check_DoNA", resourceCulture);
            }
        }
        
        public static string Label_PO_Connection_CA150 {
            get {
                return ResourceManager.GetString("Label_PO_Connection_CA150", resourceCulture);
            }
        }
        
        public static string Label_PO_Hint_To_Magnetic_Counter {
            get {
                return ResourceManager.GetString("Label_PO_Hint_To_Magnetic_Counter", resourceCulture);
            }
        }
        
        public static string Label_PO_Output_Measure_Seconds {
            get {
                return ResourceManager.GetString("Label_PO_Output_Measure_Seconds", resourceCulture);
            }
        }
        
        public static string Label_PO1 {
            get {
                return ResourceManager.GetString("Label_PO1", resourceCulture);
            }
        }
        
        public static string Label_PO1_Output_Measure {
            get {
                return ResourceManager.GetString("Label_PO1_Output_Measure", resourceCulture);
            }
        }
        
        public static string Label_PO2 {
            get {
                return ResourceManager.GetString("Label_PO2", resourceCulture);
            }
        }
        
        public static string Label_PO2_Output_Measure {
            get {
                return ResourceManager.GetString("Label_PO2_Output_Measure", resourceCulture);
            }
        }
        
        public static string Label_PPS_Output {
            get {
                return ResourceManager.GetString("Label_PPS_Output", resourceCulture);
            }
        }
        
        public static string Label_PPS_Unit {
            get {
                return ResourceManager.GetString("Label_PPS_Unit", resourceCulture);
            }
        }
        
        public static string Label_PPS_Unit1 {
            get {
                return ResourceManager.GetString("Label_PPS_Unit1", resourceCulture);
            }
        }
        
        public static string Label_Re_Read {
            get {
                return ResourceManager.GetString("Label_Re_Read", resourceCulture);
            }
        }
        
        public static string Label_Reading {
            get {
                return ResourceManager.GetString("Label_Reading", resourceCulture);
            }
        }
        
        public static string Label_Refresh {
            get {
                return ResourceManager.GetString("Label_Refresh", resourceCulture);
            }
        }
        
        public static string Label_Remote {
            get {
                return ResourceManager.GetString("Label_Remote", resourceCulture);
            }
        }
        
        public static string Label_Report {
            get {
                return ResourceManager.GetString("Label_Report", resourceCulture);
            }
        }
        
        public static string Label_Result {
            get {
                return ResourceManager.GetString("Label_Result", resourceCulture);
            }
        }
        
        public static string Label_Result_Blank {
            get {
                return ResourceManager.GetString("Label_Result_Blank", resourceCulture);
            }
        }
        
        public static string Label_Result_Failed {
            get {
                return ResourceManager.GetString("Label_Result_Failed", resourceCulture);
            }
        }
        
        public static string Label_Result_Flow {
            get {
                return ResourceManager.GetString("Label_Result_Flow", resourceCulture);
            }
        }
        
        public static string Label_Result_NA {
            get {
                return ResourceManager.GetString("Label_Result_NA", resourceCulture);
            }
        }
        
        public static string Label_Result_NoFlow {
            get {
                return ResourceManager.GetString("Label_Result_NoFlow", resourceCulture);
            }
        }
        
        public static string Label_Result_OpenLoop {
            get {
                return ResourceManager.GetString("Label_Result_OpenLoop", resourceCulture);
            }
        }
        
        public static string Label_Result_Passed {
            get {
                return ResourceManager.GetString("Label_Result_Passed", resourceCulture);
            }
        }
        
        public static string Label_Result_Unknown {
            get {
                return ResourceManager.GetString("Label_Result_Unknown", resourceCulture);
            }
        }
        
        public static string Label_ResultFlow {
            get {
                return ResourceManager.GetString("Label_ResultFlow", resourceCulture);
            }
        }
        
        public static string Label_ResultNoFlow {
            get {
                return ResourceManager.GetString("Label_ResultNoFlow", resourceCulture);
            }
        }
        
        public static string Label_ReVerification {
            get {
                return ResourceManager.GetString("Label_ReVerification", resourceCulture);
            }
        }
        
        public static string Label_Running_Verification_Flow {
            get {
                return ResourceManager.GetString("Label_Running_Verification_Flow", resourceCulture);
            }
        }
        
        public static string Label_Running_Verification_NoFlow {
            get {
                return ResourceManager.GetString("Label_Running_Verification_NoFlow", resourceCulture);
            }
        }
        
        public static string Label_RVF_Flow {
            get {
                return ResourceManager.GetString("Label_RVF_Flow", resourceCulture);
            }
        }
        
        public static string Label_RVF_NoFlow {
            get {
                return ResourceManager.GetString("Label_RVF_NoFlow", resourceCulture);
            }
        }
        
        public static string Label_Select_Flow_Sensor_Type {
            get {
                return ResourceManager.GetString("Label_Select_Flow_Sensor_Type", resourceCulture);
            }
        }
        
        public static string Label_SelectedVerificationMode {
            get {
                return ResourceManager.GetString("Label_SelectedVerificationMode", resourceCulture);
            }
        }
        
        public static string Label_Set_Contact_Input_On {
            get {
                return ResourceManager.GetString("Label_Set_Contact_Input_On", resourceCulture);
            }
        }
        
        public static string Label_Set_Function_Switch {
            get {
                return ResourceManager.GetString("Label_Set_Function_Switch", resourceCulture);
            }
        }
        
        public static string Label_Set_Meas_Range_CPM {
            get {
                return ResourceManager.GetString("Label_Set_Meas_Range_CPM", resourceCulture);
            }
        }
        
        public static string Label_Set_Span_AM012 {
            get {
                return ResourceManager.GetString("Label_Set_Span_AM012", resourceCulture);
            }
        }
        
        public static string Label_Setting_CA150 {
            get {
                return ResourceManager.GetString("Label_Setting_CA150", resourceCulture);
            }
        }
        
        public static string Label_Setting_Value {
            get {
                return ResourceManager.GetString("Label_Setting_Value", resourceCulture);
            }
        }
        
        public static string Label_Signal_Electrode {
            get {
                return ResourceManager.GetString("Label_Signal_Electrode", resourceCulture);
            }
        }
        
        public static string Label_Skip {
            get {
                return ResourceManager.GetString("Label_Skip", resourceCulture);
            }
        }
        
        public static string Label_Skip_To_LCD_Test {
            get {
                return ResourceManager.GetString("Label_Skip_To_LCD_Test", resourceCulture);
            }
        }
        
        public static string Label_Skip_To_Physical_Appearance {
            get {
                return ResourceManager.GetString("Label_Skip_To_Physical_Appearance", resourceCulture);
            }
        }
        
        public static string Label_SoftwareProtected {
            get {
                return ResourceManager.GetString("Label_SoftwareProtected", resourceCulture);
            }
        }
        
        public static string Label_Span {
            get {
                return ResourceManager.GetString("Label_Span", resourceCulture);
            }
        }
        
        public static string Label_Span_ms {
            get {
                return ResourceManager.GetString("Label_Span_ms", resourceCulture);
            }
        }
        
        public static string Label_Standard_Circuit {
            get {
                return ResourceManager.GetString("Label_Standard_Circuit", resourceCulture);
            }
        }
        
        public static string Label_Standard_ConnectionStatus {
            get {
                return ResourceManager.GetString("Label_Standard_ConnectionStatus", resourceCulture);
            }
        }
        
        public static string Label_Standard_DeviceStatus {
            get {
                return ResourceManager.GetString("Label_Standard_DeviceStatus", resourceCulture);
            }
        }
        
        public static string Label_Standard_IndicatorCheck {
            get {
                return ResourceManager.GetString("Label_Standard_IndicatorCheck", resourceCulture);
            }
        }
        
        public static string Label_Standard_PhysicalAppearance {
            get {
                return ResourceManager.GetString("Label_Standard_PhysicalAppearance", resourceCulture);
            }
        }
        
        public static string Label_Standard_VF {
            get {
                return ResourceManager.GetString("Label_Standard_VF", resourceCulture);
            }
        }
        
        public static string Label_Standard_VF_Flow {
            get {
                return ResourceManager.GetString("Label_Standard_VF_Flow", resourceCulture);
            }
        }
        
        public static string Label_Standard_VF_NoFlow {
            get {
                return ResourceManager.GetString("Label_Standard_VF_NoFlow", resourceCulture);
            }
        }
        
        public static string Label_Start_LCD_Test {
            get {
                return ResourceManager.GetString("Label_Start_LCD_Test", resourceCulture);
            }
        }
        
        public static string Label_Start_VF {
            get {
                return ResourceManager.GetString("Label_Start_VF", resourceCulture);
            }
        }
        
        public static string Label_Stop_LCD_Test {
            get {
                return ResourceManager.GetString("Label_Stop_LCD_Test", resourceCulture);
            }
        }
        
        public static string Label_Test_Condition {
            get {
                return ResourceManager.GetString("Label_Test_Condition", resourceCulture);
            }
        }
        
        public static string Label_Time_Remaining {
            get {
                return ResourceManager.GetString("Label_Time_Remaining", resourceCulture);
            }
        }
        
        public static string Label_TramsmitterType_1AType {
            get {
                return ResourceManager.GetString("Label_TramsmitterType_1AType", resourceCulture);
            }
        }
        
        public static string Label_TramsmitterType_NANType {
            get {
                return ResourceManager.GetString("Label_TramsmitterType_NANType", resourceCulture);
            }
        }
        
        public static string Label_Transmitter {
            get {
                return ResourceManager.GetString("Label_Transmitter", resourceCulture);
            }
        }
        
        public static string Label_Transmitter_Check_DoNA {
            get {
                return ResourceManager.GetString("Label_Transmitter_Check_DoNA", resourceCulture);
            }
        }
        
        public static string Label_Transmitter_Check_Result {
            get {
                return ResourceManager.GetString("Label_Transmitter_Check_Result", resourceCulture);
            }
        }
        
        public static string Label_Transmitter_Title {
            get {
                return ResourceManager.GetString("Label_Transmitter_Title", resourceCulture);
            }
        }
        
        public static string Label_TransmitterType_4AType {
            get {
                return ResourceManager.GetString("Label_TransmitterType_4AType", resourceCulture);
            }
        }
        
        public static string Label_Unit_mA {
            get {
                return ResourceManager.GetString("Label_Unit_mA", resourceCulture);
            }
        }
        
        public static string Label_Unit_ms {
            get {
                return ResourceManager.GetString("Label_Unit_ms", resourceCulture);
            }
        }
        
        public static string Label_Unit_Percentage {
            get {
                return ResourceManager.GetString("Label_Unit_Percentage", resourceCulture);
            }
        }
        
        public static string Label_ViewDiagram {
            get {
                return ResourceManager.GetString("Label_ViewDiagram", resourceCulture);
            }
        }
        
        public static string Label_Waiting {
            get {
                return ResourceManager.GetString("Label_Waiting", resourceCulture);
            }
        }
        
        public static string Label_Welcome {
            get {
                return ResourceManager.GetString("Label_Welcome", resourceCulture);
            }
        }
        
        public static string Label_WriteProtectStatus {
            get {
                return ResourceManager.GetString("Label_WriteProtectStatus", resourceCulture);
            }
        }
        
        public static string Message_Abort {
            get {
                return ResourceManager.GetString("Message_Abort", resourceCulture);
            }
        }
        
        public static string Message_BuiltingIn_Failed {
            get {
                return ResourceManager.GetString("Message_BuiltingIn_Failed", resourceCulture);
            }
        }
        
        public static string Message_Communication_Failed {
            get {
                return ResourceManager.GetString("Message_Communication_Failed", resourceCulture);
            }
        }
        
        public static string Message_Connection_Error_Check_Close_Tool {
            get {
                return ResourceManager.GetString("Message_Connection_Error_Check_Close_Tool", resourceCulture);
            }
        }
        
        public static string Message_Connection_Error_Close_Tool {
            get {
                return ResourceManager.GetString("Message_Connection_Error_Close_Tool", resourceCulture);
            }
        }
        
        public static string Message_Connection_Error_Return_Initailezed {
            get {
                return ResourceManager.GetString("Message_Connection_Error_Return_Initailezed", resourceCulture);
            }
        }
        
        public static string Message_Enter_Service_Mode_Failed {
            get {
                return ResourceManager.GetString("Message_Enter_Service_Mode_Failed", resourceCulture);
            }
        }
        
        public static string Message_Input_Error {
            get {
                return ResourceManager.GetString("Message_Input_Error", resourceCulture);
            }
        }
        
        public static string Message_Leave_Service_Mode_Failed {
            get {
                return ResourceManager.GetString("Message_Leave_Service_Mode_Failed", resourceCulture);
            }
        }
        
        public static string Message_Loop_Current_Mode_Disable {
            get {
                return ResourceManager.GetString("Message_Loop_Current_Mode_Disable", resourceCulture);
            }
        }
        
        public static string Message_No_Find_Image_Failed {
            get {
                return ResourceManager.GetString("Message_No_Find_Image_Failed", resourceCulture);
            }
        }
        
        public static string Message_Open_Image_Failed {
            get {
                return ResourceManager.GetString("Message_Open_Image_Failed", resourceCulture);
            }
        }
        
        public static string Message_OverallStatus_Failed {
            get {
                return ResourceManager.GetString("Message_OverallStatus_Failed", resourceCulture);
            }
        }
        
        public static string Message_OverallStatus_Passed {
            get {
                return ResourceManager.GetString("Message_OverallStatus_Passed", resourceCulture);
            }
        }
        
        public static string Message_Read_AdjExe_Failed {
            get {
                return ResourceManager.GetString("Message_Read_AdjExe_Failed", resourceCulture);
            }
        }
        
        public static string Message_Read_AdjInp_Failed {
            get {
                return ResourceManager.GetString("Message_Read_AdjInp_Failed", resourceCulture);
            }
        }
        
        public static string Message_Read_Advance_Setting_Parameter_Failed {
            get {
                return ResourceManager.GetString("Message_Read_Advance_Setting_Parameter_Failed", resourceCulture);
            }
        }
        
        public static string Message_Read_AI_Function_Failed {
            get {
                return ResourceManager.GetString("Message_Read_AI_Function_Failed", resourceCulture);
            }
        }
        
        public static string Message_Read_AI_Value_First_Failed {
            get {
                return ResourceManager.GetString("Message_Read_AI_Value_First_Failed", resourceCulture);
            }
        }
        
        public static string Message_Read_AI_Value_Second_Failed {
            get {
                return ResourceManager.GetString("Message_Read_AI_Value_Second_Failed", resourceCulture);
            }
        }
        
        public static string Message_Read_AI_Value_Third_Failed {
            get {
                return ResourceManager.GetString("Message_Read_AI_Value_Third_Failed", resourceCulture);
            }
        }
        
        public static string Message_Read_Basic_Model_Code_Failed {
            get {
                return ResourceManager.GetString("Message_Read_Basic_Model_Code_Failed", resourceCulture);
            }
        }
        
        public static string Message_Read_Customer_Parameter_Failed {
            get {
                return ResourceManager.GetString("Message_Read_Customer_Parameter_Failed", resourceCulture);
            }
        }
        
        public static string Message_Read_Disp_Install_Failed {
            get {
                return ResourceManager.GetString("Message_Read_Disp_Install_Failed", resourceCulture);
            }
        }
        
        public static string Message_Read_Generical_Enchanced_Config_Failed {
            get {
                return ResourceManager.GetString("Message_Read_Generical_Enchanced_Config_Failed", resourceCulture);
            }
        }
        
        public static string Message_Read_LCD_Test_Status_Failed {
            get {
                return ResourceManager.GetString("Message_Read_LCD_Test_Status_Failed", resourceCulture);
            }
        }
        
        public static string Message_Read_Loop_Current_Mode_Failed {
            get {
                return ResourceManager.GetString("Message_Read_Loop_Current_Mode_Failed", resourceCulture);
            }
        }
        
        public static string Message_Read_Measured_Value_Failed {
            get {
                return ResourceManager.GetString("Message_Read_Measured_Value_Failed", resourceCulture);
            }
        }
        
        public static string Message_Read_Report_Parameter_Failed {
            get {
                return ResourceManager.GetString("Message_Read_Report_Parameter_Failed", resourceCulture);
            }
        }
        
        public static string Message_Read_RollBack_Parameter_Failed {
            get {
                return ResourceManager.GetString("Message_Read_RollBack_Parameter_Failed", resourceCulture);
            }
        }
        
        public static string Message_Read_Service_Parameter_Failed {
            get {
                return ResourceManager.GetString("Message_Read_Service_Parameter_Failed", resourceCulture);
            }
        }
        
        public static string Message_Read_Test_Release_Time_Failed {
            get {
                return ResourceManager.GetString("Message_Read_Test_Release_Time_Failed", resourceCulture);
            }
        }
        
        public static string Message_Read_Velocity_Check_AO2_Failed {
            get {
                return ResourceManager.GetString("Message_Read_Velocity_Check_AO2_Failed", resourceCulture);
            }
        }
        
        public static string Message_Read_Velocity_Check_Failed {
            get {
                return ResourceManager.GetString("Message_Read_Velocity_Check_Failed", resourceCulture);
            }
        }
        
        public static string Message_Read_Verification_Execution_Failed {
            get {
                return ResourceManager.GetString("Message_Read_Verification_Execution_Failed", resourceCulture);
            }
        }
        
        public static string Message_Read_Verification_No_Failed {
            get {
                return ResourceManager.GetString("Message_Read_Verification_No_Failed", resourceCulture);
            }
        }
        
        public static string Message_Read_VF_Check_Result_Exception_2 {
            get {
                return ResourceManager.GetString("Message_Read_VF_Check_Result_Exception_2", resourceCulture);
            }
        }
        
        public static string Message_Read_VF_Check_Result_Exception_3 {
            get {
                return ResourceManager.GetString("Message_Read_VF_Check_Result_Exception_3", resourceCulture);
            }
        }
        
        public static string Message_Read_VF_Check_Result_Failed {
            get {
                return ResourceManager.GetString("Message_Read_VF_Check_Result_Failed", resourceCulture);
            }
        }
        
        public static string Message_Read_Write_Protect_Failed {
            get {
                return ResourceManager.GetString("Message_Read_Write_Protect_Failed", resourceCulture);
            }
        }
        
        public static string Message_Recovery_Completed {
            get {
                return ResourceManager.GetString("Message_Recovery_Completed", resourceCulture);
            }
        }
        
        public static string Message_Reges_Four_Decimal {
            get {
                return ResourceManager.GetString("Message_Reges_Four_Decimal", resourceCulture);
            }
        }
        
        public static string Message_Reges_One_Decimal {
            get {
                return ResourceManager.GetString("Message_Reges_One_Decimal", resourceCulture);
            }
        }
        
        public static string Message_Reges_Three_Decimal {
            get {
                return ResourceManager.GetString("Message_Reges_Three_Decimal", resourceCulture);
            }
        }
        
        public static string Message_Reges_Two_Decimal {
            get {
                return ResourceManager.GetString("Message_Reges_Two_Decimal", resourceCulture);
            }
        }
        
        public static string Message_Release_Write_Protect_Failed {
            get {
                return ResourceManager.GetString("Message_Release_Write_Protect_Failed", resourceCulture);
            }
        }
        
        public static string Message_Reset_Write_Protect_Failed {
            get {
                return ResourceManager.GetString("Message_Reset_Write_Protect_Failed", resourceCulture);
            }
        }
        
        public static string Message_Rollback_AO_Failed {
            get {
                return ResourceManager.GetString("Message_Rollback_AO_Failed", resourceCulture);
            }
        }
        
        public static string Message_Rollback_In_Process {
            get {
                return ResourceManager.GetString("Message_Rollback_In_Process", resourceCulture);
            }
        }
        
        public static string Message_Rollback_Parameter {
            get {
                return ResourceManager.GetString("Message_Rollback_Parameter", resourceCulture);
            }
        }
        
        public static string Message_Save_Customer_Parameter_Failed {
            get {
                return ResourceManager.GetString("Message_Save_Customer_Parameter_Failed", resourceCulture);
            }
        }
        
        public static string Message_Save_DeviceInfo_Parameter_Failed {
            get {
                return ResourceManager.GetString("Message_Save_DeviceInfo_Parameter_Failed", resourceCulture);
            }
        }
        
        public static string Message_Save_Service_Parameter_Failed {
            get {
                return ResourceManager.GetString("Message_Save_Service_Parameter_Failed", resourceCulture);
            }
        }
        
        public static string Message_Save_VF_Check_Result_Failed {
            get {
                return ResourceManager.GetString("Message_Save_VF_Check_Result_Failed", resourceCulture);
            }
        }
        
        public static string Message_Set_Tamper_Proof {
            get {
                return ResourceManager.GetString("Message_Set_Tamper_Proof", resourceCulture);
            }
        }
        
        public static string Message_Verificating {
            get {
                return ResourceManager.GetString("Message_Verificating", resourceCulture);
            }
        }
        
        public static string Message_Write_AdjExe_Failed {
            get {
                return ResourceManager.GetString("Message_Write_AdjExe_Failed", resourceCulture);
            }
        }
        
        public static string Message_Write_AdjInp_Failed {
            get {
                return ResourceManager.GetString("Message_Write_AdjInp_Failed", resourceCulture);
            }
        }
        
        public static string Message_Write_AdjTimer_Failed {
            get {
                return ResourceManager.GetString("Message_Write_AdjTimer_Failed", resourceCulture);
            }
        }
        
        public static string Message_Write_AI_Function_Failed {
            get {
                return ResourceManager.GetString("Message_Write_AI_Function_Failed", resourceCulture);
            }
        }
        
        public static string Message_Write_AO1_Setting_Value_Failed {
            get {
                return ResourceManager.GetString("Message_Write_AO1_Setting_Value_Failed", resourceCulture);
            }
        }
        
        public static string Message_Write_AO2_Setting_Value_Failed {
            get {
                return ResourceManager.GetString("Message_Write_AO2_Setting_Value_Failed", resourceCulture);
            }
        }
        
        public static string Message_Write_Calib_High_MF_Failed {
            get {
                return ResourceManager.GetString("Message_Write_Calib_High_MF_Failed", resourceCulture);
            }
        }
        
        public static string Message_Write_Calib_Low_MF_Failed {
            get {
                return ResourceManager.GetString("Message_Write_Calib_Low_MF_Failed", resourceCulture);
            }
        }
        
        public static string Message_Write_P1_Test_Value_Failed {
            get {
                return ResourceManager.GetString("Message_Write_P1_Test_Value_Failed", resourceCulture);
            }
        }
        
        public static string Message_Write_P2_Test_Value_Failed {
            get {
                return ResourceManager.GetString("Message_Write_P2_Test_Value_Failed", resourceCulture);
            }
        }
        
        public static string Message_Write_Password_Failed {
            get {
                return ResourceManager.GetString("Message_Write_Password_Failed", resourceCulture);
            }
        }
        
        public static string Message_Write_Protect_Cancel {
            get {
                return ResourceManager.GetString("Message_Write_Protect_Cancel", resourceCulture);
            }
        }
        
        public static string Message_Write_Pulse_Status_Output_Mode_Failed {
            get {
                return ResourceManager.GetString("Message_Write_Pulse_Status_Output_Mode_Failed", resourceCulture);
            }
        }
        
        public static string Message_Write_Select_Flow_Sensor_Failed {
            get {
                return ResourceManager.GetString("Message_Write_Select_Flow_Sensor_Failed", resourceCulture);
            }
        }
        
        public static string Message_Write_Start_LCD_Test_Failed {
            get {
                return ResourceManager.GetString("Message_Write_Start_LCD_Test_Failed", resourceCulture);
            }
        }
        
        public static string Message_Write_Stop_LCD_Test_Failed {
            get {
                return ResourceManager.GetString("Message_Write_Stop_LCD_Test_Failed", resourceCulture);
            }
        }
        
        public static string Message_Write_Test_Mode_Failed {
            get {
                return ResourceManager.GetString("Message_Write_Test_Mode_Failed", resourceCulture);
            }
        }
        
        public static string Message_Write_Test_Release_Time_Failed {
            get {
                return ResourceManager.GetString("Message_Write_Test_Release_Time_Failed", resourceCulture);
            }
        }
        
        public static string Message_Write_Verification_Execution_Failed {
            get {
                return ResourceManager.GetString("Message_Write_Verification_Execution_Failed", resourceCulture);
            }
        }
        
        public static string Message_Write_Verification_No_Failed {
            get {
                return ResourceManager.GetString("Message_Write_Verification_No_Failed", resourceCulture);
            }
        }
        
        public static string Message_Write_Verification_Not_Execution_Failed {
            get {
                return ResourceManager.GetString("Message_Write_Verification_Not_Execution_Failed", resourceCulture);
            }
        }
        
        public static global::System.Drawing.Bitmap NA {
            get {
                object obj = ResourceManager.GetObject("NA", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }
        
        public static global::System.Drawing.Bitmap Passed {
            get {
                object obj = ResourceManager.GetObject("Passed", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }
        
        public static string PO_Result_Name_100pps {
            get {
                return ResourceManager.GetString("PO_Result_Name_100pps", resourceCulture);
            }
        }
        
        public static string PO_Result_Name_2pps {
            get {
                return ResourceManager.GetString("PO_Result_Name_2pps", resourceCulture);
            }
        }
        
        public static string Report_Header {
            get {
                return ResourceManager.GetString("Report_Header", resourceCulture);
            }
        }
        
        public static string Report_Label_A_C {
            get {
                return ResourceManager.GetString("Report_Label_A_C", resourceCulture);
            }
        }
        
        public static string Report_Label_AlarmCheck {
            get {
                return ResourceManager.GetString("Report_Label_AlarmCheck", resourceCulture);
            }
        }
        
        public static string Report_Label_AlarmHistory {
            get {
                return ResourceManager.GetString("Report_Label_AlarmHistory", resourceCulture);
            }
        }
        
        public static string Report_Label_AnalogInput {
            get {
                return ResourceManager.GetString("Report_Label_AnalogInput", resourceCulture);
            }
        }
        
        public static string Report_Label_AnalogOutput {
            get {
                return ResourceManager.GetString("Report_Label_AnalogOutput", resourceCulture);
            }
        }
        
        public static string Report_Label_AO1 {
            get {
                return ResourceManager.GetString("Report_Label_AO1", resourceCulture);
            }
        }
        
        public static string Report_Label_AO2 {
            get {
                return ResourceManager.GetString("Report_Label_AO2", resourceCulture);
            }
        }
        
        public static string Report_Label_B_C {
            get {
                return ResourceManager.GetString("Report_Label_B_C", resourceCulture);
            }
        }
        
        public static string Report_Label_CableConnection {
            get {
                return ResourceManager.GetString("Report_Label_CableConnection", resourceCulture);
            }
        }
        
        public static string Report_Label_CalculationCircuit {
            get {
                return ResourceManager.GetString("Report_Label_CalculationCircuit", resourceCulture);
            }
        }
        
        public static string Report_Label_Circuit {
            get {
                return ResourceManager.GetString("Report_Label_Circuit", resourceCulture);
            }
        }
        
        public static string Report_Label_Circuit_Flow {
            get {
                return ResourceManager.GetString("Report_Label_Circuit_Flow", resourceCulture);
            }
        }
        
        public static string Report_Label_Circuit_NoFlow {
            get {
                return ResourceManager.GetString("Report_Label_Circuit_NoFlow", resourceCulture);
            }
        }
        
        public static string Report_Label_Coil {
            get {
                return ResourceManager.GetString("Report_Label_Coil", resourceCulture);
            }
        }
        
        public static string Report_Label_ConnectionStatus {
            get {
                return ResourceManager.GetString("Report_Label_ConnectionStatus", resourceCulture);
            }
        }
        
        public static string Report_Label_Date {
            get {
                return ResourceManager.GetString("Report_Label_Date", resourceCulture);
            }
        }
        
        public static string Report_Label_DateofTest {
            get {
                return ResourceManager.GetString("Report_Label_DateofTest", resourceCulture);
            }
        }
        
        public static string Report_Label_DetailOfTestDate {
            get {
                return ResourceManager.GetString("Report_Label_DetailOfTestDate", resourceCulture);
            }
        }
        
        public static string Report_Label_DeviceStatus {
            get {
                return ResourceManager.GetString("Report_Label_DeviceStatus", resourceCulture);
            }
        }
        
        public static string Report_Label_Drawer {
            get {
                return ResourceManager.GetString("Report_Label_Drawer", resourceCulture);
            }
        }
        
        public static string Report_Label_EnhancedVerification {
            get {
                return ResourceManager.GetString("Report_Label_EnhancedVerification", resourceCulture);
            }
        }
        
        public static string Report_Label_Error {
            get {
                return ResourceManager.GetString("Report_Label_Error", resourceCulture);
            }
        }
        
        public static string Report_Label_EX1C {
            get {
                return ResourceManager.GetString("Report_Label_EX1C", resourceCulture);
            }
        }
        
        public static string Report_Label_ExcitationCircuit {
            get {
                return ResourceManager.GetString("Report_Label_ExcitationCircuit", resourceCulture);
            }
        }
        
        public static string Report_Label_Flow {
            get {
                return ResourceManager.GetString("Report_Label_Flow", resourceCulture);
            }
        }
        
        public static string Report_Label_FlowSensor {
            get {
                return ResourceManager.GetString("Report_Label_FlowSensor", resourceCulture);
            }
        }
        
        public static string Report_Label_HighMF {
            get {
                return ResourceManager.GetString("Report_Label_HighMF", resourceCulture);
            }
        }
        
        public static string Report_Label_HighMF_EDF {
            get {
                return ResourceManager.GetString("Report_Label_HighMF_EDF", resourceCulture);
            }
        }
        
        public static string Report_Label_IndicatorBCheck {
            get {
                return ResourceManager.GetString("Report_Label_IndicatorBCheck", resourceCulture);
            }
        }
        
        public static string Report_Label_IndicatorBoardRev {
            get {
                return ResourceManager.GetString("Report_Label_IndicatorBoardRev", resourceCulture);
            }
        }
        
        public static string Report_Label_IndicatorStatus {
            get {
                return ResourceManager.GetString("Report_Label_IndicatorStatus", resourceCulture);
            }
        }
        
        public static string Report_Label_InputValue {
            get {
                return ResourceManager.GetString("Report_Label_InputValue", resourceCulture);
            }
        }
        
        public static string Report_Label_InsulationResistance {
            get {
                return ResourceManager.GetString("Report_Label_InsulationResistance", resourceCulture);
            }
        }
        
        public static string Report_Label_InsulationResistance_Coil {
            get {
                return ResourceManager.GetString("Report_Label_InsulationResistance_Coil", resourceCulture);
            }
        }
        
        public static string Report_Label_InsulationResistance_Signal {
            get {
                return ResourceManager.GetString("Report_Label_InsulationResistance_Signal", resourceCulture);
            }
        }
        
        public static string Report_Label_Integral {
            get {
                return ResourceManager.GetString("Report_Label_Integral", resourceCulture);
            }
        }
        
        public static string Report_Label_IOType {
            get {
                return ResourceManager.GetString("Report_Label_IOType", resourceCulture);
            }
        }
        
        public static string Report_Label_Item {
            get {
                return ResourceManager.GetString("Report_Label_Item", resourceCulture);
            }
        }
        
        public static string Report_Label_LCDDisplay {
            get {
                return ResourceManager.GetString("Report_Label_LCDDisplay", resourceCulture);
            }
        }
        
        public static string Report_Label_LegendSymbols {
            get {
                return ResourceManager.GetString("Report_Label_LegendSymbols", resourceCulture);
            }
        }
        
        public static string Report_Label_LowMF {
            get {
                return ResourceManager.GetString("Report_Label_LowMF", resourceCulture);
            }
        }
        
        public static string Report_Label_LowMF_EDF {
            get {
                return ResourceManager.GetString("Report_Label_LowMF_EDF", resourceCulture);
            }
        }
        
        public static string Report_Label_MagneticCircuit {
            get {
                return ResourceManager.GetString("Report_Label_MagneticCircuit", resourceCulture);
            }
        }
        
        public static string Report_Label_MainBoardRev {
            get {
                return ResourceManager.GetString("Report_Label_MainBoardRev", resourceCulture);
            }
        }
        
        public static string Report_Label_Measured {
            get {
                return ResourceManager.GetString("Report_Label_Measured", resourceCulture);
            }
        }
        
        public static string Report_Label_MSCode {
            get {
                return ResourceManager.GetString("Report_Label_MSCode", resourceCulture);
            }
        }
        
        public static string Report_Label_MSCode_FlowSensor {
            get {
                return ResourceManager.GetString("Report_Label_MSCode_FlowSensor", resourceCulture);
            }
        }
        
        public static string Report_Label_MSCode_Transmitter {
            get {
                return ResourceManager.GetString("Report_Label_MSCode_Transmitter", resourceCulture);
            }
        }
        
        public static string Report_Label_NoFlow {
            get {
                return ResourceManager.GetString("Report_Label_NoFlow", resourceCulture);
            }
        }
        
        public static string Report_Label_NoFlowFlow {
            get {
                return ResourceManager.GetString("Report_Label_NoFlowFlow", resourceCulture);
            }
        }
        
        public static string Report_Label_NominalSize {
            get {
                return ResourceManager.GetString("Report_Label_NominalSize", resourceCulture);
            }
        }
        
        public static string Report_Label_OperationTime {
            get {
                return ResourceManager.GetString("Report_Label_OperationTime", resourceCulture);
            }
        }
        
        public static string Report_Label_OverallStatus {
            get {
                return ResourceManager.GetString("Report_Label_OverallStatus", resourceCulture);
            }
        }
        
        public static string Report_Label_Passed {
            get {
                return ResourceManager.GetString("Report_Label_Passed", resourceCulture);
            }
        }
        
        public static string Report_Label_PhysicalAppearance {
            get {
                return ResourceManager.GetString("Report_Label_PhysicalAppearance", resourceCulture);
            }
        }
        
        public static string Report_Label_PO1 {
            get {
                return ResourceManager.GetString("Report_Label_PO1", resourceCulture);
            }
        }
        
        public static string Report_Label_PO2 {
            get {
                return ResourceManager.GetString("Report_Label_PO2", resourceCulture);
            }
        }
        
        public static string Report_Label_PulseOutput {
            get {
                return ResourceManager.GetString("Report_Label_PulseOutput", resourceCulture);
            }
        }
        
        public static string Report_Label_PVDamping {
            get {
                return ResourceManager.GetString("Report_Label_PVDamping", resourceCulture);
            }
        }
        
        public static string Report_Label_PVSpan {
            get {
                return ResourceManager.GetString("Report_Label_PVSpan", resourceCulture);
            }
        }
        
        public static string Report_Label_Remote {
            get {
                return ResourceManager.GetString("Report_Label_Remote", resourceCulture);
            }
        }
        
        public static string Report_Label_Result {
            get {
                return ResourceManager.GetString("Report_Label_Result", resourceCulture);
            }
        }
        
        public static string Report_Label_SensorBoardRev {
            get {
                return ResourceManager.GetString("Report_Label_SensorBoardRev", resourceCulture);
            }
        }
        
        public static string Report_Label_SerialNo_FlowSensor {
            get {
                return ResourceManager.GetString("Report_Label_SerialNo_FlowSensor", resourceCulture);
            }
        }
        
        public static string Report_Label_SerialNo_Transmitter {
            get {
                return ResourceManager.GetString("Report_Label_SerialNo_Transmitter", resourceCulture);
            }
        }
        
        public static string Report_Label_SettingValue {
            get {
                return ResourceManager.GetString("Report_Label_SettingValue", resourceCulture);
            }
        }
        
        public static string Report_Label_SignalElectrode {
            get {
                return ResourceManager.GetString("Report_Label_SignalElectrode", resourceCulture);
            }
        }
        
        public static string Report_Label_Signature {
            get {
                return ResourceManager.GetString("Report_Label_Signature", resourceCulture);
            }
        }
        
        public static string Report_Label_StandardVerification {
            get {
                return ResourceManager.GetString("Report_Label_StandardVerification", resourceCulture);
            }
        }
        
        public static string Report_Label_Tag {
            get {
                return ResourceManager.GetString("Report_Label_Tag", resourceCulture);
            }
        }
        
        public static string Report_Label_TestCondition {
            get {
                return ResourceManager.GetString("Report_Label_TestCondition", resourceCulture);
            }
        }
        
        public static string Report_Label_Transmitter {
            get {
                return ResourceManager.GetString("Report_Label_Transmitter", resourceCulture);
            }
        }
        
        public static string Report_Label_VelocityCheck {
            get {
                return ResourceManager.GetString("Report_Label_VelocityCheck", resourceCulture);
            }
        }
        
        public static string Report_Label_VerificationItem {
            get {
                return ResourceManager.GetString("Report_Label_VerificationItem", resourceCulture);
            }
        }
        
        public static string Report_Label_Zero {
            get {
                return ResourceManager.GetString("Report_Label_Zero", resourceCulture);
            }
        }
        
        public static string Report_Version {
            get {
                return ResourceManager.GetString("Report_Version", resourceCulture);
            }
        }
        
        public static string ReportView_Comments {
            get {
                return ResourceManager.GetString("ReportView_Comments", resourceCulture);
            }
        }
        
        public static string ReportView_Date {
            get {
                return ResourceManager.GetString("ReportView_Date", resourceCulture);
            }
        }
        
        public static string ReportView_Drawer {
            get {
                return ResourceManager.GetString("ReportView_Drawer", resourceCulture);
            }
        }
        
        public static string ReportView_Title {
            get {
                return ResourceManager.GetString("ReportView_Title", resourceCulture);
            }
        }
        
        public static string Resport_Label_Comments {
            get {
                return ResourceManager.GetString("Resport_Label_Comments", resourceCulture);
            }
        }
        
        public static string Resport_Label_Inconclusive {
            get {
                return ResourceManager.GetString("Resport_Label_Inconclusive", resourceCulture);
            }
        }
        
        public static string Resport_Label_NotPerformed {
            get {
                return ResourceManager.GetString("Resport_Label_NotPerformed", resourceCulture);
            }
        }
        
        public static string RollbackFileName {
            get {
                return ResourceManager.GetString("RollbackFileName", resourceCulture);
            }
        }
        
        public static string Set_Output_Knob {
            get {
                return ResourceManager.GetString("Set_Output_Knob", resourceCulture);
            }
        }
        
        public static string Setp_CA150_Setting {
            get {
                return ResourceManager.GetString("Setp_CA150_Setting", resourceCulture);
            }
        }
        
        public static string Setp_Output_Measure {
            get {
                return ResourceManager.GetString("Setp_Output_Measure", resourceCulture);
            }
        }
        
        public static string Standard_Step_LCDTest {
            get {
                return ResourceManager.GetString("Standard_Step_LCDTest", resourceCulture);
            }
        }
        
        public static string Standard_Step_PhysicalAppearance {
            get {
                return ResourceManager.GetString("Standard_Step_PhysicalAppearance", resourceCulture);
            }
        }
        
        public static string Standard_Step_Prepare {
            get {
                return ResourceManager.GetString("Standard_Step_Prepare", resourceCulture);
            }
        }
        
        public static string Standard_Step_RunningVerification {
            get {
                return ResourceManager.GetString("Standard_Step_RunningVerification", resourceCulture);
            }
        }
        
        public static string Standard_Step_SelectVerificationOrder {
            get {
                return ResourceManager.GetString("Standard_Step_SelectVerificationOrder", resourceCulture);
            }
        }
        
        public static string Standard_Step_VerificationCompleted {
            get {
                return ResourceManager.GetString("Standard_Step_VerificationCompleted", resourceCulture);
            }
        }
        
        public static string Start_Verification_Flow {
            get {
                return ResourceManager.GetString("Start_Verification_Flow", resourceCulture);
            }
        }
        
        public static string Start_Verification_No_Flow {
            get {
                return ResourceManager.GetString("Start_Verification_No_Flow", resourceCulture);
            }
        }
        
        public static string StartMode_OfflineMode {
            get {
                return ResourceManager.GetString("StartMode_OfflineMode", resourceCulture);
            }
        }
        
        public static string StartMode_OnlineMode {
            get {
                return ResourceManager.GetString("StartMode_OnlineMode", resourceCulture);
            }
        }
        
        public static string Step_Attention {
            get {
                return ResourceManager.GetString("Step_Attention", resourceCulture);
            }
        }
        
        public static string Step_Connection {
            get {
                return ResourceManager.GetString("Step_Connection", resourceCulture);
            }
        }
        
        public static string Step_Enter_Input_Value {
            get {
                return ResourceManager.GetString("Step_Enter_Input_Value", resourceCulture);
            }
        }
        
        public static string Step_Enter_Measured_Value {
            get {
                return ResourceManager.GetString("Step_Enter_Measured_Value", resourceCulture);
            }
        }
        
        public static string Step_Measure_Resistance {
            get {
                return ResourceManager.GetString("Step_Measure_Resistance", resourceCulture);
            }
        }
        
        public static string Step_Output_Measure {
            get {
                return ResourceManager.GetString("Step_Output_Measure", resourceCulture);
            }
        }
        
        public static string Step_Output_Measure_0 {
            get {
                return ResourceManager.GetString("Step_Output_Measure_0", resourceCulture);
            }
        }
        
        public static string Step_Output_Measure_100 {
            get {
                return ResourceManager.GetString("Step_Output_Measure_100", resourceCulture);
            }
        }
        
        public static string Step_Output_Measure_25 {
            get {
                return ResourceManager.GetString("Step_Output_Measure_25", resourceCulture);
            }
        }
        
        public static string Step_Output_Measure_50 {
            get {
                return ResourceManager.GetString("Step_Output_Measure_50", resourceCulture);
            }
        }
        
        public static string Step_Output_Measure_75 {
            get {
                return ResourceManager.GetString("Step_Output_Measure_75", resourceCulture);
            }
        }
        
        public static string Step_Reading_Measured_Value {
            get {
                return ResourceManager.GetString("Step_Reading_Measured_Value", resourceCulture);
            }
        }
        
        public static string Step_Result {
            get {
                return ResourceManager.GetString("Step_Result", resourceCulture);
            }
        }
        
        public static string Step_Set_Function_Switch {
            get {
                return ResourceManager.GetString("Step_Set_Function_Switch", resourceCulture);
            }
        }
        
        public static string Step_Set_Span_AM012 {
            get {
                return ResourceManager.GetString("Step_Set_Span_AM012", resourceCulture);
            }
        }
        
        public static string Str_IO_AI_Active {
            get {
                return ResourceManager.GetString("Str_IO_AI_Active", resourceCulture);
            }
        }
        
        public static string Str_IO_AI_Passive {
            get {
                return ResourceManager.GetString("Str_IO_AI_Passive", resourceCulture);
            }
        }
        
        public static string Str_IO_ALM_GPIO {
            get {
                return ResourceManager.GetString("Str_IO_ALM_GPIO", resourceCulture);
            }
        }
        
        public static string Str_IO_AO1_Active {
            get {
                return ResourceManager.GetString("Str_IO_AO1_Active", resourceCulture);
            }
        }
        
        public static string Str_IO_AO1_Passive {
            get {
                return ResourceManager.GetString("Str_IO_AO1_Passive", resourceCulture);
            }
        }
        
        public static string Str_IO_AO2_Active {
            get {
                return ResourceManager.GetString("Str_IO_AO2_Active", resourceCulture);
            }
        }
        
        public static string Str_IO_AO2_Passive {
            get {
                return ResourceManager.GetString("Str_IO_AO2_Passive", resourceCulture);
            }
        }
        
        public static string Str_IO_Modbus {
            get {
                return ResourceManager.GetString("Str_IO_Modbus", resourceCulture);
            }
        }
        
        public static string Str_IO_NA {
            get {
                return ResourceManager.GetString("Str_IO_NA", resourceCulture);
            }
        }
        
        public static string Str_IO_Not_Defined {
            get {
                return ResourceManager.GetString("Str_IO_Not_Defined", resourceCulture);
            }
        }
        
        public static string Str_IO_PO1_SO1_Passive {
            get {
                return ResourceManager.GetString("Str_IO_PO1_SO1_Passive", resourceCulture);
            }
        }
        
        public static string Str_IO_PO2_SO2_Active {
            get {
                return ResourceManager.GetString("Str_IO_PO2_SO2_Active", resourceCulture);
            }
        }
        
        public static string Str_IO_PO2_SO2_Passive {
            get {
                return ResourceManager.GetString("Str_IO_PO2_SO2_Passive", resourceCulture);
            }
        }
        
        public static string Str_IO_SI11_GPIO {
            get {
                return ResourceManager.GetString("Str_IO_SI11_GPIO", resourceCulture);
            }
        }
        
        public static string Str_IO_SI12_GPIO {
            get {
                return ResourceManager.GetString("Str_IO_SI12_GPIO", resourceCulture);
            }
        }
        
        public static string Str_IO_SI3_VFree {
            get {
                return ResourceManager.GetString("Str_IO_SI3_VFree", resourceCulture);
            }
        }
        
        public static string Str_IO_SO11_GPIO {
            get {
                return ResourceManager.GetString("Str_IO_SO11_GPIO", resourceCulture);
            }
        }
        
        public static string Str_IO_SO12_GPIO {
            get {
                return ResourceManager.GetString("Str_IO_SO12_GPIO", resourceCulture);
            }
        }
        
        public static string Str_IO_SO3_Passive {
            get {
                return ResourceManager.GetString("Str_IO_SO3_Passive", resourceCulture);
            }
        }
        
        public static string Str_IO_UnKonwn {
            get {
                return ResourceManager.GetString("Str_IO_UnKonwn", resourceCulture);
            }
        }
        
        public static string Str_IO1 {
            get {
                return ResourceManager.GetString("Str_IO1", resourceCulture);
            }
        }
        
        public static string Str_IO2 {
            get {
                return ResourceManager.GetString("Str_IO2", resourceCulture);
            }
        }
        
        public static string Str_IO3 {
            get {
                return ResourceManager.GetString("Str_IO3", resourceCulture);
            }
        }
        
        public static string Str_IO4 {
            get {
                return ResourceManager.GetString("Str_IO4", resourceCulture);
            }
        }
        
        public static string Str_IO5 {
            get {
                return ResourceManager.GetString("Str_IO5", resourceCulture);
            }
        }
        
        public static string Str_IO6 {
            get {
                return ResourceManager.GetString("Str_IO6", resourceCulture);
            }
        }
        
        public static string Str_IO7 {
            get {
                return ResourceManager.GetString("Str_IO7", resourceCulture);
            }
        }
        
        public static string Str_IO8 {
            get {
                return ResourceManager.GetString("Str_IO8", resourceCulture);
            }
        }
        
        public static string String_Reading_Parameter {
            get {
                return ResourceManager.GetString("String_Reading_Parameter", resourceCulture);
            }
        }
        
        public static string Time_Remaining_Percent {
            get {
                return ResourceManager.GetString("Time_Remaining_Percent", resourceCulture);
            }
        }
        
        public static string Title_ADMAG_Verification_Tool {
            get {
                return ResourceManager.GetString("Title_ADMAG_Verification_Tool", resourceCulture);
            }
        }
        
        public static string Tramsmitter_Result_Name_0 {
            get {
                return ResourceManager.GetString("Tramsmitter_Result_Name_0", resourceCulture);
            }
        }
        
        public static string Tramsmitter_Result_Name_100 {
            get {
                return ResourceManager.GetString("Tramsmitter_Result_Name_100", resourceCulture);
            }
        }
        
        public static string Tramsmitter_Result_Name_25 {
            get {
                return ResourceManager.GetString("Tramsmitter_Result_Name_25", resourceCulture);
            }
        }
        
        public static string Tramsmitter_Result_Name_50 {
            get {
                return ResourceManager.GetString("Tramsmitter_Result_Name_50", resourceCulture);
            }
        }
        
        public static string Tramsmitter_Result_Name_75 {
            get {
                return ResourceManager.GetString("Tramsmitter_Result_Name_75", resourceCulture);
            }
        }
        
        public static string Message_License_File_Load_Failed {
            get {
                return ResourceManager.GetString("Message_License_File_Load_Failed", resourceCulture);
            }
        }
        
        public static string Message_OverallStatus_Passed2 {
            get {
                return ResourceManager.GetString("Message_OverallStatus_Passed2", resourceCulture);
            }
        }
        
        public static string Message_OverallStatus_Passed4 {
            get {
                return ResourceManager.GetString("Message_OverallStatus_Passed4", resourceCulture);
            }
        }
        
        public static string Message_Rollback_Error_Tips {
            get {
                return ResourceManager.GetString("Message_Rollback_Error_Tips", resourceCulture);
            }
        }
        
        public static string Message_Rollback_Note {
            get {
                return ResourceManager.GetString("Message_Rollback_Note", resourceCulture);
            }
        }
        
        public static string Message_VFOrderFlag_Check {
            get {
                return ResourceManager.GetString("Message_VFOrderFlag_Check", resourceCulture);
            }
        }
        
        public static string Report_Label_FNRMF {
            get {
                return ResourceManager.GetString("Report_Label_FNRMF", resourceCulture);
            }
        }
        
        public static string Report_Label_MeasureMode {
            get {
                return ResourceManager.GetString("Report_Label_MeasureMode", resourceCulture);
            }
        }
        
        public static string Report_Label_STDMF {
            get {
                return ResourceManager.GetString("Report_Label_STDMF", resourceCulture);
            }
        }
    }
}
