/*
 * Holds a device's variables and two maps from each variable to the operation that reads or writes
 * it. LoadCommonVariables builds them from ParameterInfo entries: a scalar gets its own
 * operations, while the elements of an array all map to one operation on a shared ArrayVariable.
 * Because several keys can point to one operation object, the Find*Operations methods gather into
 * a HashSet, which keeps one copy of each. Unit variables from VariableFactory get read operations
 * and are added to the table too. Lookups match by Name or by LabelInfo ID and return null or skip
 * the entry when nothing matches.
 */
using System;
using System.Collections.Generic;
using System.Collections.Concurrent;
using System.Linq;
using QualeNor.Model;
using QualeNor.Model.Variables;
using QualeNor.Service.Operations;

namespace QualeNor.Service
{
    public class VariablesTable
    {
        /// <summary>
        /// Parameter variables in load order followed by the unit variables; a lookup by name
        /// returns the first match.
        /// </summary>
        private List<Variable> variables = new List<Variable>();

        public List<Variable> Variables
        {
            get { return variables; }
        }    

        // Key is Variable, Value is Operaion of Variable
        // Multiple variables as the same operation 
        private Dictionary<Variable, IOperation> readOperations = new Dictionary<Variable, IOperation>();
        public Dictionary<Variable, IOperation> ReadOperations
        {
            get { return readOperations; }
        } 

        /// <summary>
        /// Filled the same way as ReadOperations, with array elements sharing one WriteOperation.
        /// </summary>
        private Dictionary<Variable, IOperation> writeOperations = new Dictionary<Variable, IOperation>();
        public Dictionary<Variable, IOperation> WriteOperations
        {
            get { return writeOperations; }
        }

        protected virtual void LoadVariableUnit(List<Variable> variables)
        {
            // Each non-constant Unit gets one ReadOperation and is appended to Variables. The Keys
            // check stops a unit shared by several variables from being added twice, which
            // Dictionary.Add would otherwise reject by throwing.
            VariableFactory.CreateUnitVariable(variables);
            foreach (var item in variables)
            {
                if (item.Unit != null
                    && !item.Unit.IsConstant
                    && !ReadOperations.Keys.Contains(item.Unit))
                {
                    ReadOperations.Add(item.Unit, new ReadOperation() { Variable = item.Unit });
                    Variables.Add(item.Unit);
                }
            }
        }

        protected virtual List<Variable> LoadCommonVariables(List<ParameterInfo> commonParams)
        {
            List<Variable> retVar = new List<Variable>();
            try
            {
                int count = commonParams.Count();
                ArrayVariable arrayVariable = null;
                IOperation readOperation = null;
                IOperation writeOperation = null;
                // arrayVariable, readOperation and writeOperation carry over between iterations,
                // so an entry with ArrayIndex > 0 reuses what the last index-0 entry set up. For
                // entries A(-1), B[0], B[1], B[2], A gets its own operations, and all three B
                // elements map to one ReadOperation on an ArrayVariable holding the three
                // elements.
                for (int i = 0; i < count; i++)
                {
                    ParameterInfo pi = commonParams[i];

                    Variable variable = VariableFactory.CreateVariable(pi);
                   
                    if (pi.ArrayIndex == -1)
                    {
                        readOperation = null;
                        writeOperation = null;
                        // Access is a bit mask, so an entry with both READ and WRITE gets both
                        // operations.
                        if (((int)pi.Access & (int)ParameterAccessibility.READ) != 0)
                        {
                            readOperation = new ReadOperation() { Variable = variable };
                        }
                        if (((int)pi.Access & (int)ParameterAccessibility.WRITE) != 0)
                        {
                            writeOperation = new WriteOperation() { Variable = variable };
                        }
                    }
                    else if (pi.ArrayIndex == 0)
                    {
                        readOperation = null;
                        writeOperation = null;
                        // The ArrayVariable takes element 0's ParameterInfo and is what the shared
                        // operations read and write.
                        arrayVariable = new ArrayVariable() { ParameterInfo = variable.ParameterInfo };
                        arrayVariable.ArrayVariables.Add(variable);
                        if (((int)pi.Access & (int)ParameterAccessibility.READ) != 0)
                        {
                            readOperation = new ReadOperation() { Variable = arrayVariable };
                        }
                        if (((int)pi.Access & (int)ParameterAccessibility.WRITE) != 0)
                        {
                            writeOperation = new WriteOperation() { Variable = arrayVariable };
                        }
                    }
                    else if (pi.ArrayIndex > 0)
                    {
                        // Depends on an earlier entry with ArrayIndex 0; the element is added to
                        // that array and keeps its operations.
                        arrayVariable.ArrayVariables.Add(variable);
                    }
                    Variables.Add(variable);
                    retVar.Add(variable);
                    // Every element, not only index 0, is registered as a key, so looking up any
                    // one element finds the array operation.
                    if (readOperation != null)
                    {
                        ReadOperations.Add(variable, readOperation);
                    }
                    if (writeOperation != null)
                    {
                        WriteOperations.Add(variable, writeOperation);
                    }
                }
                // Units are resolved only after all parameters are loaded.
                LoadVariableUnit(retVar);
            }
            catch (Exception ex)
            {
                var t = ex.GetType();
            }
            return retVar;
        }

        /// <summary>
        /// Returns null for a variable with no read operation, such as a write-only or constant
        /// one.
        /// </summary>
        public IOperation FindReadOperaion(Variable variable)
        {
            if (ReadOperations != null && ReadOperations.Keys.Contains(variable))
            {
                return ReadOperations[variable];
            }
            return null;
        }

        /// <summary>
        /// Skips variables without an operation; an operation shared by array elements is kept once
        /// by the set.
        /// </summary>
        public void FindReadOperations(List<Variable> variables, ref HashSet<IOperation> hashSet)
        {
            foreach (var v in variables)
            {
                var readOperation = FindReadOperaion(v);
                if (readOperation != null)
                {
                    hashSet.Add(readOperation);
                }
            }
        }

        public IOperation FindWriteOperation(Variable variable)
        {
            if (WriteOperations != null && WriteOperations.Keys.Contains(variable))
            {
                return WriteOperations[variable];
            }
            return null;
        }

        public void FindWriteOperations(List<Variable> variables, ref HashSet<IOperation> hashSet)
        {
            foreach (var v in variables)
            {
                var writeOperaion = FindWriteOperation(v);
                if (writeOperaion != null)
                {
                    hashSet.Add(writeOperaion);
                }
            }
        }

        /// <summary>
        /// Labels with no matching variable are skipped, and a variable already in varList is not
        /// added again; each match also gets its Label set.
        /// </summary>
        public void FindVariables(List<LabelInfo> labels, ref List<Variable> varList)
        {
            foreach (var label in labels)
            {
                var variable = FindVariable(label);
                if (variable != null && !varList.Contains(variable))
                {
                    varList.Add(variable);
                }
            }
        }

        /// <summary>
        /// Matches the label's ID against variable names and overwrites the found variable's Label
        /// with the label's Data.
        /// </summary>
        public Variable FindVariable(LabelInfo lableInfo)
        {
            var v = FindVariable(lableInfo.ID);
            if (v != null)
            {
                v.Label = lableInfo.Data;
            }
            return v;
        }

        public Variable FindVariable(string name)
        {
            if (Variables != null)
            {
                try
                {
                    var v = Variables.FirstOrDefault((i) => { return i.Name == name; });
                    return v;
                }
                catch (Exception ex)
                {
                    throw ex;
                }
            }
            return null;
        }

        /// <summary>
        /// Names with no match are dropped, so the result can be shorter than names; a null names
        /// list gives an empty list.
        /// </summary>
        public List<Variable> FindVariables(List<string> names)
        {
            List<Variable> list = new List<Variable>();
            if (names != null)
            {
                foreach (var name in names)
                {
                    var v = FindVariable(name);
                    if (v != null)
                    {
                        list.Add(v);
                    }
                }
            }
            return list;
        }
    }
}
