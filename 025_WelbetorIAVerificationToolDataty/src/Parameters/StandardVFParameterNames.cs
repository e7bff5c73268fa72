/*
 * Named string constants for the device's verification parameters, so callers refer to each
 * parameter through a member rather than repeating its text. The values are compile-time
 * constants, so they are copied into calling assemblies at build time. A changed value therefore
 * takes effect elsewhere only after those assemblies are rebuilt. Spacing and case are part of
 * each value and are kept exactly, as in the entries with a doubled space.
 */
namespace Welbetor.IA.VerificationTool.Datatypes.Parameters
{
    /// <summary>
    /// The class holds only constants and has no instance members.
    /// </summary>
    public class StandardVFParameterNames
    {
        /// <summary>
        /// VF开始
        /// </summary>
        public const string VerificationExecution = "Verification Execution";

        /// <summary>
        /// 模式选择
        /// </summary>
        public const string VerificationMode = "Verification mode";

        /// <summary>
        /// 最大时长
        /// </summary>
        public const string VFExecutionMaxTime = "VF execution max time";

        /// <summary>
        /// 总进度值
        /// </summary>
        public const string VFExecutionProgress = "VF execution progress";

        /// <summary>
        /// 进度状态
        /// </summary>
        public const string VFExecutionStatus = "VF execution status";

        /// <summary>
        /// VF次数
        /// </summary>
        public const string VerificationNo = "Verification No";

        /// <summary>
        /// VF结果
        /// </summary>
        public const string VFCheckResult = "VF check result";

        /// <summary>
        /// VF时间
        /// </summary>
        public const string VFOperationTime = "VF Operation time";

        /// <summary>
        /// DO输出状态
        /// </summary>
        public const string DiagnosticOutput = "Diagnostic output";

        /// <summary>
        /// 磁场电路结果
        /// </summary>
        public const string MagneticCircuitResult = "Magnetic circuit result";

        /// <summary>
        /// 激励电路结果
        /// </summary>
        public const string ExcitingCircuitResult = "Exciting circuit result";

        /// <summary>
        /// 计算电路结果
        /// </summary>
        public const string CalculationCircuitResult = "Calculation circuit result";

        /// <summary>
        /// 设备状态结果
        /// </summary>
        public const string DeviceStatusResult = "Device status result";

        /// <summary>
        /// 连接状态结果
        /// </summary>
        public const string ConnectionStatusResult = "Connection status result";

        /// <summary>
        /// 绝缘阈值
        /// </summary>
        public const string CoilInsulationThreshold = "Coil insulation threshold";

        /// <summary>
        /// 与上一次对比结果
        /// </summary>
        public const string IEXCompare = "IEX Compare";

        /// <summary>
        /// 进入服务模式
        /// </summary>
        public const string EnterServiceMode = "Enter Service Mode";

        /// <summary>
        /// 退出服务模式
        /// </summary>
        public const string LeaveServiceMode = "Leave Service Mode";
        

        /// <summary>
        /// Every value from here to IndicatorStatus also appears as a literal in
        /// VerificationToolServiceParameter.ServiceParameters. A change to one of these strings
        /// must be repeated there to keep the two in step. The constants above this point are not
        /// in that list.
        /// </summary>
        public const string VFAlarm0 = "VF alarm 0";

        public const string VFAlarm1 = "VF alarm 1";

        public const string VFAlarm2 = "VF alarm 2";

        public const string VFAlarm3 = "VF alarm 3";

        public const string VFAlarm4 = "VF alarm 4";

        public const string VFAlarm5 = "VF alarm 5";

        public const string VFAlarm6 = "VF alarm 6";
      

        /// <summary>
        /// Six history slots numbered 0 to 5, one fewer than the seven alarm slots above.
        /// </summary>
        public const string VFAlarmHistory0 = "VF alarm history 0";

        public const string VFAlarmHistory1 = "VF alarm history 1";

        public const string VFAlarmHistory2 = "VF alarm history 2";

        public const string VFAlarmHistory3 = "VF alarm history 3";

        public const string VFAlarmHistory4 = "VF alarm history 4";

        public const string VFAlarmHistory5 = "VF alarm history 5";
        

        /// <summary>
        /// Status and result names for individual checks; see the note at VFAlarm0 about their
        /// copies.
        /// </summary>
        public const string CableConnectStatus = "Cable connect status";

        public const string ReverseCalcResult = "Reverse calc result";


        public const string VFTimer = "VF Timer";

        public const string ElectrodeInsulationStatus = "Electrode insulation status";

        public const string CoilInsulationStatus = "Coil insulation status";

        public const string ZeroLCheckResult = "Zero(L) check result";

        public const string ZeroHCheckResult = "Zero(H) check result";

        public const string ElecADCVResult = "Elec(A) DCV result";

        public const string ElecBDCVResult = "Elec(B) DCV result";

        public const string AdhesiveRResult = "Adhesive R result";

        public const string DFLFlow = "DF(L) flow";

        public const string DFHflow = "DF(H) flow";

        public const string IexCheckResult = "Iex check result";

        public const string VexCheckResult = "Vex check result";

        public const string AdhesiveRatio = "Adhesive ratio";

        public const string IexAverage1 = "Iex average 1";

        public const string IexAverage2 = "Iex average 2";

        public const string VpeakExcitationOn = "Vpeak excitation on";

        public const string VpeakExcitationOff = "Vpeak excitation off";

        /// <summary>
        /// The value has two spaces between Electrode and check, as do ElectrodeCheckA,
        /// ElectrodeCheckB and the matching ServiceParameters entries. Collapsing them to one space
        /// would make the texts differ.
        /// </summary>
        public const string ElectrodeCheckAB = "Electrode  check AB";

        public const string ElectrodeCheckA = "Electrode  check A";

        public const string ElectrodeCheckB = "Electrode  check B";

        public const string VFModuleStatus = "VF Module Status";

        public const string DispInstall = "Disp install";

        public const string IndicatorStatus = "Indicator status";

        /// <summary>
        /// This is the only name from VFAlarm0 onward that ServiceParameters does not list.
        /// </summary>
        public const string LCDTest = "LCD test";
    }
}
