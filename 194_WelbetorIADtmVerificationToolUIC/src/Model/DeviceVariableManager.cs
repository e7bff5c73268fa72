/*
 * Keeps a table of named device parameters, each with a data type and byte size, and converts
 * their values to and from raw bytes. The table is built on first access and then cached, so every
 * lookup, read and write works on that one list. Callers find a variable by its exact name, read
 * or replace its DataValue, and pass it through DataValueConverter using that variable's ValueType
 * and DataSize. The byte form also feeds the rollback parameters built here. SetEnumValue stores a
 * separate set of typed enum properties under the same names, and it never touches the variable
 * table.
 */
using System;
using System.Collections.Generic;
using System.Text;
using Welbetor.IA.VerificationTool.UI.Model;
using Welbetor.IA.Dtm.AdvanceFunction.DataTypes;
using Welbetor.IA.Device.AdvFunc.Datatypes.Utility;
using Welbetor.IA.VerificationTool.Datatypes.Parameters;
using Welbetor.IA.VerificationTool.Datatypes;
using Welbetor.IA.VerificationTool.Resources;
using DataValueConverter = Welbetor.IA.Device.AdvFunc.Datatypes.Utility.DataValueConverter;
namespace Welbetor.IA.Dtm.VerificationTool.UI.CA.HART.Model
{
    /// <summary>
    /// The variable table and the enum properties are two separate stores on one instance. Writing
    /// one never updates the other, so a caller that needs both must set both.
    /// </summary>
    public class DeviceVariableManager : IDeviceVariableManager
    {
        /// <summary>
        /// Stays null until the first read of Variables fills it. After that it holds the same list
        /// for the rest of the instance's life.
        /// </summary>
        private List<Variable> variables;

        /// <summary>
        /// Every method that looks up a name goes through this getter rather than the field, so the
        /// table always exists before it is searched.
        /// </summary>
        public List<Variable> Variables
        {
            get
            {
                // The list is built only on the first call. Later calls skip this block and return
                // the cached list, so values stored with SetVariableValue are kept between calls.
                if (variables == null)
                {
                    // Each entry's name is its lookup key and must match callers' strings exactly,
                    // including the double space in the electrode check names. ValueType and
                    // DataSize decide how DataValueConverter sizes and reads the bytes: for
                    // example, "DeviceID" is Unsigned16 with DataSize 3 and "Tag number" is
                    // TimeValue with DataSize 8. Entries built without a DataSize keep whatever
                    // default Variable gives them. The inline comments only group the entries and
                    // have no effect on lookup.
                    variables = new List<Variable>()
                    {
						//Device identification
						new Variable("DeviceType"){ValueType = Datatype.Unsigned8, DataSize = 2},
						new Variable("DeviceID"){ValueType = Datatype.Unsigned16, DataSize = 3},
						new Variable("DevRev"){ValueType = Datatype.Unsigned16, DataSize = 1},

						//Verification
						new Variable("Enter Service Mode"){ValueType = Datatype.Boolean},
						new Variable("Leave Service Mode"){ValueType = Datatype.Boolean},
						new Variable("Enter Factory Mode"){ValueType = Datatype.Boolean},
						new Variable("Leave Factory Mode"){ValueType = Datatype.Boolean},
						new Variable("Write protect"){ValueType = Datatype.Unsigned8, DataSize = 1},
						new Variable("Enable write 10min"){ValueType = Datatype.TimeValue, DataSize = 8},
						new Variable("New password"){ValueType = Datatype.TimeValue, DataSize = 8},
						new Variable("Verification Execution"){ValueType = Datatype.Unsigned8, DataSize = 1},
						new Variable("VF execution max time"){ValueType = Datatype.FLOAT},
						new Variable("VF execution progress"){ValueType = Datatype.FLOAT},
						new Variable("VF execution status"){ValueType = Datatype.Boolean},
						new Variable("Verification No"){ValueType = Datatype.Unsigned8, DataSize = 1},
						new Variable("VF check result"){ValueType = Datatype.Unsigned8, DataSize = 1},
						new Variable("Verification mode"){ValueType = Datatype.Unsigned8, DataSize = 1},
						new Variable("VF Operation time"){ValueType = Datatype.TimeValue, DataSize = 16},
						new Variable("Diagnostic output"){ValueType = Datatype.Unsigned8, DataSize = 1},
						new Variable("Magnetic circuit result"){ValueType = Datatype.Unsigned8, DataSize = 1},
						new Variable("Exciting circuit result"){ValueType = Datatype.Unsigned8, DataSize = 1},
						new Variable("Calculation circuit result"){ValueType = Datatype.Unsigned8, DataSize = 1},
						new Variable("Device status result"){ValueType = Datatype.Unsigned8, DataSize = 1},
						new Variable("Connection status result"){ValueType = Datatype.Unsigned8, DataSize = 1},
						new Variable("Coil insulation threshold"){ValueType = Datatype.FLOAT},
						new Variable("IEX Compare"){ValueType = Datatype.FLOAT},
						new Variable("VF alarm 0"){ValueType = Datatype.Unsigned16, DataSize = 2},
						new Variable("VF alarm 1"){ValueType = Datatype.Unsigned16, DataSize = 2},
						new Variable("VF alarm 2"){ValueType = Datatype.Unsigned16, DataSize = 2},
						new Variable("VF alarm 3"){ValueType = Datatype.Unsigned16, DataSize = 2},
						new Variable("VF alarm 4"){ValueType = Datatype.Unsigned16, DataSize = 2},
						new Variable("VF alarm 5"){ValueType = Datatype.Unsigned16, DataSize = 2},
						new Variable("VF alarm 6"){ValueType = Datatype.Unsigned16, DataSize = 2},
						new Variable("VF alarm history 0"){ValueType = Datatype.Unsigned16, DataSize = 2},
						new Variable("VF alarm history 1"){ValueType = Datatype.Unsigned16, DataSize = 2},
						new Variable("VF alarm history 2"){ValueType = Datatype.Unsigned16, DataSize = 2},
						new Variable("VF alarm history 3"){ValueType = Datatype.Unsigned16, DataSize = 2},
						new Variable("VF alarm history 4"){ValueType = Datatype.Unsigned16, DataSize = 2},
						new Variable("VF alarm history 5"){ValueType = Datatype.Unsigned16, DataSize = 2},
						new Variable("Cable connect status"){ValueType = Datatype.Unsigned8, DataSize = 1},
						new Variable("Reverse calc result"){ValueType = Datatype.Unsigned8, DataSize = 1},
						new Variable("VF Timer"){ValueType = Datatype.Unsigned16, DataSize = 2},
						new Variable("Electrode insulation status"){ValueType = Datatype.Unsigned8, DataSize = 1},
						new Variable("Coil insulation status"){ValueType = Datatype.Unsigned8, DataSize = 1},
						new Variable("Zero(L) check result"){ValueType = Datatype.FLOAT},
						new Variable("Zero(H) check result"){ValueType = Datatype.FLOAT},
						new Variable("Elec(A) DCV result"){ValueType = Datatype.FLOAT},
						new Variable("Elec(B) DCV result"){ValueType = Datatype.FLOAT},
						new Variable("Adhesive R result"){ValueType = Datatype.FLOAT},
						new Variable("DF(L) flow"){ValueType = Datatype.FLOAT},
						new Variable("DF(H) flow"){ValueType = Datatype.FLOAT},
						new Variable("Iex check result"){ValueType = Datatype.FLOAT},
						new Variable("Vex check result"){ValueType = Datatype.FLOAT},
						new Variable("Adhesive ratio"){ValueType = Datatype.FLOAT},
						new Variable("Iex average 1"){ValueType = Datatype.FLOAT},
						new Variable("Iex average 2"){ValueType = Datatype.FLOAT},
						new Variable("Vpeak excitation on"){ValueType = Datatype.FLOAT},
						new Variable("Vpeak excitation off"){ValueType = Datatype.FLOAT},

						//Electrode check
						new Variable("Electrode  check AB"){ValueType = Datatype.Unsigned16, DataSize = 4},
						new Variable("Electrode  check A"){ValueType = Datatype.Unsigned16, DataSize = 4},
						new Variable("Electrode  check B"){ValueType = Datatype.Unsigned16, DataSize = 4},

						//VF order flag
						new Variable("VF Module Status"){ValueType = Datatype.ByteArray, DataSize = 2},
						new Variable("Disp install"){ValueType = Datatype.Unsigned8, DataSize = 1},
						new Variable("Indicator status"){ValueType = Datatype.ByteArray, DataSize = 4},
						new Variable("LCD test"){ValueType = Datatype.Unsigned8, DataSize = 1},
						new Variable("VF order flag"){ValueType = Datatype.Unsigned8, DataSize = 1},
						new Variable("IO Type"){ValueType = Datatype.Unsigned8, DataSize = 1},
						new Variable("SP Order"){ValueType = Datatype.Unsigned8, DataSize = 1},
						new Variable("IO8 Switch"){ValueType = Datatype.Unsigned8, DataSize = 1},
						new Variable("IO Type AO1"){ValueType = Datatype.Unsigned8, DataSize = 1},
						new Variable("IO Type AO2"){ValueType = Datatype.Unsigned8, DataSize = 1},
						new Variable("IO Type PLS1"){ValueType = Datatype.Unsigned8, DataSize = 1},
						new Variable("IO Type PLS2"){ValueType = Datatype.Unsigned8, DataSize = 1},
						new Variable("IO Type AI"){ValueType = Datatype.Unsigned8, DataSize = 1},
						new Variable("AO2 select"){ValueType = Datatype.Unsigned8, DataSize = 1},
						new Variable("Calorie Span"){ValueType = Datatype.FLOAT},
						new Variable("Loop Current Mode"){ValueType = Datatype.Boolean},
						new Variable("Test release time"){ValueType = Datatype.Unsigned8, DataSize = 1},
						new Variable("Test mode"){ValueType = Datatype.ByteArray, DataSize = 4},
						new Variable("AO1 test value"){ValueType = Datatype.FLOAT},
						new Variable("AO2 test value"){ValueType = Datatype.FLOAT},
						new Variable("Pulse status output 1 mod"){ValueType = Datatype.Unsigned8, DataSize = 1},
						new Variable("P1 test value"){ValueType = Datatype.Unsigned16, DataSize = 2},
						new Variable("Pulse status output 2 mod"){ValueType = Datatype.Unsigned8, DataSize = 1},
						new Variable("P2 test value"){ValueType = Datatype.Unsigned16, DataSize = 2},
						new Variable("Pulse status out 2 active pulse mode"){ValueType = Datatype.Unsigned8, DataSize = 1},
						new Variable("Pulse output 2 select"){ValueType = Datatype.Unsigned8, DataSize = 1},
						new Variable("Pulse output 2 rate unit"){ValueType = Datatype.Unsigned8, DataSize = 1},
						new Variable("Pulse output 2 rate value"){ValueType = Datatype.FLOAT},
						new Variable("Pulse output 2 width"){ValueType = Datatype.Unsigned8, DataSize = 1},

						//AI parameter
						new Variable("AI function"){ValueType = Datatype.Unsigned8, DataSize = 1},
						new Variable("AI value"){ValueType = Datatype.FLOAT},
						new Variable("Transmitter type"){ValueType = Datatype.Unsigned8, DataSize = 1},

						//AO2 parameter
						new Variable("Velocity Check"){ValueType = Datatype.FLOAT},
						new Variable("Velocity check AO2"){ValueType = Datatype.FLOAT},

						//Flow add PV
						new Variable("Select flow sensor"){ValueType = Datatype.Unsigned8, DataSize = 1},

						//Zero adjustment
						new Variable("Calib low MF"){ValueType = Datatype.FLOAT},
						new Variable("Calib high MF"){ValueType = Datatype.FLOAT},
						new Variable("Adj Inp"){ValueType = Datatype.Boolean},
						new Variable("Adj timer"){ValueType = Datatype.Unsigned16, DataSize = 2},
						new Variable("Adj Exe"){ValueType = Datatype.Unsigned8, DataSize = 1},
						new Variable("L avg"){ValueType = Datatype.FLOAT},
						new Variable("H avg"){ValueType = Datatype.FLOAT},
						new Variable("iex_output"){ValueType = Datatype.Boolean},

						//Device information
						new Variable("Basic model code"){ValueType = Datatype.TimeValue, DataSize = 16},
						new Variable("Suffix Config 1"){ValueType = Datatype.TimeValue, DataSize = 16},
						new Variable("Suffix Config 2"){ValueType = Datatype.TimeValue, DataSize = 16},
						new Variable("Option 1"){ValueType = Datatype.TimeValue, DataSize = 16},
						new Variable("Option 2"){ValueType = Datatype.TimeValue, DataSize = 16},
						new Variable("Option 3"){ValueType = Datatype.TimeValue, DataSize = 16},
						new Variable("Option 4"){ValueType = Datatype.TimeValue, DataSize = 16},
						new Variable("Remote sensor basic model code"){ValueType = Datatype.TimeValue, DataSize = 16},
						new Variable("Remote sensor suffix Config 1"){ValueType = Datatype.TimeValue, DataSize = 16},
						new Variable("Remote sensor suffix Config 2"){ValueType = Datatype.TimeValue, DataSize = 16},
						new Variable("Remote sensor option 1"){ValueType = Datatype.TimeValue, DataSize = 16},
						new Variable("Remote sensor option 2"){ValueType = Datatype.TimeValue, DataSize = 16},
						new Variable("Remote sensor option 3"){ValueType = Datatype.TimeValue, DataSize = 16},
						new Variable("Remote sensor option 4"){ValueType = Datatype.TimeValue, DataSize = 16},
						new Variable("Low MF"){ValueType = Datatype.FLOAT},
						new Variable("Low MF(EDF)"){ValueType = Datatype.FLOAT},
						new Variable("STD MF"){ValueType = Datatype.FLOAT},
						new Variable("FNR MF"){ValueType = Datatype.FLOAT},
						new Variable("Measure mode"){ValueType = Datatype.Unsigned8, DataSize = 1},
						new Variable("Nominal size unit"){ValueType = Datatype.Unsigned8, DataSize = 1},
						new Variable("Nominal size"){ValueType = Datatype.FLOAT},
						new Variable("Zero"){ValueType = Datatype.FLOAT},
						new Variable("Main board revision"){ValueType = Datatype.TimeValue, DataSize = 8},
						new Variable("Sensor board revision"){ValueType = Datatype.TimeValue, DataSize = 8},
						new Variable("Indicator board revision"){ValueType = Datatype.TimeValue, DataSize = 8},
						new Variable("Tag number"){ValueType = Datatype.TimeValue, DataSize = 8},
						new Variable("Transmitter serial NO"){ValueType = Datatype.TimeValue, DataSize = 16},
						new Variable("Flow sensor serial NO"){ValueType = Datatype.TimeValue, DataSize = 16},
						new Variable("Operation time"){ValueType = Datatype.TimeValue, DataSize = 16},

						//Flow noise filter
						new Variable("PV flow select"){ValueType = Datatype.Unsigned8, DataSize = 1},
						new Variable("Velocity flow span"){ValueType = Datatype.FLOAT},
						new Variable("Velocity flow unit"){ValueType = Datatype.Unsigned8, DataSize = 1},
						new Variable("Velocity flow damping AO/frequency"){ValueType = Datatype.FLOAT},
						new Variable("Volume flow span"){ValueType = Datatype.FLOAT},
						new Variable("Volume flow unit"){ValueType = Datatype.Unsigned8, DataSize = 1},
						new Variable("Time unit"){ValueType = Datatype.Unsigned8, DataSize = 1},
						new Variable("Volume flow damping AO/frequency"){ValueType = Datatype.FLOAT},
						new Variable("Mass flow span"){ValueType = Datatype.FLOAT},
						new Variable("Mass flow unit"){ValueType = Datatype.Unsigned8, DataSize = 1},
						new Variable("Mass flow damping AO/frequency"){ValueType = Datatype.FLOAT},
						new Variable("Flow noise damping"){ValueType = Datatype.FLOAT},
						new Variable("Flow noise span"){ValueType = Datatype.FLOAT},
						new Variable("Velocity Check"){ValueType = Datatype.FLOAT},
						new Variable("DC noise cut"){ValueType = Datatype.Unsigned8, DataSize = 1},
						new Variable("Sensor type"){ValueType = Datatype.Unsigned8, DataSize = 1},
                    };
                }
				// Returns the cached list itself, not a copy, so callers that add or remove
				// entries change the table seen by every other method.
				return variables;
			}
		}


		/// <summary>
		/// Every name-based method below uses this lookup. It returns the Variable object itself,
		/// so changes made through it show up in later reads.
		/// </summary>
		public Variable FindVariable(string name)
		{
			// List.Find scans in order and returns the first entry whose Name is equal by ordinal,
			// case-sensitive string comparison, or null if none matches. If two entries share a
			// name, only the earlier one is ever found. For example, "zero" would not find "Zero".
			return Variables.Find(v => v.Name == name);
		}

		/// <summary>
		/// Replaces the stored value of one named variable and reports whether the name was found.
		/// </summary>
		public bool SetVariableValue(string name, DataValue value)
		{
			Variable v = FindVariable(name);
			if (v != null)
			{
				// Only the DataValue reference changes. ValueType and DataSize stay as set in the
				// table, so the later byte conversion still uses the table's type and size
				// whatever kind of value was stored.
				v.Value = value;
			}
			// Returns true when the name exists and the value was stored. For example, "Zero"
			// gives true, while a name not in the table gives false and changes nothing.
			return v != null;
		}

		/// <summary>
		/// Reads the current DataValue of a named variable without any conversion.
		/// </summary>
		public DataValue GetVariableValue(string name)
		{
			Variable v = FindVariable(name);
			if (v != null)
			{
				return v.Value;
			}
			// A null result comes back both for an unknown name and for a variable whose stored
			// value is null, so null alone does not tell the two apart.
			return null;
		}

		/// <summary>
		/// Serializes the named variable's current value to bytes, using the type and size taken
		/// from the table.
		/// </summary>
		public BinaryByteArrayValue GetVariableValueBytes(string name)
		{
			Variable v = FindVariable(name);
			if (v != null)
			{
				// The table's ValueType and DataSize choose the encoding. For "Write protect" that
				// is Unsigned8 with size 1, and for "VF alarm 0" it is Unsigned16 with size 2. The
				// trailing false matches the flag passed in ConvertVariableFromBytes, so both
				// directions use the same setting.
				return DataValueConverter.GetBytes(v.Value, v.ValueType, v.DataSize, false);
			}
			// An unknown name returns null before any conversion runs.
			return null;
		}
		/// <summary>
		/// Does the same conversion for a Variable the caller already holds. It does not check for
		/// null, so callers pass a result of FindVariable that they know exists.
		/// </summary>
		public BinaryByteArrayValue GetVariableValueBytes(Variable v)
		{
			return DataValueConverter.GetBytes(v.Value, v.ValueType, v.DataSize, false);
		}
		/// <summary>
		/// Decodes raw bytes into a typed DataValue. It is the reverse of GetVariableValueBytes and
		/// uses the same type, size and flag for the given name.
		/// </summary>
		public DataValue ConvertVariableFromBytes(string id, BinaryByteArrayValue value)
		{
			Variable v = FindVariable(id);
			if (v != null)
			{
				// The bytes are read as the table's ValueType with its DataSize. For example,
				// bytes for "DF(L) flow" are decoded as FLOAT.
				return DataValueConverter.ConvertToDataValue(value, v.ValueType, v.DataSize, false);
			}
			// An unknown id returns the input bytes unchanged, so the result stays a byte-array
			// value rather than a typed one.
			return value;
		}

		/// <summary>
		/// Builds a rollback record from the variable's current stored value. The name is copied in
		/// as given, and the value is converted to bytes.
		/// </summary>
		public VerificationToolRollbackParameter CreateRolbackParameter(string name)
		{
			Variable v = FindVariable(name);
			VerificationToolRollbackParameter param = new VerificationToolRollbackParameter();
			param.ParameterName = name;
			// The bytes come from the Variable overload of GetVariableValueBytes, which does no
			// null check, so the name must exist in the table. Only the raw byte array inside the
			// result is kept.
			param.Value = this.GetVariableValueBytes(v).Value; 
			param.ValueType = (int)v.ValueType;
			return param;
		}
		/// <summary>
		/// Builds a rollback record from bytes the caller supplies. No conversion is done; the
		/// table is used only to look up the type, so the name must still exist there.
		/// </summary>
		public VerificationToolRollbackParameter CreateRolbackParameter(string name, byte[] value)
		{
			Variable v = FindVariable(name);
			VerificationToolRollbackParameter param = new VerificationToolRollbackParameter();
			param.ParameterName = name;
			param.Value = value;
			// The Datatype is stored as its integer value, so anything reading the record back
			// must cast it to Datatype again.
			param.ValueType = (int)v.ValueType;
			return param;
		}

		/// <summary>
		/// Reports how a named variable is typed. This lets callers pick a decoding without first
		/// fetching the Variable.
		/// </summary>
		public Datatype GetVariablesDataType(string variablesName)
		{
			// ByteArray is the fallback type for names not in the table, so an unknown name is
			// treated as raw bytes, just as ConvertVariableFromBytes returns it as bytes.
			Datatype result = Datatype.ByteArray;
			Variable v = FindVariable(variablesName);
			if (v != null)
			{
				return v.ValueType;
			}
			return result;
		}

        /// <summary>
        /// These auto-properties hold decoded enum states. Only SetEnumValue assigns them in this
        /// class, and each is keyed by the same name string as its matching table entry, such as
        /// "AI function".
        /// </summary>
        public AIFunctionType AIFunction{ get; set; }
		public AutoReleaseTimeType TestReleaseTime { get; set; }
		public PulseStatusOutModeType PulseStatusOutput1Mod { get; set; }
		public PulseStatusOutModeType PulseStatusOutput2Mod { get; set; }
		public ActivePulseModeType PulseStatusOut2ActivePulseMode { get; set; }
		public OutputSelectType PulseOutput2Select { get; set; }
		public PulseOutputRateUnitType PulseOutput2RateUnit { get; set; }
		public PulseOutputWidthType PulseOutput2Width { get; set; }
		public TransmitterTypeType TransmitterType { get; set; }
		public SelectFlowSensorType SelectFlowSensor { get; set; }
		public AdjExeType AdjExe { get; set; }
		public ExecutionType VerificationExecution { get; set; }
		public VerificationNoType VerificationNo { get; set; }
		public VerificationCheckResultType VerificationCheckResult { get; set; }
		public VerificationModeType VerificationMode { get; set; }
		/// <summary>
		/// Many result and status names share VerificationCheckResultType, so the same numeric code
		/// has the same meaning across these properties.
		/// </summary>
		public VerificationCheckResultType MagneticCircuitResult { get; set; }
		public VerificationCheckResultType ExcitingCircuitResult { get; set; }
		public VerificationCheckResultType CalculationCircuitResult { get; set; }
		public VerificationCheckResultType DeviceStatusResult { get; set; }
		public VerificationCheckResultType ConnectionStatusResult { get; set; }
		public VerificationCheckResultType CableConnectStatus { get; set; }
		public VerificationCheckResultType ReverseCalcResult { get; set; }
		public VerificationCheckResultType ElectrodeInsulationStatus { get; set; }
		public VerificationCheckResultType CoilInsulationStatus { get; set; }
		
		/// <summary>
		/// The properties from here down are set by SetEnumValue under the names of the table
		/// entries in the VF order flag, device information and flow noise filter groups.
		/// </summary>
		public DiagnosticOutputType DiagnosticOutput { get; set; }
		public DispInstallType DispInstall { get; set; }
		public LCDTestType LCDTest { get; set; }
		public VFOrderFlagType VFOrderFlag { get; set; }
		public IOTypeType IOType { get; set; }
		public IO8SwitchType IO8Switch { get; set; }
		public SPOrderType SPOrder { get; set; }
		public IOTypeAOType IOTypeAO1 { get; set; }
		public IOTypeAOType IOTypeAO2 { get; set; }
		public IOTypePls1Type IOTypePLS1 { get; set; }
		public IOTypePls2Type IOTypePLS2 { get; set; }
		public IOTypeAIType IOTypeAI { get; set; }
		/// <summary>
		/// AO2Select uses the same OutputSelectType as PulseOutput2Select, so one numeric code maps
		/// to the same named option in both.
		/// </summary>
		public OutputSelectType AO2Select { get; set; }
		public MeasureModeType MeasureMode { get; set; }
		public NominalSizeUnitType NominalSizeUnit { get; set; }
		public PVFLowSelectType PVFLowSelect { get; set; }
		public VelocityFlowUnitType VelocityFlowUnit { get; set; }
		public VolumeFlowUnitType VolumeFlowUnit { get; set; }
		public TimeUnitType TimeUnit { get; set; }
		public MassFlowUnitType MassFlowUnit { get; set; }
		public OnOffType DCNoiseCut { get; set; }
		public SensorTypeType SensorType { get; set; }

		/// <summary>
		/// Routes a raw numeric code to the enum property named by id. The id strings are compared
		/// exactly, as in FindVariable, and the variable table is left untouched.
		/// </summary>
		public bool SetEnumValue(string id, uint value)
		{
			// The names are checked one by one in order and the first match wins. Each id is
			// unique in this chain, so at most one property is set per call.
			if (id == "AI function")
			{
				// A C# enum cast does not check range, so a code with no named member is still
				// stored as its number. A code above the enum's underlying type's range wraps
				// under the default unchecked conversion.
				this.AIFunction = (AIFunctionType)value;
			}
			else if (id == "Test release time")
			{
				this.TestReleaseTime = (AutoReleaseTimeType)value;
			}
			else if (id == "Pulse status output 1 mod")
			{
				this.PulseStatusOutput1Mod = (PulseStatusOutModeType)value;
			}
			else if (id == "Pulse status output 2 mod")
			{
				this.PulseStatusOutput2Mod = (PulseStatusOutModeType)value;
			}
			else if (id == "Pulse status out 2 active pulse mode")
			{
				this.PulseStatusOut2ActivePulseMode= (ActivePulseModeType)value;
			}
			else if (id == "Pulse output 2 select")
			{
				this.PulseOutput2Select = (OutputSelectType)value;
			}
			else if (id == "Pulse output 2 rate unit")
			{
				this.PulseOutput2RateUnit = (PulseOutputRateUnitType)value;
			}
			else if (id == "Pulse output 2 width")
			{
				this.PulseOutput2Width = (PulseOutputWidthType)value;
			}
			else if (id == "Transmitter type")
			{
				this.TransmitterType = (TransmitterTypeType)value;
			}
			else if (id == "Select flow sensor")
			{
				this.SelectFlowSensor = (SelectFlowSensorType)value;
			}
			else if (id == "Adj Exe")
			{
				this.AdjExe = (AdjExeType)value;
			}
			else if (id == "Verification Execution")
			{
				this.VerificationExecution = (ExecutionType)value;
			}
			else if (id == "Verification No")
			{
				this.VerificationNo = (VerificationNoType)value;
			}
			else if (id == "VF check result")
			{
				this.VerificationCheckResult = (VerificationCheckResultType)value;
			}
			else if (id == "Verification mode")
			{
				this.VerificationMode = (VerificationModeType)value;
			}
			else if (id == "Magnetic circuit result")
			{
				this.MagneticCircuitResult = (VerificationCheckResultType)value;
			}
			else if (id == "Exciting circuit result")
			{
				this.ExcitingCircuitResult = (VerificationCheckResultType)value;
			}
			else if (id == "Calculation circuit result")
			{
				this.CalculationCircuitResult = (VerificationCheckResultType)value;
			}
			else if (id == "Device status result")
			{
				this.DeviceStatusResult = (VerificationCheckResultType)value;
			}
			else if (id == "Connection status result")
			{
				this.ConnectionStatusResult = (VerificationCheckResultType)value;
			}
			else if (id == "Cable connect status")
			{
				this.CableConnectStatus = (VerificationCheckResultType)value;
			}
			else if (id == "Reverse calc result")
			{
				this.ReverseCalcResult = (VerificationCheckResultType)value;
			}
			else if (id == "Electrode insulation status")
			{
				this.ElectrodeInsulationStatus = (VerificationCheckResultType)value;
			}
			else if (id == "Coil insulation status")
			{
				this.CoilInsulationStatus = (VerificationCheckResultType)value;
			}
			else if (id == "Diagnostic output")
			{
				this.DiagnosticOutput = (DiagnosticOutputType)value;
			}
			else if (id == "Disp install")
			{
				this.DispInstall = (DispInstallType)value;
			}
			else if (id == "LCD test")
			{
				this.LCDTest = (LCDTestType)value;
			}
			else if (id == "VF order flag")
			{
				this.VFOrderFlag = (VFOrderFlagType)value;
			}
			else if (id == "IO Type")
			{
				this.IOType = (IOTypeType)value;
			}
			else if (id == "IO8 Switch")
			{
				this.IO8Switch = (IO8SwitchType)value;
			}
			else if (id == "SP Order")
			{
				this.SPOrder = (SPOrderType)value;
			}
			else if (id == "IO Type AO1")
			{
				this.IOTypeAO1 = (IOTypeAOType)value;
			}
			else if (id == "IO Type AO2")
			{
				this.IOTypeAO2 = (IOTypeAOType)value;
			}
			else if (id == "IO Type PLS1")
			{
				this.IOTypePLS1 = (IOTypePls1Type)value;
			}
			else if (id == "IO Type PLS2")
			{
				this.IOTypePLS2 = (IOTypePls2Type)value;
			}
			else if (id == "IO Type AI")
			{
				this.IOTypeAI = (IOTypeAIType)value;
			}
			else if (id == "AO2 select")
			{
				this.AO2Select = (OutputSelectType)value;
			}
			else if (id == "Measure mode")
			{
				this.MeasureMode = (MeasureModeType)value;
			}
			else if (id == "Nominal size unit")
			{
				this.NominalSizeUnit = (NominalSizeUnitType)value;
			}
			else if (id == "PV flow select")
			{
				this.PVFLowSelect = (PVFLowSelectType)value;
			}
			else if (id == "Velocity flow unit")
			{
				this.VelocityFlowUnit = (VelocityFlowUnitType)value;
			}
			else if (id == "Volume flow unit")
			{
				this.VolumeFlowUnit = (VolumeFlowUnitType)value;
			}
			else if (id == "Time unit")
			{
				this.TimeUnit = (TimeUnitType)value;
			}
			else if (id == "Mass flow unit")
			{
				this.MassFlowUnit = (MassFlowUnitType)value;
			}
			else if (id == "DC noise cut")
			{
				this.DCNoiseCut = (OnOffType)value;
			}
			else if (id == "Sensor type")
			{
				this.SensorType = (SensorTypeType)value;
			}
			// Returns true whether or not an id matched. An unknown id sets no property but still
			// returns true, so callers can't use the result to detect an unhandled name.
			return true;
		}
	}
}
