using System;
using System.Collections.Generic;
using System.Linq;
using Welbetor.IA.VerificationTool.Datatypes;
using Welbetor.IA.VerificationTool.Datatypes.Parameters;
using Welbetor.IA.Dtm.AdvanceFunction.DataTypes;

namespace Welbetor.IA.VerificationTool.UI.Model
{
    /// <summary>
    /// Contract for reading and writing device parameters by name. It also exposes each setting the
    /// check relies on as a typed value, so callers do not have to convert raw values themselves.
    /// </summary>
    public interface IDeviceVariableManager
    {
        /// <summary>
        /// Gets the variables.
        /// </summary>
        /// <value>The variables.</value>
        List<Variable> Variables { get; }

        /// <summary>
        /// Finds the variable.
        /// </summary>
        /// <param name="name">The name.</param>
        /// <returns>Variable.</returns>
        Variable FindVariable(string name);

        /// <summary>
        /// Sets the value of the variable.
        /// </summary>
        /// <param name="name">The name.</param>
        /// <param name="value">The value.</param>
        /// <returns><c>true</c> if successful, <c>false</c> otherwise.</returns>
        bool SetVariableValue(string name, DataValue value);

        /// <summary>
        /// Gets the value of the variable.
        /// </summary>
        /// <param name="name">The name.</param>
        /// <returns>DataValue.</returns>
        DataValue GetVariableValue(string name);

        /// <summary>
        /// Gets the variable value bytes.
        /// </summary>
        /// <param name="name">The name.</param>
        /// <returns>BinaryByteArrayValue.</returns>
        BinaryByteArrayValue GetVariableValueBytes(string name);

        /// <summary>
        /// Gets the variable value bytes.
        /// </summary>
        /// <param name="v">The v.</param>
        /// <returns>BinaryByteArrayValue.</returns>
        BinaryByteArrayValue GetVariableValueBytes(Variable v);

        /// <summary>
        /// Converts the variable from bytes.
        /// </summary>
        /// <param name="id">The id.</param>
        /// <param name="value">The value.</param>
        /// <returns>DataValue.</returns>
        DataValue ConvertVariableFromBytes(string id, BinaryByteArrayValue value);

        /// <summary>
        /// Creates the rolback parameter.
        /// </summary>
        /// <param name="name">The name.</param>
        /// <returns>VerificationToolRollbackParameter.</returns>
        VerificationToolRollbackParameter CreateRolbackParameter(string name);

        /// <summary>
        /// Creates the rolback parameter.
        /// </summary>
        /// <param name="name">The name.</param>
        /// <param name="value">The value.</param>
        /// <returns>VerificationToolRollbackParameter.</returns>
        VerificationToolRollbackParameter CreateRolbackParameter(string name, byte[] value);

        /// <summary>
        /// Gets the variables data  type 
        /// </summary>
        /// <param name="variablesName">parameter name</param>
        /// <returns> Datatype value</returns>        
        Datatype GetVariablesDataType(string variablesName);
        
        /// <summary>
        /// Sets the enum value.
        /// </summary>
        /// <param name="id">The id.</param>
        /// <param name="value">The value.</param>
        /// <returns><c>true</c> if successful, <c>false</c> otherwise.</returns>
        bool SetEnumValue(string id, UInt32 value);

        /// <summary>
        /// Gets AIFunction.
        /// </summary>
        /// <value>AIFunctionType.</value>
        AIFunctionType AIFunction { get; }

        /// <summary>
        /// Gets TestReleaseTime.
        /// </summary>
        /// <value>AutoReleaseTimeType.</value>
        AutoReleaseTimeType TestReleaseTime { get; }

        /// <summary>
        /// Gets PulseStatusOut1Mod.
        /// </summary>
        /// <value>the PulseStatusOut1Mod.</value>
        PulseStatusOutModeType PulseStatusOutput1Mod { get; }

        /// <summary>
        /// Gets PulseStatusOut2Mod.
        /// </summary>
        /// <value>the PulseStatusOut2Mod.</value>
        PulseStatusOutModeType PulseStatusOutput2Mod { get; }

        /// <summary>
        /// Gets PulseStatusOut2ActivePulseMode.
        /// </summary>
        /// <value>the PulseStatusOut2ActivePulseMode.</value>
        ActivePulseModeType PulseStatusOut2ActivePulseMode { get; }

        /// <summary>
        /// Gets PulseOutput2Select.
        /// </summary>
        /// <value>the PulseOutput2Select.</value>
        OutputSelectType PulseOutput2Select{ get; }

        /// <summary>
        /// Gets PulseOutput2RateUnit.
        /// </summary>
        /// <value>the PulseOutput2RateUnit.</value>
        PulseOutputRateUnitType PulseOutput2RateUnit { get; }

        /// <summary>
        /// Gets PulseOutput2Width.
        /// </summary>
        /// <value>the PulseOutput2Width.</value>
        PulseOutputWidthType PulseOutput2Width { get; }

        /// <summary>
        /// Gets TransmitterType.
        /// </summary>
        /// <value>the TransmitterType.</value>
        TransmitterTypeType TransmitterType { get; }

        /// <summary>
        /// Gets SelectFlowSensor.
        /// </summary>
        /// <value>the SelectFlowSensor.</value>
        SelectFlowSensorType SelectFlowSensor { get; }

        /// <summary>
        /// Gets AdjExe.
        /// </summary>
        /// <value>the AdjExe.</value>
        AdjExeType AdjExe { get; }

        /// <summary>
        /// Gets VerificationExecution.
        /// </summary>
        /// <value>the VerificationExecution.</value>
        ExecutionType VerificationExecution { get; }

        /// <summary>
        /// Gets VerificationNo.
        /// </summary>
        /// <value>the VerificationNo.</value>
        VerificationNoType VerificationNo { get; }

        /// <summary>
        /// Gets VerificationCheckResult.
        /// </summary>
        /// <value>the VerificationCheckResult.</value>
        VerificationCheckResultType VerificationCheckResult { get; }

        /// <summary>
        /// Gets VerificationMode.
        /// </summary>
        /// <value>the VerificationMode.</value>
        VerificationModeType VerificationMode { get; }
        
        /// <summary>
        /// Gets MagneticCircuitResult.
        /// </summary>
        /// <value>the MagneticCircuitResult.</value>
        VerificationCheckResultType MagneticCircuitResult { get; }

        /// <summary>
        /// Gets ExcitingCircuitResult.
        /// </summary>
        /// <value>the ExcitingCircuitResult.</value>
        VerificationCheckResultType ExcitingCircuitResult { get; }

        /// <summary>
        /// Gets CalculationCircuitResult.
        /// </summary>
        /// <value>the CalculationCircuitResult.</value>
        VerificationCheckResultType CalculationCircuitResult { get; }

        /// <summary>
        /// Gets DeviceStatusResult.
        /// </summary>
        /// <value>the DeviceStatusResult.</value>
        VerificationCheckResultType DeviceStatusResult { get; }
        
        /// <summary>
        /// Gets ConnectionStatusResult.
        /// </summary>
        /// <value>the ConnectionStatusResult.</value>
        VerificationCheckResultType ConnectionStatusResult { get; }

        /// <summary>
        /// Gets CableConnectStatus.
        /// </summary>
        /// <value>the CableConnectStatus.</value>
        VerificationCheckResultType CableConnectStatus { get; }

        /// <summary>
        /// Gets ReverseCalcResult.
        /// </summary>
        /// <value>the ReverseCalcResult.</value>
        VerificationCheckResultType ReverseCalcResult { get; }

        /// <summary>
        /// Gets ElectrodeInsulationStatus.
        /// </summary>
        /// <value>the ElectrodeInsulationStatus.</value>
        VerificationCheckResultType ElectrodeInsulationStatus { get; }

        /// <summary>
        /// Gets CoilInsulationStatus.
        /// </summary>
        /// <value>the CoilInsulationStatus.</value>
        VerificationCheckResultType CoilInsulationStatus { get; }

        /// <summary>
        /// Gets DiagnosticOutput.
        /// </summary>
        /// <value>the DiagnosticOutput.</value>
        DiagnosticOutputType DiagnosticOutput { get; }

        /// <summary>
        /// Gets DispInstall.
        /// </summary>
        /// <value>the DispInstall.</value>
        DispInstallType DispInstall { get; }

        /// <summary>
        /// Gets LCDTest.
        /// </summary>
        /// <value>the LCDTest.</value>
        LCDTestType LCDTest { get; }

        /// <summary>
        /// Gets VFOrderFlag.
        /// </summary>
        /// <value>the VFOrderFlag.</value>
        VFOrderFlagType VFOrderFlag { get; }

        /// <summary>
        /// Gets IOType.
        /// </summary>
        /// <value>the IOType.</value>
        IOTypeType IOType { get; }

        /// <summary>
        /// Gets IO8Switch.
        /// </summary>
        /// <value>the IO8Switch.</value>
        IO8SwitchType IO8Switch { get; }

        /// <summary>
        /// Gets SPOrder.
        /// </summary>
        /// <value>the SPOrder.</value>
        SPOrderType SPOrder { get; }

        /// <summary>
        /// Gets IOTypeAO1.
        /// </summary>
        /// <value>the IOTypeAO1.</value>
        IOTypeAOType IOTypeAO1 { get; }

        /// <summary>
        /// Gets IOTypeAO2.
        /// </summary>
        /// <value>the IOTypeAO2.</value>
        IOTypeAOType IOTypeAO2 { get; }

        /// <summary>
        /// Gets IOTypePulse1.
        /// </summary>
        /// <value>the IOTypePulse1.</value>
        IOTypePls1Type IOTypePLS1 { get; }

        /// <summary>
        /// Gets IOTypePulse2.
        /// </summary>
        /// <value>the IOTypePulse2.</value>
        IOTypePls2Type IOTypePLS2 { get; }

        /// <summary>
        /// Gets IOTypeAI.
        /// </summary>
        /// <value>the IOTypeAI.</value>
        IOTypeAIType IOTypeAI { get; }

        /// <summary>
        /// Gets AO2Select.
        /// </summary>
        /// <value>the AO2Select.</value>
        OutputSelectType AO2Select { get; }

        /// <summary>
        /// Gets MeasureMode.
        /// </summary>
        /// <value>the MeasureMode.</value>
        MeasureModeType MeasureMode { get; }

        /// <summary>
        /// Gets NominalSizeUnit
        /// </summary>
        /// <value>the NominalSizeUnit.</value>
        NominalSizeUnitType NominalSizeUnit { get; }

        /// <summary>
        /// Gets PVFLowSelect
        /// </summary>
        /// <value>the PVFLowSelect.</value>
        PVFLowSelectType PVFLowSelect { get; }

        /// <summary>
        /// Gets FlowVelocityUnit.
        /// </summary>
        /// <value>the FlowVelocityUnit.</value>
        VelocityFlowUnitType VelocityFlowUnit { get; }

        /// <summary>
        /// Gets FlowRateUnit.
        /// </summary>
        /// <value>the FlowRateUnit.</value>
        VolumeFlowUnitType VolumeFlowUnit { get; }

        /// <summary>
        /// Gets FlowRateTimeUnit.
        /// </summary>
        /// <value>the FlowRateTimeUnit.</value>
        TimeUnitType TimeUnit { get; }

        /// <summary>
        /// Gets MassFlowUnit.
        /// </summary>
        /// <value>the MassFlowUnit.</value>
        MassFlowUnitType MassFlowUnit { get; }

        /// <summary>
        /// Gets DCNoiseCut.
        /// </summary>
        /// <value>the DCNoiseCut.</value>
        OnOffType DCNoiseCut { get; }

        /// <summary>
        /// Gets SensorType.
        /// </summary>
        /// <value>the SensorType.</value>
        SensorTypeType SensorType { get; }
    }    
}
