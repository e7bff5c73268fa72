/*
 * Holds a fixed, in-memory table of named verification variables and lets callers look up, read
 * and write their values by exact name. The table is built on the first access of the Variables
 * property. Every lookup method goes through FindVariable, so all of them see the same list
 * instance. Each entry is a Variable record with a name, a declared Datatype, a current DataValue
 * and a size, and the record is marked for data-contract serialization.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.Serialization;
using Welbetor.IA.Dtm.AdvanceFunction;
using Welbetor.IA.Dtm.AdvanceFunction.DataTypes;

namespace Welbetor.IA.VerificationTool.UI.Model
{
    /// <summary>
    /// This class is used to manager dataset
    /// </summary>
    public class DatasetVariableManager
    {
        /// <summary>
        /// Backing list for Variables. It stays null until the property is first read, and after
        /// that the same instance is reused and changed in place.
        /// </summary>
        private List<Variable> variables;
        /// <summary>
        /// Get the data from DTM.
        /// </summary>
        public List<Variable> Variables
        {
            get
            {
                // The 50 entries below are created only on the first get. Each Value starts out
                // null until SetVariableValue assigns it.
                if (variables == null)
                {
                    variables = new List<Variable>();
                    variables.Add(new Variable("Verification Execution") { ValueType = Datatype.SelectionVariable });
                    variables.Add(new Variable("Verification mode") { ValueType = Datatype.SelectionVariable });
                    variables.Add(new Variable("Verification No") { ValueType = Datatype.SelectionVariable });
                    variables.Add(new Variable("VF check result") { ValueType = Datatype.SelectionVariable });
                    variables.Add(new Variable("VF Operation time") { ValueType = Datatype.UnsignedShort });
                    variables.Add(new Variable("Diagnostic output") { ValueType = Datatype.SelectionVariable });
                    variables.Add(new Variable("Magnetic circuit result") { ValueType = Datatype.SelectionVariable });
                    variables.Add(new Variable("Exciting circuit result") { ValueType = Datatype.SelectionVariable });
                    variables.Add(new Variable("Calculation circuit result") { ValueType = Datatype.SelectionVariable });
                    variables.Add(new Variable("Device status result") { ValueType = Datatype.SelectionVariable });
                    variables.Add(new Variable("Connection status result") { ValueType = Datatype.SelectionVariable });
                    variables.Add(new Variable("Coil insulation threshold") { ValueType = Datatype.FloatingPoint });
                    variables.Add(new Variable("IEX Compare") { ValueType = Datatype.FloatingPoint });
                    // These names end in a digit suffix. Lookups compare the whole string, so "VF
                    // alarm 3" and "VF alarm history 3" are separate entries.
                    variables.Add(new Variable("VF alarm 0") { ValueType = Datatype.Enum });
                    variables.Add(new Variable("VF alarm 1") { ValueType = Datatype.Enum });
                    variables.Add(new Variable("VF alarm 2") { ValueType = Datatype.Enum });
                    variables.Add(new Variable("VF alarm 3") { ValueType = Datatype.Enum });
                    variables.Add(new Variable("VF alarm 4") { ValueType = Datatype.Enum });
                    variables.Add(new Variable("VF alarm 5") { ValueType = Datatype.Enum });
                    variables.Add(new Variable("VF alarm 6") { ValueType = Datatype.Enum });

                    variables.Add(new Variable("VF alarm history 0") { ValueType = Datatype.Enum });
                    variables.Add(new Variable("VF alarm history 1") { ValueType = Datatype.Enum });
                    variables.Add(new Variable("VF alarm history 2") { ValueType = Datatype.Enum });
                    variables.Add(new Variable("VF alarm history 3") { ValueType = Datatype.Enum });
                    variables.Add(new Variable("VF alarm history 4") { ValueType = Datatype.Enum });
                    variables.Add(new Variable("VF alarm history 5") { ValueType = Datatype.Enum });
                    variables.Add(new Variable("Cable connect status") { ValueType = Datatype.SelectionVariable });
                    variables.Add(new Variable("Reverse calc result") { ValueType = Datatype.SelectionVariable });

                    variables.Add(new Variable("VF Timer") { ValueType = Datatype.Enum });
                    variables.Add(new Variable("Electrode insulation status") { ValueType = Datatype.SelectionVariable });
                    variables.Add(new Variable("Coil insulation status") { ValueType = Datatype.SelectionVariable });
                    variables.Add(new Variable("Zero(L) check result") { ValueType = Datatype.FloatingPoint });
                    variables.Add(new Variable("Zero(H) check result") { ValueType = Datatype.FloatingPoint });
                    variables.Add(new Variable("Elec(A) DCV result") { ValueType = Datatype.FloatingPoint });
                    variables.Add(new Variable("Elec(B) DCV result") { ValueType = Datatype.FloatingPoint });
                    variables.Add(new Variable("Adhesive R result") { ValueType = Datatype.FloatingPoint });

                    variables.Add(new Variable("DF(L) flow") { ValueType = Datatype.FloatingPoint });
                    variables.Add(new Variable("DF(H) flow") { ValueType = Datatype.FloatingPoint });
                    variables.Add(new Variable("Iex check result") { ValueType = Datatype.FloatingPoint });
                    variables.Add(new Variable("Vex check result") { ValueType = Datatype.FloatingPoint });
                    variables.Add(new Variable("Adhesive ratio") { ValueType = Datatype.FloatingPoint });
                    variables.Add(new Variable("Iex average 1") { ValueType = Datatype.FloatingPoint });
                    variables.Add(new Variable("Iex average 2") { ValueType = Datatype.FloatingPoint });
                    variables.Add(new Variable("Vpeak excitation on") { ValueType = Datatype.FloatingPoint });
                    variables.Add(new Variable("Vpeak excitation off") { ValueType = Datatype.FloatingPoint });

                    // These three names have two spaces between "Electrode" and "check". Because
                    // FindVariable compares whole strings, a lookup written with a single space
                    // finds nothing.
                    variables.Add(new Variable("Electrode  check AB") { ValueType = Datatype.Enum });
                    variables.Add(new Variable("Electrode  check A") { ValueType = Datatype.Enum });
                    variables.Add(new Variable("Electrode  check B") { ValueType = Datatype.Enum });

                    // These two OctetString entries have the same type that GetVariablesDataType
                    // returns for an unknown name.
                    variables.Add(new Variable("VF Module Status") { ValueType = Datatype.OctetString });
                    variables.Add(new Variable("Indicator status") { ValueType = Datatype.OctetString });
                }
                return variables;
            }
        }

        /// <summary>
        /// Find variable with name
        /// </summary>
        /// <param name="name">variable name</param>
        /// <returns>variable</returns>
        public Variable FindVariable(string name)
        {
            // Linear search using ordinal, case-sensitive string equality. It returns the first
            // match, or null when no name matches, which includes a null name. Reading Variables
            // here triggers the build of the table on the first call.
            return Variables.Find(v => v.Name == name);
        }

        /// <summary>
        /// Set variable value by name
        /// </summary>
        /// <param name="name">variable name</param>
        /// <param name="value">variable value</param>
        /// <returns>return True if sucess else return False</returns>
        public bool SetVariableValue(string name, DataValue value)
        {
            // Assigns the value in place on the shared Variable object, so any holder of a
            // reference from FindVariable or Variables sees the change. A null value is stored as
            // given.
            Variable v = FindVariable(name);
            if (v != null)
            {
                v.Value = value;
            }
            // False means only that the name was not found; this method does not add a missing
            // name.
            return (v != null);
        }

        /// <summary>
        /// Get variable value by name
        /// </summary>
        /// <param name="name">variable name</param>
        /// <returns>variable value</returns>
        public DataValue GetVariableValue(string name)
        {
            Variable v = FindVariable(name);
            if (v != null)
            {
                return v.Value;
            }
            // Null is returned both for an unknown name and for a known variable whose value was
            // never set, so the result alone cannot tell the two apart.
            return null;
        }

        public Datatype GetVariablesDataType(string variablesName)
        {
            // Fallback for unknown names is OctetString. A misspelled name therefore yields the
            // same type as "VF Module Status" rather than an error.
            Datatype dt = Datatype.OctetString;
            Variable v = this.FindVariable(variablesName);
            if(v != null)
            {
                return v.ValueType;
            }
            return dt;
        }
    }

    /// <summary>
    /// This class is for variable
    /// </summary>
    [Serializable()]
    [DataContract]
    [KnownType(typeof(DataValue))]
    [KnownType(typeof(Datatype))]
    public class Variable
    {
        /// <summary>
        /// Only the name is fixed here. ValueType is set afterwards through an object initializer,
        /// and DataSize keeps its default of 0 unless a caller assigns it.
        /// </summary>
        public Variable(string name)
        {
            Name = name;
        }
        /// <summary>
        /// The setter is private, so after construction Name changes only inside the class or
        /// through deserialization. The manager uses Name as its lookup key.
        /// </summary>
        [DataMember]
        public string Name
        {
            get;
            private set;
        }
        [DataMember]
        public DataValue Value
        {
            get;
            set;
        }
        [DataMember]
        public Datatype ValueType
        {
            get;
            set;
        }
        [DataMember]
        public int DataSize
        {
            get;
            set;
        }
    }
}
