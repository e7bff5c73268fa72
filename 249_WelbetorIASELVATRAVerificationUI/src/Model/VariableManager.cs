/*
 * Keeps a device's verification parameters in two separate stores: a lazily built list of named
 * variables, each tagged with a data type and holding a DataValue, and a set of typed enum
 * properties. Name-based methods find, read and write the list, while GetEnmuTypeParameterValue
 * answers from the enum properties only, so writing a variable's value never changes what that
 * method returns, and setting a property never changes the list. BuiltInVFTarget is the one
 * property that reads from the list. Every lookup is an exact, case-sensitive match on the names
 * seeded in the list.
 */
using System;
using System.Collections.Generic;
using Welbetor.IA.Device.AdvFunc.Datatypes;
using Welbetor.IA.Device.AdvFunc.Datatypes.Parameters;
using Welbetor.IA.Device.AdvFunc.Datatypes.Utility;
using Welbetor.IA.Dtm.AdvanceFunction.DataTypes;
using Welbetor.IA.SELVATRA.Verification.Datatypes;

namespace Welbetor.IA.SELVATRA.Verification.UI.Model
{
    /// <summary>
    /// Has no constructor logic: the variable list is created on first access to Variables, and
    /// each enum property starts at its enum's zero value until set.
    /// </summary>
    public class VariableManager
    {
        #region Fields & Properties
        
        /// <summary>
        /// Backing list, null until Variables is first read; every lookup in this class goes
        /// through Variables, so the list is built before any search.
        /// </summary>
        private List<Variable> variables;
        /// <summary>
        /// Returns the same list instance on every call after the first, so callers that add,
        /// remove or reorder entries change what FindVariable and the other name-based methods see.
        /// </summary>
        public List<Variable> Variables
        {
            get
            {
                // The null check makes the seeding below run once per VariableManager; later reads
                // go straight to the return.
                if (variables == null)
                {
                    variables = new List<Variable>();
                    // Seeds 60 entries in a fixed order, each with only a name and a value type;
                    // values stay unset until SetVariableValue stores one. These names are the
                    // keys for every lookup, so renaming one breaks callers that use the old text
                    // and the matching case in GetEnmuTypeParameterValue.
                    variables.Add(new Variable("Option built-in verification") { ValueType = Datatype.Enum });
                    variables.Add(new Variable("Option display") { ValueType = Datatype.Enum });
                    variables.Add(new Variable("Communication type") { ValueType = Datatype.Enum });
                    variables.Add(new Variable("Pulse/Status output mode") { ValueType = Datatype.Enum });
                    variables.Add(new Variable("Option analog input") { ValueType = Datatype.Enum });
                    variables.Add(new Variable("Model type") { ValueType = Datatype.Enum });
                    variables.Add(new Variable("Built-in verification target") { ValueType = Datatype.Enum });
                    variables.Add(new Variable("Built-in verification exe") { ValueType = Datatype.Enum });
                    variables.Add(new Variable("Built-in verification status") { ValueType = Datatype.Enum });
                    variables.Add(new Variable("Built-in verification select") { ValueType = Datatype.Enum });
                    variables.Add(new Variable("Built-in verification result") { ValueType = Datatype.Enum });
                    variables.Add(new Variable("Sensor circuit result") { ValueType = Datatype.Enum });
                    variables.Add(new Variable("Signal processing circuit result") { ValueType = Datatype.Enum });
                    variables.Add(new Variable("Calculation circuit result") { ValueType = Datatype.Enum });
                    variables.Add(new Variable("Alarm check result") { ValueType = Datatype.Enum });
                    variables.Add(new Variable("Alarm history check result") { ValueType = Datatype.Enum });
                    variables.Add(new Variable("Display test") { ValueType = Datatype.Enum });
                    variables.Add(new Variable("Test exe") { ValueType = Datatype.Enum });
                    // A few entries, such as this one, K factor, Aux input (mA) and PV Fixed
                    // Current Level, are tagged Datatype.Null rather than a concrete type, and
                    // GetVariablesDataType reports that tag as it stands.
                    variables.Add(new Variable("Analog output test") { ValueType = Datatype.Null });
                    variables.Add(new Variable("Pulse output test") { ValueType = Datatype.Null });
                    variables.Add(new Variable("Status output test") { ValueType = Datatype.Enum });
                    variables.Add(new Variable("Sensor MS code 1") { ValueType = Datatype.String });
                    variables.Add(new Variable("Sensor MS code 2") { ValueType = Datatype.String });
                    variables.Add(new Variable("Sensor MS code 3") { ValueType = Datatype.String });
                    variables.Add(new Variable("Sensor MS code 4") { ValueType = Datatype.String });
                    variables.Add(new Variable("Sensor MS code 5") { ValueType = Datatype.String });
                    variables.Add(new Variable("Sensor MS code 6") { ValueType = Datatype.String });
                    variables.Add(new Variable("Transmitter MS code 1") { ValueType = Datatype.String });
                    variables.Add(new Variable("Transmitter MS code 2") { ValueType = Datatype.String });
                    variables.Add(new Variable("Transmitter MS code 3") { ValueType = Datatype.String });
                    variables.Add(new Variable("Transmitter MS code 4") { ValueType = Datatype.String });
                    variables.Add(new Variable("Transmitter MS code 5") { ValueType = Datatype.String });
                    variables.Add(new Variable("Transmitter MS code 6") { ValueType = Datatype.String });
                    variables.Add(new Variable("Tag") { ValueType = Datatype.String });
                    variables.Add(new Variable("Long tag") { ValueType = Datatype.String });
                    variables.Add(new Variable("Sensor style code") { ValueType = Datatype.String });
                    variables.Add(new Variable("Transmitter style code") { ValueType = Datatype.String });
                    variables.Add(new Variable("Sensor serial no.") { ValueType = Datatype.String });
                    variables.Add(new Variable("Transmitter serial no.") { ValueType = Datatype.String });
                    // This name ends with a space, so a lookup must include the trailing space to
                    // match it.
                    variables.Add(new Variable("Main assy part no. ") { ValueType = Datatype.String });
                    variables.Add(new Variable("Sensor assy part no.") { ValueType = Datatype.String });
                    variables.Add(new Variable("HMI assy part no.") { ValueType = Datatype.String });
                    variables.Add(new Variable("Detector assy part no.") { ValueType = Datatype.String });
                    variables.Add(new Variable("Nominal size") { ValueType = Datatype.Enum });
                    variables.Add(new Variable("Body type") { ValueType = Datatype.Enum });
                    variables.Add(new Variable("Sensor type") { ValueType = Datatype.Enum });
                    variables.Add(new Variable("K factor") { ValueType = Datatype.Null });
                    variables.Add(new Variable("K factor unit") { ValueType = Datatype.Enum });
                    // The only entry tagged Date; GetVariablesDataType also returns Date for names
                    // not in the list, so a caller cannot tell the two cases apart by the result
                    // alone.
                    variables.Add(new Variable("Release date") { ValueType = Datatype.Date });
                    variables.Add(new Variable("Operation time") { ValueType = Datatype.String });
                    variables.Add(new Variable("Software revision") { ValueType = Datatype.String });
                    variables.Add(new Variable("Hardware revision") { ValueType = Datatype.String });
                    variables.Add(new Variable("Aux input (mA)") { ValueType = Datatype.Null });
                    variables.Add(new Variable("Write protect") { ValueType = Datatype.Enum });
                    variables.Add(new Variable("Enable write") { ValueType = Datatype.String });
                    variables.Add(new Variable("Current role") { ValueType = Datatype.Enum });
                    variables.Add(new Variable("Enter_PIN") { ValueType = Datatype.String });
                    variables.Add(new Variable("Loop Current Mode") { ValueType = Datatype.Enum });
                    variables.Add(new Variable("PV Fixed Current Level") { ValueType = Datatype.Null});
                    variables.Add(new Variable("VF_Result") { ValueType = Datatype.String });
                }
                return variables;
            }
        }
                
        /// <summary>
        /// Option built-in verification
        /// </summary>
        public EnumVerifcationOptType VerifcationOptType
        {
            // Like the other enum properties below, this holds its own value, separate from the
            // variable of the same meaning in Variables.
            get;
            set;
        }

        /// <summary>
        /// Display 
        /// </summary>
        public EnumDisplayInstallationType DisplayInstallation
        {
            get;
            set;
        }

        /// <summary>
        /// Communication type
        /// </summary>
        public EnumOutAndCommTypeType OutAndCommType
        {
            get;
            set;
        }

        /// <summary>
        ///  Pulse/Status output mode
        /// </summary>
        public EnumPulseStatusSelectType PulseStatusSelect
        {
            get;
            set;
        }

        /// <summary>
        /// Analog input
        /// </summary>
        public EnumAnalogInputOptType AnalogInputOpt
        {
            get;
            set;
        }

        /// <summary>
        /// Model type
        /// </summary>
        public EnumIntegralRemoteType IntegralRemoteType
        {
            get;
            set;
        }

        /// <summary>
        /// Built-in verification status
        /// </summary>
        public EnumBuiltInVFProgressType BuiltInVFProgress
        {
            get;
            set;
        }

        /// <summary>
        /// Built-in verification result
        /// </summary>
        public EnumBuiltInVFResultType BuiltInVFRslt
        {
            get;
            set;
        }
        /// <summary>
        /// Sensor circuit result
        /// </summary>
        public EnumBuiltInVFResultType SensorCircuitRslt
        {
            get;
            set;
        }
        /// <summary>
        /// Signal processing circuit result
        /// </summary>
        public EnumBuiltInVFResultType SignalProcessingCircuitRslt
        {
            get;
            set;
        }
        /// <summary>
        /// Calculation circuit result
        /// </summary>
        public EnumBuiltInVFResultType CalculationCircuitRslt
        {
            get;
            set;
        }
        /// <summary>
        /// Alarm check result
        /// </summary>
        public EnumBuiltInVFResultType AlarmCheckRslt
        {
            get;
            set;
        }
        /// <summary>
        /// Alarm history check result
        /// </summary>
        public EnumBuiltInVFResultType AlarmHistoryCheckRslt
        {
            get;
            set;
        }
        /// <summary>
        /// Display test type
        /// </summary>
        public EnumDisplayTestType DisplayTest
        {
            get;
            set;
        }

        /// <summary>
        /// Test exe
        /// </summary>
        public EnumExecuteNoExecuteType ClearOutputTest
        {
            get;
            set;
        }

        /// <summary>
        /// Status output test
        /// </summary>
        public EnumExecuteNoExecuteType OutputStatus
        {
            get;
            set;
        }

        /// <summary>
        /// Built-in verification exe
        /// </summary>
        public EnumBuiltInVFExeType BuiltInVFExe
        {
            get;
            set;
        }

        /// <summary>
        /// Nominal size
        /// </summary>
        public EnumNominalSizeType NominalSize
        {
            get;
            set;
        }

        /// <summary>
        /// Body type
        /// </summary>
        public EnumBodyTypeType BodyType
        {
            get;
            set;
        }

        /// <summary>
        /// Sensor type
        /// </summary>
        public EnumSensorTypeType SensorType
        {
            get;
            set;
        }

        /// <summary>
        /// K factor Unit
        /// </summary>
        public EnumKFactorUnitType KFactorUnit
        {
            get;
            set;
        }
        /// <summary>
        /// Write protect
        /// </summary>
        public EnumWriteProtectCodeType WriteProtectCode
        {
            get;
            set;
        }
        /// <summary>
        /// Current role
        /// </summary>
        public EnumUserRoleType UserRole
        {
            get;
            set;
        }
        /// <summary>
        /// Built-in verification target: the byte stored for "Built-in verification target", one
        /// bit per check (1 sensor, 2 signal processing, 4 calculation, 8 alarm, 16 alarm history).
        /// </summary>
        public byte BuiltInVFTarget
        {
            // Reads the stored DataValue for the target variable and converts it through
            // ParameterConverter, so it reflects whatever was last passed to SetVariableValue for
            // that name. For example, a stored value of 5 has bits 1 and 4 set, selecting the
            // sensor and calculation checks.
            get { return ParameterConverter.GetByteVairalbeValue(GetVariableValue("Built-in verification target")); }
        }
        #endregion
                   
        /// <summary>
        /// find by name
        /// </summary>
        public Variable FindVariable(string name)
        {
            // Linear scan with List.Find that returns the first entry whose name equals the
            // argument by ordinal, case-sensitive comparison, or null when none does; a null name
            // also yields null because no seeded name is null.
            return Variables.Find(v => v.Name == name);
        }

        /// <summary>
        /// Set value by name
        /// </summary>
        public bool SetVariableValue(string name, DataValue value)
        {
            // Unknown names are ignored rather than added, so the list never grows through this
            // method.
            var find = FindVariable(name);
            if (find != null)
            {
                // Replaces any earlier value with the one given, including null.
                find.Value = value;
            }
            // Reports whether the name matched, letting callers detect a misspelled or unseeded
            // name.
            return find != null;
        }

        /// <summary>
        /// Get Variable Val
        /// </summary>
        public DataValue GetVariableValue(string name)
        {
            var find = FindVariable(name);
            if (find != null)
            {
               // A null result can come from this branch as well, if null was stored or nothing
               // was ever set, so null alone does not show that the name was unknown.
               return find.Value;
            }
            return null;
        }
        
        /// <summary>
        /// Get Variable Valtype
        /// </summary>
        public Datatype GetVariablesDataType(string variablesName)
        {
            // Date is the fallback for names not in the list; for example, "Tag" returns String
            // from its entry, while the misspelled "tag" matches nothing and gets Date.
            var strtype = Datatype.Date;
            var variable = this.FindVariable(variablesName);
            if (variable != null)
            {
                return variable.ValueType;
            }
            return strtype;
        }
        
        /// <summary>
        /// Get Parameter Enum Value
        /// </summary>
        public int GetEnmuTypeParameterValue(string parameterID)
        {
            // Starts at 0, which is returned unchanged for any name without a case below.
            int valueRes = 0;
            // Switches on the name and reads the matching enum property, not the variable list, so
            // a value stored with SetVariableValue is not seen here. The Enum-tagged entries
            // without a case, "Built-in verification target", "Built-in verification select" and
            // "Loop Current Mode", return 0, as do all non-enum names.
            switch (parameterID)
            {
                case "Option built-in verification":
                    // Each cast yields the enum member's underlying integer; a property never
                    // assigned returns 0.
                    valueRes = (int)VerifcationOptType;
                    break;
                case "Option display":
                    valueRes = (int)DisplayInstallation;
                    break;
                case "Communication type":
                    valueRes = (int)OutAndCommType;
                    break;
                case "Pulse/Status output mode":
                    valueRes = (int)PulseStatusSelect;
                    break;
                case "Option analog input":
                    valueRes = (int)AnalogInputOpt;
                    break;
                case "Model type":
                    valueRes = (int)IntegralRemoteType;
                    break;
                case "Built-in verification status":
                    valueRes = (int)BuiltInVFProgress;
                    break;
                case "Display test":
                    valueRes = (int)DisplayTest;
                    break;
                case "Built-in verification result":
                    valueRes = (int)BuiltInVFRslt;
                    break;
                case "Sensor circuit result":
                    valueRes = (int)SensorCircuitRslt;
                    break;
                case "Signal processing circuit result":
                    valueRes = (int)SignalProcessingCircuitRslt;
                    break;
                case "Calculation circuit result":
                    valueRes = (int)CalculationCircuitRslt;
                    break;
                case "Alarm check result":
                    valueRes = (int)AlarmCheckRslt;
                    break;
                case "Alarm history check result":
                    valueRes = (int)AlarmHistoryCheckRslt;
                    break;
                case "Test exe":
                    // The name "Test exe" reads ClearOutputTest, whose name differs from the
                    // variable it stands for.
                    valueRes = (int)ClearOutputTest;
                    break;
                case "Status output test":
                    valueRes = (int)OutputStatus;
                    break;
                case "Built-in verification exe":
                    valueRes = (int)BuiltInVFExe;
                    break;
                case "Nominal size":
                    valueRes = (int)NominalSize;
                    break;
                case "Body type":
                    valueRes = (int)BodyType;
                    break;
                case "Sensor type":
                    valueRes = (int)SensorType;
                    break;
                case "K factor unit":
                    valueRes = (int)KFactorUnit;
                    break;
                case "Write protect":
                    valueRes = (int)WriteProtectCode;
                    break;
                case "Current role":
                    valueRes = (int)this.UserRole;
                    break;
                // Unmatched names fall through with no error, so a typo gives the same result as a
                // property whose value is 0.
                default:
                    break;
            }
            return valueRes;
        }
    }
}
