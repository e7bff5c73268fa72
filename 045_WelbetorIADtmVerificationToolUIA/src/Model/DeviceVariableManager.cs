using System.Collections.Generic;
using System.Linq;
using Welbetor.IA.Dtm.AdvanceFunction.DataTypes;
using Welbetor.IA.VerificationTool.Datatypes;
using Welbetor.IA.VerificationTool.Datatypes.Parameters;
using Welbetor.IA.VerificationTool.UI.Model;
using DataValueConverter = Welbetor.IA.Device.AdvFunc.Datatypes.Utility.DataValueConverter;

namespace Welbetor.IA.Dtm.VerificationTool.UI.AXG.HART.Model
{
    /// <summary>
    /// The device variables of one AXG verification wizard: one entry, with its data type, for each
    /// parameter of the verification tool's catalogue (VerificationToolVariables), holding the value
    /// last stored for it. Decoded enumeration settings given through SetEnumValue are kept apart
    /// from the table and read through the typed properties.
    /// </summary>
    public class DeviceVariableManager : IDeviceVariableManager
    {
        private List<Variable> variables;

        private Dictionary<string, uint> enumValues = new Dictionary<string, uint>();

        public List<Variable> Variables
        {
            get
            {
                // Built on first access; a name repeated in the catalogue is found at its first entry.
                if (variables == null)
                {
                    variables = new VerificationToolVariables().StandardVFVariables.Select(p => new Variable(p.ParameterName) { ValueType = p.ValueType }).ToList();
                }
                return variables;
            }
        }

        public Variable FindVariable(string name)
        {
            return Variables.Find(v => v.Name == name);
        }

        public bool SetVariableValue(string name, DataValue value)
        {
            Variable v = FindVariable(name);
            if (v != null)
            {
                v.Value = value;
            }
            return v != null;
        }

        public DataValue GetVariableValue(string name)
        {
            Variable v = FindVariable(name);
            return v != null ? v.Value : null;
        }

        public BinaryByteArrayValue GetVariableValueBytes(string name)
        {
            Variable v = FindVariable(name);
            return v != null ? GetVariableValueBytes(v) : null;
        }

        public BinaryByteArrayValue GetVariableValueBytes(Variable v)
        {
            return DataValueConverter.GetBytes(v.Value, v.ValueType, v.DataSize, false);
        }

        public DataValue ConvertVariableFromBytes(string id, BinaryByteArrayValue value)
        {
            Variable v = FindVariable(id);
            return v != null ? DataValueConverter.ConvertToDataValue(value, v.ValueType, v.DataSize, false) : value;
        }

        public VerificationToolRollbackParameter CreateRolbackParameter(string name)
        {
            return CreateRolbackParameter(name, this.GetVariableValueBytes(FindVariable(name)).Value);
        }

        public VerificationToolRollbackParameter CreateRolbackParameter(string name, byte[] value)
        {
            Variable v = FindVariable(name);
            VerificationToolRollbackParameter param = new VerificationToolRollbackParameter();
            param.ParameterName = name;
            param.Value = value;
            param.ValueType = (int)v.ValueType;
            return param;
        }

        public Datatype GetVariablesDataType(string variablesName)
        {
            Variable v = FindVariable(variablesName);
            return v != null ? v.ValueType : Datatype.BinaryByteArray;
        }

        /// <summary>
        /// Keeps the decoded value for the typed property of that parameter; true for every id.
        /// </summary>
        public bool SetEnumValue(string id, uint value)
        {
            enumValues[id] = value;
            return true;
        }

        /// <summary>
        /// 0 until SetEnumValue has given a value for the id.
        /// </summary>
        private uint GetEnumValue(string id)
        {
            uint value;
            enumValues.TryGetValue(id, out value);
            return value;
        }

        public AIFunctionType AIFunction { get { return (AIFunctionType)this.GetEnumValue("AI function"); } }
        public AutoReleaseTimeType TestReleaseTime { get { return (AutoReleaseTimeType)this.GetEnumValue("Test release time"); } }
        public PulseStatusOutModeType PulseStatusOutput1Mod { get { return (PulseStatusOutModeType)this.GetEnumValue("Pulse status output 1 mod"); } }
        public PulseStatusOutModeType PulseStatusOutput2Mod { get { return (PulseStatusOutModeType)this.GetEnumValue("Pulse status output 2 mod"); } }
        public ActivePulseModeType PulseStatusOut2ActivePulseMode { get { return (ActivePulseModeType)this.GetEnumValue("Pulse status out 2 active pulse mode"); } }
        public OutputSelectType PulseOutput2Select { get { return (OutputSelectType)this.GetEnumValue("Pulse output 2 select"); } }
        public PulseOutputRateUnitType PulseOutput2RateUnit { get { return (PulseOutputRateUnitType)this.GetEnumValue("Pulse output 2 rate unit"); } }
        public PulseOutputWidthType PulseOutput2Width { get { return (PulseOutputWidthType)this.GetEnumValue("Pulse output 2 width"); } }
        public TransmitterTypeType TransmitterType { get { return (TransmitterTypeType)this.GetEnumValue("Transmitter type"); } }
        public SelectFlowSensorType SelectFlowSensor { get { return (SelectFlowSensorType)this.GetEnumValue("Select flow sensor"); } }
        public AdjExeType AdjExe { get { return (AdjExeType)this.GetEnumValue("Adj Exe"); } }
        public ExecutionType VerificationExecution { get { return (ExecutionType)this.GetEnumValue("Verification Execution"); } }
        public VerificationNoType VerificationNo { get { return (VerificationNoType)this.GetEnumValue("Verification No"); } }
        public VerificationCheckResultType VerificationCheckResult { get { return (VerificationCheckResultType)this.GetEnumValue("VF check result"); } }
        public VerificationModeType VerificationMode { get { return (VerificationModeType)this.GetEnumValue("Verification mode"); } }
        public VerificationCheckResultType MagneticCircuitResult { get { return (VerificationCheckResultType)this.GetEnumValue("Magnetic circuit result"); } }
        public VerificationCheckResultType ExcitingCircuitResult { get { return (VerificationCheckResultType)this.GetEnumValue("Exciting circuit result"); } }
        public VerificationCheckResultType CalculationCircuitResult { get { return (VerificationCheckResultType)this.GetEnumValue("Calculation circuit result"); } }
        public VerificationCheckResultType DeviceStatusResult { get { return (VerificationCheckResultType)this.GetEnumValue("Device status result"); } }
        public VerificationCheckResultType ConnectionStatusResult { get { return (VerificationCheckResultType)this.GetEnumValue("Connection status result"); } }
        public VerificationCheckResultType CableConnectStatus { get { return (VerificationCheckResultType)this.GetEnumValue("Cable connect status"); } }
        public VerificationCheckResultType ReverseCalcResult { get { return (VerificationCheckResultType)this.GetEnumValue("Reverse calc result"); } }
        public VerificationCheckResultType ElectrodeInsulationStatus { get { return (VerificationCheckResultType)this.GetEnumValue("Electrode insulation status"); } }
        public VerificationCheckResultType CoilInsulationStatus { get { return (VerificationCheckResultType)this.GetEnumValue("Coil insulation status"); } }
        public DiagnosticOutputType DiagnosticOutput { get { return (DiagnosticOutputType)this.GetEnumValue("Diagnostic output"); } }
        public DispInstallType DispInstall { get { return (DispInstallType)this.GetEnumValue("Disp install"); } }
        public LCDTestType LCDTest { get { return (LCDTestType)this.GetEnumValue("LCD test"); } }
        public VFOrderFlagType VFOrderFlag { get { return (VFOrderFlagType)this.GetEnumValue("VF order flag"); } }
        public IOTypeType IOType { get { return (IOTypeType)this.GetEnumValue("IO Type"); } }
        public IO8SwitchType IO8Switch { get { return (IO8SwitchType)this.GetEnumValue("IO8 Switch"); } }
        public SPOrderType SPOrder { get { return (SPOrderType)this.GetEnumValue("SP Order"); } }
        public IOTypeAOType IOTypeAO1 { get { return (IOTypeAOType)this.GetEnumValue("IO Type AO1"); } }
        public IOTypeAOType IOTypeAO2 { get { return (IOTypeAOType)this.GetEnumValue("IO Type AO2"); } }
        public IOTypePls1Type IOTypePLS1 { get { return (IOTypePls1Type)this.GetEnumValue("IO Type PLS1"); } }
        public IOTypePls2Type IOTypePLS2 { get { return (IOTypePls2Type)this.GetEnumValue("IO Type PLS2"); } }
        public IOTypeAIType IOTypeAI { get { return (IOTypeAIType)this.GetEnumValue("IO Type AI"); } }
        public OutputSelectType AO2Select { get { return (OutputSelectType)this.GetEnumValue("AO2 select"); } }
        public MeasureModeType MeasureMode { get { return (MeasureModeType)this.GetEnumValue("Measure mode"); } }
        public NominalSizeUnitType NominalSizeUnit { get { return (NominalSizeUnitType)this.GetEnumValue("Nominal size unit"); } }
        public PVFLowSelectType PVFLowSelect { get { return (PVFLowSelectType)this.GetEnumValue("PV flow select"); } }
        public VelocityFlowUnitType VelocityFlowUnit { get { return (VelocityFlowUnitType)this.GetEnumValue("Velocity flow unit"); } }
        public VolumeFlowUnitType VolumeFlowUnit { get { return (VolumeFlowUnitType)this.GetEnumValue("Volume flow unit"); } }
        public TimeUnitType TimeUnit { get { return (TimeUnitType)this.GetEnumValue("Time unit"); } }
        public MassFlowUnitType MassFlowUnit { get { return (MassFlowUnitType)this.GetEnumValue("Mass flow unit"); } }
        public OnOffType DCNoiseCut { get { return (OnOffType)this.GetEnumValue("DC noise cut"); } }
        public SensorTypeType SensorType { get { return (SensorTypeType)this.GetEnumValue("Sensor type"); } }
    }
}
