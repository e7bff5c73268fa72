/*
 * Turns lists of definitions into readable device variables and exposes them as process values,
 * status values and grouped diagnostic items. LoadParameter lets a subclass fill the definition
 * lists, then builds status values, then diagnostic items that look those status values up by
 * name, then process variables. Each status, process and referenced-unit variable is appended to
 * the shared Variables list, which Upload reads in order. Diagnostic items hold their status
 * value, so their Status reflects the last read.
 */
using QualeNor.Model;
using QualeNor.Model.Variables;
using System.Collections.Generic;
using System.Linq;
using WPF.MVVM.Componets;
namespace QualeNor.DeviceStatus.Model.FF
{
    abstract public class FFDevice : Device
    {
        //List of prarameters defined for process values
        private List<ProcessVariableDefine> definedVariables = new List<ProcessVariableDefine>();
        //List of all status values defined
        private List<StatusValueDefine> definedStatusValues = new List<StatusValueDefine>();
        //Prarameters defined for diagnostic item
        //Each group of diagnostic items has a group name
        private Dictionary<string, List<DiagnosticItemDefine>> definedDiagnosticItems = new Dictionary<string, List<DiagnosticItemDefine>>();
        protected abstract void LoadDiagnosticListDefine();
        protected abstract void LoadStatusValuesDefine();
        protected abstract void LoadUnitVariableDefine();
        protected abstract void LoadProcessVariablesDefine();
        /// <summary>
        /// List of prarameters defined for each process value(Device specific parameters).
        /// </summary>
        public List<ProcessVariableDefine> DefinedVariables
        {
            get { return definedVariables; }
            set
            {
                definedVariables = value;
            }
        }
        /// <summary>
        /// List of all status values defined.
        /// </summary>
        public List<StatusValueDefine> DefinedStatusValues
        {
            get { return definedStatusValues; }
            set { definedStatusValues = value; }
        }
        
        /// <summary>
        /// Prarameters defined for diagnostic item,each group of diagnostic items has a group name.
        /// </summary>
        public Dictionary<string, List<DiagnosticItemDefine>> DefinedDiagnosticItems
        {
            get { return definedDiagnosticItems; }
            set { definedDiagnosticItems = value; }
        }
        
        private HashSet<FFStatusValue> statusValues = new HashSet<FFStatusValue>();
        public HashSet<FFStatusValue> StatusValues
        {
            get { return statusValues; }
        }
        List<ProcessVariable> processVariables = new List<ProcessVariable>();
        public override IList<ProcessVariable> ProcessVariables
        {
            get { return processVariables; }
        }
        Dictionary<string, IList<DiagnosticItem>> diagnosticGroups = new Dictionary<string, IList<DiagnosticItem>>();
        public override IDictionary<string, IList<DiagnosticItem>> DiagnosticGroups
        {
            get { return diagnosticGroups; }
        }

        List<Variable> variables = new List<Variable>();
        public override IList<Variable> Variables
        {
            get { return variables; }
        }

        /// <summary>
        /// Order matters: status values must exist before diagnostic items, since each item finds
        /// its status value by name; in the other order every item would get null and report
        /// Status.None. Collections are only appended to, so a second call adds everything again
        /// and DiagnosticGroups.Add throws ArgumentException once a group name repeats.
        /// </summary>
        public override bool LoadParameter()
        {
           LoadProcessVariablesDefine();
           LoadDiagnosticListDefine();
           LoadStatusValuesDefine();
           CreateStatusValues();
           CreateDiagnosticItems();
           CreateProcessVariables();
           return true;
        }
        /// <summary>
        /// After LoadParameter the list holds status values first, then, for each process value,
        /// its referenced unit before the value itself. Stops at the first Read that returns false
        /// and returns false; an empty list returns true.
        /// </summary>
        public override bool Upload()
        {
            bool result = true;
            foreach (Variable item in Variables)
            {
                result = item.Read();
                if (!result)
                {
                    break;
                }
            }
            return result;
        }
        private void CreateProcessVariables()
        {
            foreach (ProcessVariableDefine item in DefinedVariables)
            {
                VariableFloat process = new VariableFloat()
                {
                    ParameterInfo = new ParameterInfo(item.Label, item.FB, item.Parameter, item.SubParameter, QualeNor.Model.TValueType.VALTYPE_SINGLE, 4, false, ParameterAccessibility.READ)
                    {
                        DisplayFormat=":G"
                    }
                };
                // PARREF: the unit is an enum backed by its own 2-byte UInt16 parameter, with
                // NeedReadEnumItems set, and it is added to Variables ahead of the value.
                if (item.UnitType == TUnitType.PARREF)
                {
                    process.Unit = new VariableEnum()
                    {
                        ValueVariable = new VariableUInt16()
                        {
                            ParameterInfo = new ParameterInfo("", item.UnitFB, item.UnitParameter, item.UnitSubParameter, QualeNor.Model.TValueType.VALTYPE_UINT16, 2, false, ParameterAccessibility.READ)
                        },
                        NeedReadEnumItems = true
                    };
                    variables.Add(process.Unit); //read for the values defined for the enum unit
                }
                else if (item.UnitType == TUnitType.CONSTANT)
                {
                    // CONSTANT: the unit is the fixed text from the definition, marked constant
                    // and never added to Variables, so Upload does not read it; any other UnitType
                    // leaves Unit unassigned.
                    process.Unit = new VariableVisibleString()
                    {
                        DisplayValue = item.FixedUnit,
                        IsConstant=true
                    };
                }

                variables.Add(process);
                // The VariableFloat added to Variables is the same instance passed to
                // FFProcessVariable, so Upload reads into the object the process value wraps.
                ProcessVariables.Add(new FFProcessVariable(item.Label, process));
            }
        }
        private void CreateDiagnosticItems()
        {
            foreach (KeyValuePair<string, List<DiagnosticItemDefine>> item in DefinedDiagnosticItems)
            {
                // A group whose list is null is skipped and gets no entry in DiagnosticGroups; an
                // empty list still produces an empty group.
                if (item.Value != null)
                {
                    List<DiagnosticItem> diagnostics = new List<DiagnosticItem>();
                    foreach (DiagnosticItemDefine define in item.Value)
                    {
                        // No status value with that name yields null, and the item then reports
                        // Status.None; with several of the same name, whichever the HashSet
                        // enumerates first is used.
                        var status = StatusValues.FirstOrDefault(p => p.Name == define.StatusValueName);
                        diagnostics.Add(new FFDiagnosticItem(define, status));
                    }
                    DiagnosticGroups.Add(item.Key, diagnostics);
                }
            }
        }
        private void CreateStatusValues()
        {
            foreach (StatusValueDefine item in DefinedStatusValues)
            {
                // Each status value is a 4-byte read-only bit string registered under the
                // definition's name.
                VariableBitString status = new VariableBitString()
                {
                    ParameterInfo = new ParameterInfo(item.Name, item.FB, item.Parameter, item.SubParameter, QualeNor.Model.TValueType.VALTYPE_BITSTRING, 4, false, ParameterAccessibility.READ)
                };
                variables.Add(status);
                StatusValues.Add(new FFStatusValue(item.Name, status));
            }
        }
        
    }
}
