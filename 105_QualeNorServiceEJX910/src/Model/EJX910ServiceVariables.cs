/*
 * Builds the table of device variables from three definition lists that subclasses supply: common
 * parameters, memory parameters and history parameters. Initialize loads them in that order. The
 * memory and history loaders turn each definition into a Variable through VariableFactory, add it
 * to the inherited Variables collection, and register in ReadOperations the operation that reads
 * it. History entries that make up an array share one ArrayVariable and one read operation.
 */
using QualeNor.Model;
using QualeNor.Model.Variables;
using QualeNor.Service.EJX910.Model.Operations;
using QualeNor.Service.EJX910.Model.Variables;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
namespace QualeNor.Service.EJX910.Model
{
    public abstract class EJX910ServiceVariables : VariablesTable
    {
        public abstract List<ParameterInfo> CommonVariablesDefine { get; }

        public abstract List<HistoryParameterInfo> HistoryVariablesDefine { get; }
        public abstract List<MemoryParameterInfo> MemoryVariablesDefine { get; }

        /// <summary>
        /// Subclasses that override this and still want the three tables loaded must load them in
        /// the same order or call the base method.
        /// </summary>
        public virtual void Initialize()
        {
            LoadCommonVariables(CommonVariablesDefine);
            LoadMemoryVariable(MemoryVariablesDefine);
            LoadHistoryVariable(HistoryVariablesDefine);
        }

        /// <summary>
        /// Each history entry yields three variables: the value to receive and two UINT16 send
        /// values that are issued before the read. The operation and array are carried over between
        /// iterations, so list order matters. For example, with ArrayIndex -1, 0, 1, 2, the first
        /// entry gets its own operation. The entry with index 0 starts a new ArrayVariable and
        /// operation. Entries 1 and 2 are appended to that array and mapped to that same operation.
        /// </summary>
        protected virtual List<Variable> LoadHistoryVariable(List<HistoryParameterInfo> historyVars)
        {
            List<Variable> variables = new List<Variable>();
            int count = historyVars.Count();
            ReadHistoryOperation operation = null;
            ArrayVariable arrayVarl = null;
            for(int i = 0; i < count; i++)
            {
                HistoryParameterInfo histotyVariable = historyVars[i];
                ParameterInfo parameterInfo = new ParameterInfo(histotyVariable.ArrayIndex, histotyVariable.Name, histotyVariable.BlockTag, histotyVariable.ReceiveParameter, histotyVariable.ReceiveSubParameter, histotyVariable.ValueType, histotyVariable.ValueBytesSize, histotyVariable.BytesReverse, histotyVariable.DisplayFormat, histotyVariable.FixedUnit, histotyVariable.Access, histotyVariable.DisplayType);
                Variable variable = VariableFactory.CreateVariable(parameterInfo);
                // The send variables have no name or array index and are fixed at 2 bytes,
                // unreversed and read-only. Only their block, parameter and preset display value
                // come from the definition.
                parameterInfo = new ParameterInfo(-1, "", histotyVariable.BlockTag, histotyVariable.Send1Parameter, histotyVariable.Send1SubParameter, TValueType.VALTYPE_UINT16, 2, false, "", "", ParameterAccessibility.READ, TDisplayType.DISPLAYTYPE_VALUE);
                Variable Send1Variable = VariableFactory.CreateVariable(parameterInfo);
                Send1Variable.DisplayValue = (histotyVariable.Send1Value.ToString());

                parameterInfo = new ParameterInfo(-1, "", histotyVariable.BlockTag, histotyVariable.Send2Parameter, histotyVariable.Send2SubParameter, TValueType.VALTYPE_UINT16, 2, false, "", "", ParameterAccessibility.READ, TDisplayType.DISPLAYTYPE_VALUE);
                Variable Send2Variable = VariableFactory.CreateVariable(parameterInfo);
                Send2Variable.DisplayValue = (histotyVariable.Send2Value.ToString());

                if (histotyVariable.ArrayIndex == -1)
                {
                    operation = new ReadHistoryOperation() { Variable = variable };
                    operation.PreReadWriteOperations.Add(Send1Variable);
                    operation.PreReadWriteOperations.Add(Send2Variable);
                }
                else if (histotyVariable.ArrayIndex == 0)
                {
                    arrayVarl = new ArrayVariable()
                    {
                        ParameterInfo = variable.ParameterInfo
                    };
                    arrayVarl.ArrayVariables.Add(variable);
                    operation = new ReadHistoryOperation() { Variable = arrayVarl };
                    operation.PreReadWriteOperations.Add(Send1Variable);
                    operation.PreReadWriteOperations.Add(Send2Variable);
                }
                else if (histotyVariable.ArrayIndex > 0)
                {
                    arrayVarl.ArrayVariables.Add(variable);
                }
                // Array elements are still added individually, and each element is keyed to the
                // operation built for its array.
                this.Variables.Add(variable);
                variables.Add(variable);
                this.ReadOperations.Add(variable, operation);

            }
            // Units are loaded once for the whole batch after every history variable has been
            // created.
            this.LoadVariableUnit(variables);
            return variables;
        }

        /// <summary>
        /// Memory variables are always scalar (array index -1). The definition's SendValue becomes
        /// the address the read operation targets.
        /// </summary>
        protected virtual List<Variable> LoadMemoryVariable(List<MemoryParameterInfo> memoryParameters)
        {
            List<Variable> variables = new List<Variable>();
            int count = memoryParameters.Count();
            for (int i = 0; i < count; i++)
            {
                MemoryParameterInfo memoryVariable = memoryParameters[i];
                ParameterInfo parameterInfo = new ParameterInfo(-1, memoryVariable.Name, memoryVariable.BlockTag, memoryVariable.Parameter, memoryVariable.SubParameter, memoryVariable.ValueType, memoryVariable.ValueBytesSize, memoryVariable.BytesReverse, memoryVariable.DisplayFormat, memoryVariable.FixedUnit, memoryVariable.Access, memoryVariable.DisplayType);
                Variable variable = VariableFactory.CreateVariable(parameterInfo);
                ReadMemoryOperation operation = new ReadMemoryOperation();
                operation.Address = memoryVariable.SendValue;
                operation.Variable = variable;
                this.Variables.Add(variable);
                variables.Add(variable);
                this.ReadOperations.Add(variable, operation);
            }
            LoadVariableUnit(variables);
            return variables;
        }

    }
}
