/*
 * Keeps a fixed table of named device variables, each tagged with a Datatype, plus typed enum
 * properties for single settings. The table is built on the first read of
 * DatasetSaveVariablesTable and the same list is reused afterwards. Every lookup helper goes
 * through it: FindVariable matches an exact name, SetVariableValue and GetVariableValue replace or
 * read that entry's Value, and GetVariablesDataType returns its declared type. The enum properties
 * are plain storage; nothing in this class copies values between them and the table, so changing
 * one leaves the other as it was.
 */
using System.Collections.Generic;
using Welbetor.IA.Device.AdvFunc.Datatypes.Parameters;
using Welbetor.IA.Dtm.AdvanceFunction.DataTypes;
using Welbetor.IA.SELVATRA.Verification.Datatypes;
namespace Welbetor.IA.SELVATRA.Verification.UI.Model
{
    /// <summary>
    /// Has no constructor logic, so a new instance starts with an unbuilt table and every enum
    /// property at its default value.
    /// </summary>
    public class VFDatasetVariables
    {
        #region Variables profile

        /// <summary>
        /// Stays null until the getter first runs; after that the getter returns this same list
        /// instance on every read.
        /// </summary>
        List<Variable> datasetSaveVariablesTable;
        /// <summary>
        /// Save all data object from table
        /// </summary>
        public List<Variable> DatasetSaveVariablesTable
        {
            get
            {
                // Runs only on the first read, because nothing in this class sets the field back
                // to null; later reads go straight to the return.
                if (null == datasetSaveVariablesTable)
                {
                    datasetSaveVariablesTable = new List<Variable>();

                    #region Variables
                    // One local is reused for every entry: each block assigns a new Variable, sets
                    // its ValueType and adds it, so the list holds separate entries even though
                    // the local's name repeats.
                    Variable variable;
                    // These names are the lookup keys for FindVariable and all helpers built on
                    // it, so callers must match them character for character, including case,
                    // punctuation and spaces.
                    variable = new Variable("Option built-in verification");
                    variable.ValueType = Datatype.Enum;
                    datasetSaveVariablesTable.Add(variable);

                    variable = new Variable("Option display");
                    variable.ValueType = Datatype.Enum;
                    datasetSaveVariablesTable.Add(variable);

                    variable = new Variable("Communication type");
                    variable.ValueType = Datatype.Enum;
                    datasetSaveVariablesTable.Add(variable);

                    // The slash is part of the name, so a lookup with "Pulse Status output mode"
                    // or "Status output mode" finds nothing.
                    variable = new Variable("Pulse/Status output mode");
                    variable.ValueType = Datatype.Enum;
                    datasetSaveVariablesTable.Add(variable);

                    variable = new Variable("Option analog input");
                    variable.ValueType = Datatype.Enum;
                    datasetSaveVariablesTable.Add(variable);

                    variable = new Variable("Model type");
                    variable.ValueType = Datatype.Enum;
                    datasetSaveVariablesTable.Add(variable);

                    variable = new Variable("Built-in verification target");
                    variable.ValueType = Datatype.Enum;
                    datasetSaveVariablesTable.Add(variable);

                    variable = new Variable("Built-in verification exe");
                    variable.ValueType = Datatype.Enum;
                    datasetSaveVariablesTable.Add(variable);

                    variable = new Variable("Built-in verification status");
                    variable.ValueType = Datatype.Enum;
                    datasetSaveVariablesTable.Add(variable);

                    variable = new Variable("Built-in verification select");
                    variable.ValueType = Datatype.Enum;
                    datasetSaveVariablesTable.Add(variable);

                    // Five result entries follow (sensor, signal processing, calculation, alarm
                    // check, alarm history), all Enum. The class has EnumBuiltInVFResultType
                    // properties with similar names below, but this table is not linked to them.
                    variable = new Variable("Sensor circuit result");
                    variable.ValueType = Datatype.Enum;
                    datasetSaveVariablesTable.Add(variable);

                    variable = new Variable("Signal processing circuit result");
                    variable.ValueType = Datatype.Enum;
                    datasetSaveVariablesTable.Add(variable);

                    variable = new Variable("Calculation circuit result");
                    variable.ValueType = Datatype.Enum;
                    datasetSaveVariablesTable.Add(variable);

                    variable = new Variable("Alarm check result");
                    variable.ValueType = Datatype.Enum;
                    datasetSaveVariablesTable.Add(variable);

                    variable = new Variable("Alarm history check result");
                    variable.ValueType = Datatype.Enum;
                    datasetSaveVariablesTable.Add(variable);
                    
                    variable = new Variable("Display test");
                    variable.ValueType = Datatype.Enum;
                    datasetSaveVariablesTable.Add(variable);

                    variable = new Variable("Test exe");
                    variable.ValueType = Datatype.Enum;
                    datasetSaveVariablesTable.Add(variable);

                    // Most entries are Enum or String. The numeric ones use INT16 (analog and
                    // pulse output tests, K factor, aux input, PV fixed current level), and Loop
                    // Current Mode uses Byte.
                    variable = new Variable("Analog output test");
                    variable.ValueType = Datatype.INT16;
                    datasetSaveVariablesTable.Add(variable);

                    variable = new Variable("Pulse output test");
                    variable.ValueType = Datatype.INT16;
                    datasetSaveVariablesTable.Add(variable);

                    variable = new Variable("Status output test");
                    variable.ValueType = Datatype.Enum;
                    datasetSaveVariablesTable.Add(variable);

                    // Each of the six sensor and six transmitter MS code parts is its own String
                    // entry numbered 1 to 6, so handling a whole code means reading or writing
                    // each numbered name separately.
                    variable = new Variable("Sensor MS code 1");
                    variable.ValueType = Datatype.String;
                    datasetSaveVariablesTable.Add(variable);

                    variable = new Variable("Sensor MS code 2");
                    variable.ValueType = Datatype.String;
                    datasetSaveVariablesTable.Add(variable);

                    variable = new Variable("Sensor MS code 3");
                    variable.ValueType = Datatype.String;
                    datasetSaveVariablesTable.Add(variable);

                    variable = new Variable("Sensor MS code 4");
                    variable.ValueType = Datatype.String;
                    datasetSaveVariablesTable.Add(variable);

                    variable = new Variable("Sensor MS code 5");
                    variable.ValueType = Datatype.String;
                    datasetSaveVariablesTable.Add(variable);

                    variable = new Variable("Sensor MS code 6");
                    variable.ValueType = Datatype.String;
                    datasetSaveVariablesTable.Add(variable);

                    variable = new Variable("Transmitter MS code 1");
                    variable.ValueType = Datatype.String;
                    datasetSaveVariablesTable.Add(variable);

                    variable = new Variable("Transmitter MS code 2");
                    variable.ValueType = Datatype.String;
                    datasetSaveVariablesTable.Add(variable);

                    variable = new Variable("Transmitter MS code 3");
                    variable.ValueType = Datatype.String;
                    datasetSaveVariablesTable.Add(variable);

                    variable = new Variable("Transmitter MS code 4");
                    variable.ValueType = Datatype.String;
                    datasetSaveVariablesTable.Add(variable);

                    variable = new Variable("Transmitter MS code 5");
                    variable.ValueType = Datatype.String;
                    datasetSaveVariablesTable.Add(variable);

                    variable = new Variable("Transmitter MS code 6");
                    variable.ValueType = Datatype.String;
                    datasetSaveVariablesTable.Add(variable);

                    variable = new Variable("Tag");
                    variable.ValueType = Datatype.String;
                    datasetSaveVariablesTable.Add(variable);

                    variable = new Variable("Long tag");
                    variable.ValueType = Datatype.String;
                    datasetSaveVariablesTable.Add(variable);

                    variable = new Variable("Sensor style code");
                    variable.ValueType = Datatype.String;
                    datasetSaveVariablesTable.Add(variable);

                    variable = new Variable("Transmitter style code");
                    variable.ValueType = Datatype.String;
                    datasetSaveVariablesTable.Add(variable);

                    variable = new Variable("Sensor serial no.");
                    variable.ValueType = Datatype.String;
                    datasetSaveVariablesTable.Add(variable);

                    variable = new Variable("Transmitter serial no.");
                    variable.ValueType = Datatype.String;
                    datasetSaveVariablesTable.Add(variable);

                    // This name ends with a space, so FindVariable("Main assy part no.") without
                    // the trailing space returns null and SetVariableValue returns false.
                    variable = new Variable("Main assy part no. ");
                    variable.ValueType = Datatype.String;
                    datasetSaveVariablesTable.Add(variable);

                    variable = new Variable("Sensor assy part no.");
                    variable.ValueType = Datatype.String;
                    datasetSaveVariablesTable.Add(variable);

                    variable = new Variable("HMI assy part no.");
                    variable.ValueType = Datatype.String;
                    datasetSaveVariablesTable.Add(variable);

                    variable = new Variable("Detector assy part no.");
                    variable.ValueType = Datatype.String;
                    datasetSaveVariablesTable.Add(variable);
                    
                    variable = new Variable("Nominal size");
                    variable.ValueType = Datatype.Enum;
                    datasetSaveVariablesTable.Add(variable);

                    variable = new Variable("Body type");
                    variable.ValueType = Datatype.Enum;
                    datasetSaveVariablesTable.Add(variable);

                    variable = new Variable("Sensor type");
                    variable.ValueType = Datatype.Enum;
                    datasetSaveVariablesTable.Add(variable);

                    // K factor is stored as INT16 and its unit is a separate Enum entry, so
                    // reading a full K factor with its unit takes two lookups.
                    variable = new Variable("K factor");
                    variable.ValueType = Datatype.INT16;
                    datasetSaveVariablesTable.Add(variable);

                    variable = new Variable("K factor unit");
                    variable.ValueType = Datatype.Enum;
                    datasetSaveVariablesTable.Add(variable);

                    // This is the only Date entry, but GetVariablesDataType also returns Date for
                    // unknown names, so that result alone cannot tell this entry from a missing
                    // one.
                    variable = new Variable("Release date");
                    variable.ValueType = Datatype.Date;
                    datasetSaveVariablesTable.Add(variable);

                    variable = new Variable("Operation time");
                    variable.ValueType = Datatype.String;
                    datasetSaveVariablesTable.Add(variable);

                    variable = new Variable("Software revision");
                    variable.ValueType = Datatype.String;
                    datasetSaveVariablesTable.Add(variable);

                    variable = new Variable("Hardware revision");
                    variable.ValueType = Datatype.String;
                    datasetSaveVariablesTable.Add(variable);

                    variable = new Variable("Aux input (mA)");
                    variable.ValueType = Datatype.INT16;
                    datasetSaveVariablesTable.Add(variable);

                    variable = new Variable("Write protect");
                    variable.ValueType = Datatype.Enum;
                    datasetSaveVariablesTable.Add(variable);

                    variable = new Variable("Enable write");
                    variable.ValueType = Datatype.String;
                    datasetSaveVariablesTable.Add(variable);

                    variable = new Variable("Current role");
                    variable.ValueType = Datatype.Enum;
                    datasetSaveVariablesTable.Add(variable);

                    // Names from here on mix styles (underscores, capitalised words); since
                    // matching is exact, "Enter PIN" or "enter_pin" would not match "Enter_PIN".
                    variable = new Variable("Enter_PIN");
                    variable.ValueType = Datatype.String;
                    datasetSaveVariablesTable.Add(variable);

                    variable = new Variable("VF_Result");
                    variable.ValueType = Datatype.String;
                    datasetSaveVariablesTable.Add(variable);

                    // This is the only Byte entry, so GetVariablesDataType("Loop Current Mode")
                    // returns Byte.
                    variable = new Variable("Loop Current Mode");
                    variable.ValueType = Datatype.Byte;
                    datasetSaveVariablesTable.Add(variable);

                    variable = new Variable("PV Fixed Current Level");
                    variable.ValueType = Datatype.INT16;
                    datasetSaveVariablesTable.Add(variable);

                    #endregion
                }

                // Returns the live list rather than a copy, so callers that add, remove or reorder
                // entries change what every later lookup sees.
                return datasetSaveVariablesTable;
            }
        }

        #endregion

        #region value

        /// <summary>
        /// Gets or sets Option device verification
        /// </summary>
        public EnumVerifcationOptType VerifcationOptType
        {
            // This and the other enum properties below are auto-implemented, so each holds its
            // enum's default (zero) value until set; none of them reads from or writes to the
            // table.
            get;
            set;
        }

        /// <summary>
        /// Gets or sets display installation
        /// </summary>
        public EnumDisplayInstallationType DisplayInstallation
        {
            get;
            set;
        }

        /// <summary>
        /// Gets or sets Communication type
        /// </summary>
        public EnumOutAndCommTypeType OutAndCommType
        {
            get;
            set;
        }

        /// <summary>
        /// Gets or sets Status output mode
        /// </summary>
        public EnumPulseStatusSelectType PulseStatusSelect
        {
            get;
            set;
        }

        /// <summary>
        /// Gets or sets Option analog input
        /// </summary>
        public EnumAnalogInputOptType AnalogInputOpt
        {
            get;
            set;
        }

        /// <summary>
        /// Gets or sets Model type
        /// </summary>
        public EnumIntegralRemoteType IntegralRemoteType
        {
            get;
            set;
        }

        /// <summary>
        /// Gets or sets Built-in verification status
        /// </summary>
        public EnumBuiltInVFProgressType BuiltInVFProgress
        {
            get;
            set;
        }

        /// <summary>
        /// Gets or sets Built-in verification select
        /// </summary>
        public EnumBuiltInVFResultType BuiltInVFRslt
        {
            get;
            set;
        }

        /// <summary>
        /// Gets or sets Sensor circuit result
        /// </summary>
        public EnumBuiltInVFResultType SensorCircuitRslt
        {
            // Shares EnumBuiltInVFResultType with BuiltInVFRslt and the other result properties,
            // so the same set of values applies to all of them.
            get;
            set;
        }

        /// <summary>
        /// Gets or sets Signal processing circuit result
        /// </summary>
        public EnumBuiltInVFResultType SignalProcessingCircuitRslt
        {
            get;
            set;
        }

        /// <summary>
        /// Gets or sets Calculation circuit result
        /// </summary>
        public EnumBuiltInVFResultType CalculationCircuitRslt
        {
            get;
            set;
        }

        /// <summary>
        /// Gets or sets Alarm check result
        /// </summary>
        public EnumBuiltInVFResultType AlarmCheckRslt
        {
            get;
            set;
        }

        /// <summary>
        /// Gets or sets Alarm history check result
        /// </summary>
        public EnumBuiltInVFResultType AlarmHistoryCheckRslt
        {
            get;
            set;
        }

        /// <summary>
        /// Gets or sets Display test
        /// </summary>
        public EnumExecuteNoExecuteType DisplayTest
        {
            get;
            set;
        }

        /// <summary>
        /// Gets or sets Clear Output test
        /// </summary>
        public EnumExecuteNoExecuteType ClearOutputTest
        {
            // Uses the same EnumExecuteNoExecuteType whose ExecuteSO and ExecuteCancel values the
            // status output sequence passes to WriteClearOutputTest; this class itself does not
            // connect the two.
            get;
            set;
        }

        /// <summary>
        /// Gets or sets OutputStatus
        /// </summary>
        public EnumExecuteNoExecuteType OutputStatus
        {
            get;
            set;
        }

        /// <summary>
        /// Gets or sets Built-in verification exe
        /// </summary>
        public EnumBuiltInVFExeType BuiltInVFExe
        {
            get;
            set;
        }

        /// <summary>
        /// Gets or sets Nominal size
        /// </summary>
        public EnumNominalSizeType NominalSize
        {
            get;
            set;
        }

        /// <summary>
        /// Gets or sets Body type
        /// </summary>
        public EnumBodyTypeType BodyType
        {
            get;
            set;
        }

        /// <summary>
        /// Gets or sets Sensor type
        /// </summary>
        public EnumSensorTypeType SensorType
        {
            get;
            set;
        }

        /// <summary>
        /// Gets or sets K factor unit
        /// </summary>
        public EnumKFactorUnitType KFactorUnit
        {
            get;
            set;
        }

        /// <summary>
        /// Gets or sets Write protect
        /// </summary>
        public EnumWriteProtectCodeType WriteProtectCode
        {
            get;
            set;
        }

        /// <summary>
        /// Gets or sets Current role
        /// </summary>
        public EnumUserRoleType UserRole
        {
            // Like the other properties, this one is independent of the "Current role" table
            // entry; setting it does not change that entry's Value.
            get; set;
        }
        #endregion

        #region Action

        /// <summary>
        /// Find variable from table with variable name.
        /// </summary>
        /// <param name="name">Variable name</param>
        /// <returns>If Finded return Variable else return null.</returns>
        public Variable FindVariable(string name)
        {
            // List.Find scans from the start and returns the first entry whose Name equals the
            // argument under ordinal, case-sensitive comparison, or null if none does. For
            // example, "Tag" matches while "tag" returns null. Calling this also builds the table
            // if it has not yet been read.
            return DatasetSaveVariablesTable.Find(delegate (Variable v)
            {
                return v.Name == name;
            });
        }

        /// <summary>
        /// Set Value to specified variable.
        /// </summary>
        /// <param name="name">Variabllr name</param>
        /// <param name="value">The new Value of variable</param>
        /// <returns>True if the variable was found and set.</returns>
        public bool SetVariableValue(string name, DataValue value)
        {
            // Goes through FindVariable, so the same exact-name rule and first-use table build
            // apply here.
            Variable variable = FindVariable(name);
            if (null != variable)
            {
                // The new value is assigned without being checked here against the entry's
                // ValueType.
                variable.Value = value;
            }

            // True exactly when a match was found and written. For example, "K factor" gives true,
            // while "K-factor" gives false and changes nothing.
            return null != variable;
        }

        /// <summary>
        /// Get Value of sepecified variable.
        /// </summary>
        /// <param name="name">Variable name.</param>
        /// <returns>Return a DataValue instance.</returns>
        public DataValue GetVariableValue(string name)
        {
            // A null result means either that no such name exists or that the stored Value is
            // itself null; FindVariable can tell the two apart.
            Variable var = FindVariable(name);
            if (var != null)
            {
                return var.Value;
            }
            return null;
        }

        /// <summary>
        /// Get data type of sepecified variable.
        /// </summary>
        /// <param name="variablesName">Variable name.</param>
        /// <returns>Return a Datatype instance.</returns>
        public Datatype GetVariablesDataType(string variablesName)
        {
            // Date is the fallback for unknown names: "K factor" returns INT16, while "Release
            // date" and a misspelt "K Factor" both return Date.
            Datatype datatype = Datatype.Date;
            Variable variable = FindVariable(variablesName);
            if (variable != null)
            {
                return variable.ValueType;
            }
            return datatype;
        }
        #endregion
    }
}
