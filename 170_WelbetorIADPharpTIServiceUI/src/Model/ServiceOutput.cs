/*
 * Turns display parameters into output strings for the layout renderer. Initialize must run first:
 * it stores the variables and raw data values, merges display and service parameters into one
 * list, and builds the error records. GetParameterOutput looks a parameter up by ValueIndex and
 * wraps its raw DataValue in a ServiceOutputVariable. It then returns the formatted value, a math
 * result or a switch-case mapping, depending on the operation. Ref operands and visible operations
 * call back into GetParameterOutput, so one parameter's output can depend on another's.
 */
using System.Collections.Generic;
using System.Linq;
using Welbetor.IA.Device.AdvFunc.Datatypes;
using Welbetor.IA.Dtm.AdvanceFunction.DataTypes;
using PF_DPharp_TI;
using System;
using Welbetor.IA.DPharpTI.Service.UI.Model.xml;

namespace Welbetor.IA.DPharpTI.Service.UI.Model
{
    public class ServiceOutput
    {
        /// <summary>
        /// Filled by Initialize with display parameters first and service parameters after them.
        /// FindDisplayParameter returns the first ValueIndex match.
        /// </summary>
        private List<DisplayParameter> allDisplayParameter;

        private DisplayErrorRecords displayErrorRecords;
        
        public ServiceVariables Variables
        {
            get;
            set;
        }

        public Dictionary<string, DataValue> DataValues { get; private set; }

        /// <summary>
        /// Reads through Variables, so it works only after Initialize has run or Variables has been
        /// set.
        /// </summary>
        public string Fieldbus
        {
            get
            {
                return Variables.Fieldbus;
            }
        }

        public List<DisplayParameter> AllDisplayParameter
        {
            get { return allDisplayParameter; }
        }

        /// <summary>
        /// find a display parameter by name
        /// </summary>
        /// <param name="valueIndex"></param>
        /// <returns></returns>
        private DisplayParameter FindDisplayParameter(string valueIndex)
        {
            return allDisplayParameter.FirstOrDefault(p => p.ValueIndex == valueIndex);
        }


        /// <summary>
        /// Current & Recored Errors
        /// </summary>
        public DisplayErrorRecords DisplayErrorRecords
        {
            get { return displayErrorRecords; }
        }



        /// <summary>
        /// Parameter Readed Timestamp
        /// </summary>
        public DateTime ParameterReadedTime { get; set; }
        
        /// <summary>
        /// Trend Chart Png Image path
        /// </summary>
        public string ChartImagePath { get; set; }


        /// <summary>
        /// Null arguments throw; otherwise the method returns true. The order matters: Variables,
        /// DataValues and the merged parameter list must all be in place before
        /// CreatedisplayErrorRecords, which reads all three.
        /// </summary>
        public bool Initialize(ServiceVariables variables, Dictionary<string, DataValue> dataValues)
        {
           
            if (variables == null)
            {
                throw new ArgumentNullException("variables");
            }

            if (dataValues == null)
            {
                throw new ArgumentNullException("dataValues");
            }

            this.Variables = variables;
            this.DataValues = dataValues;

            this.allDisplayParameter = Variables.GetAllDisplayParameters();
            this.allDisplayParameter.AddRange(Variables.GetServiceParameters());
           this.displayErrorRecords=CreatedisplayErrorRecords() ;

            return true;
        }

        /// <summary>
        /// Builds a new DisplayErrorRecords from the current parameters and data on each call;
        /// Initialize keeps the result.
        /// </summary>
        public DisplayErrorRecords CreatedisplayErrorRecords()
        {
            ErrorRecordsParser recordErrorParser = new ErrorRecordsParser(Variables.ErrorRecordParameters, Variables.RecordMessageProvider,allDisplayParameter,DataValues);
            return recordErrorParser.GetErrorRecords();
        }
        public List<AlarmMessage> GetCurrentAlarms()
        {
            List<AlarmMessage> currentAlarms = new List<AlarmMessage>();
          List<AlarmMessage> outputAlarms=  this.DisplayErrorRecords.CurrentError.GetOutputAlarms();
          // A null or empty alarm list is replaced by one placeholder entry with RecordState
          // "Normal" and AlarmNo "No Error", so the returned list always has at least one item.
          if (outputAlarms != null&&outputAlarms.Count>0)
          {
              currentAlarms.AddRange(outputAlarms);
          }
          else
          {
              AlarmMessage a = new AlarmMessage();
              a.RecordState = "Normal";
              a.AlarmNo = "No Error";
              currentAlarms.Add(a);
          }


             return currentAlarms;
        }

        /// <summary>
        /// Get parameter outpus from service variable.
        /// </summary>
        /// <param name="valueIndex">DisplayParam's ValueIndex</param>
        /// <returns></returns>
       public string GetParameterOutput(string valueIndex)
        {
            // The lookup must succeed, meaning valueIndex has to match the ValueIndex of a merged
            // display or service parameter, because the result is used directly.
            DisplayParameter displayParameter = FindDisplayParameter(valueIndex);
            string output = string.Empty;
            if (displayParameter.Operation != null)
            {
                // Math and switch-case operations read the value without StringFormat
                // (ignoreStringFormat true) so it can be parsed or compared. A math result gets
                // StringFormat applied afterwards, and a switch-case result is returned as its
                // case defines it.
                if (displayParameter.Operation is MathCalculateOperation)
                {
                    ServiceOutputVariable variable = CreateServiceOutputVariable(displayParameter, true);
                    output = ExecuteMathOperation(variable, displayParameter.Operation as MathCalculateOperation,displayParameter.StringFormat);
                }
                else if (displayParameter.Operation is SwitchCaseOperation)
                {
                    ServiceOutputVariable variable = CreateServiceOutputVariable(displayParameter, true);
                    output = ExecuteSwitchCaseOperation(variable, displayParameter.Operation as SwitchCaseOperation);
                }
                else
                {
                    // Any other operation type is treated like no operation: the value is output
                    // with the parameter's StringFormat.
                    output = CreateServiceOutputVariable(displayParameter, false).GetOutput();
                }
            }
            else
            {
                ServiceOutputVariable variable = CreateServiceOutputVariable(displayParameter, false);
                output = variable.GetOutput();
            }
            return output;
        }


       private ServiceOutputVariable CreateServiceOutputVariable(DisplayParameter displayParameter, bool ignoreStringFormat)
       {
          var serviceOutputVariable = new ServiceOutputVariable()
           {
               Parameter = CreateServiceParameter(displayParameter, ignoreStringFormat)
           };

          return serviceOutputVariable;
       }

        public ServiceParameter CreateServiceParameter(DisplayParameter parameter,bool ignoreStringFormat)
        {
            // SymbolName must be a key of DataValues; otherwise the Dictionary indexer throws
            // KeyNotFoundException.
            return new ServiceParameter("", parameter.SymbolName, parameter.Format, ignoreStringFormat?null:parameter.StringFormat, null)
            {
                ParameterValue = new ParameterData
                {
                    Value = this.DataValues[parameter.SymbolName]
                }
            };
        }

        #region Service Operations

        /// <summary>
        /// Execute Switch Case Operation
        /// </summary>
        /// <param name="switchCaseOperation">switch case operation</param>
        /// <returns>execute result</returns>
        private string ExecuteSwitchCaseOperation(ServiceOutputVariable variable, SwitchCaseOperation switchCaseOperation)
        {
            string output = string.Empty;
            // Cases are tried in list order and the first match wins, so a DefaultOperation placed
            // early hides every later case. No match, or an empty case list, gives an empty
            // string.
            if (switchCaseOperation != null && switchCaseOperation.Cases !=null&&switchCaseOperation.Cases.Count >0)
            {
                foreach (CaseOperation caseOperation in switchCaseOperation.Cases)
                {
                    if (ExecuteCaseOperation(variable, caseOperation, out output))
                    {
                        break;
                    }
                }
            }
            return output;
        }

        private bool ExecuteCaseOperation(ServiceOutputVariable variable, CaseOperation caseOperation, out string ret)
        {           

            // A default case returns OutputValue as written, without ParseVariableValue, so its
            // OutputValueType has no effect.
            if (caseOperation is DefaultOperation)
            {
                ret = caseOperation.OutputValue;
                return true;
            }
            else
            {
                // Matching uses string equality of the variable output and the parsed case value.
                // An Unsigned8 case value "0x01" parses to "1", so it matches a variable output
                // "1" but not "01".
                string val1 = variable.GetOutput();
                string val2 = ParseVariableValue(caseOperation.Value, caseOperation.ValueType);
                if (val1 == val2)
                {
                    ret = ParseVariableValue(caseOperation.OutputValue, caseOperation.OutputValueType);
                    return true;
                }
            }
            ret = string.Empty;
            return false;
        }
        /// <summary>
        /// Exceute Math Calculate Operation
        /// </summary>
        /// <param name="operation">math clalulate operation</param>
        /// <returns></returns>
        private string ExecuteMathOperation(ServiceOutputVariable variable, MathCalculateOperation operation,string format=null)
        {
            string output = string.Empty;
            // The variable's output must parse as a double, or double.Parse throws
            // FormatException.
            double parameterVal = double.Parse(variable.GetOutput());
            double operateVal = 0;

            // Only Ref, Unsigned8 and Unsigned16 operands are read, and any other ValueType leaves
            // the operand at 0. Ref recurses through GetParameterOutput, so that parameter's
            // output must also be numeric.
            switch (operation.ValueType)
            {
                case ValueType.Ref:
                    {
                        operateVal = double.Parse(GetParameterOutput(operation.Value));
                    }
                    break;
                case ValueType.Unsigned8:
                case ValueType.Unsigned16:
                    {
                        operateVal = ConvertConstantValue(operation.Value, operation.ValueType);
                    }
                    break;
                default:
                    break;
            }

            // Example: parameter 250 divided by Unsigned16 "0x0A" gives operand 10 and output
            // "25", formatted with format when one is given. Division by 0 leaves the output
            // empty, and so does an unknown OperationType.
            switch (operation.OperationType)
            {
                case OperationType.Add:
                    if (format!=null)
                    {
                        output = (parameterVal + operateVal).ToString(format);
                    }
                    else
                    {
                        output = (parameterVal + operateVal).ToString();
                    }
                    break;
                case OperationType.Subtract:
                    if (format != null)
                    {
                        output = (parameterVal - operateVal).ToString(format);
                    }
                    else
                    {
                        output = (parameterVal - operateVal).ToString();
                    }
                    break;
                case OperationType.Divide:
                    if (format != null)
                    {
                        if (operateVal != 0)
                        {
                            output = (parameterVal / operateVal).ToString(format);
                        }
                    }
                    else
                    {
                        if (operateVal != 0)
                        {
                            output = (parameterVal / operateVal).ToString();
                        }
                    }
                    break;
                case OperationType.multiply:
                    if (format != null)
                    {
                        output = (parameterVal * operateVal).ToString(format);
                    }
                    else
                    {
                        output = (parameterVal * operateVal).ToString();
                    }
                    break;                
                default:
                    break;
            }
            return output;
        }

        /// <summary>
        /// Only the two unsigned types convert; any other type gives 0.
        /// </summary>
        private double ConvertConstantValue(string val, ValueType valueType)
        {
            double ret = 0;
            switch (valueType)
            {
                case ValueType.Unsigned8:
                    ret = ConvertToUnsigned8(val);
                    break;
                case ValueType.Unsigned16:
                    ret = ConvertToUnsigned16(val);
                    break;
                default:
                    break;
            }

            return ret;
        }

        private UInt16 ConvertToUnsigned16(string value)
        {
            UInt16 ret;
            // A 0x or 0X prefix selects hex parsing of the remaining digits; otherwise the text is
            // parsed as decimal. A failed or out-of-range parse, such as "70000", leaves ret at 0.
            if (value.ToUpper().StartsWith("0X"))
            {
                UInt16.TryParse(value.ToUpper().Replace("0X", ""), System.Globalization.NumberStyles.HexNumber, null, out ret);
            }
            else
            {
                UInt16.TryParse(value.ToUpper().Replace("0X", ""), out ret);
            }
            return ret;
        }

        /// <summary>
        /// Same rules as ConvertToUnsigned16 within the byte range, so "0x1FF" or "300" yields 0.
        /// </summary>
        private byte ConvertToUnsigned8(string value)
        {
            byte ret;
            if (value.ToUpper().StartsWith("0X"))
            {
                byte.TryParse(value.ToUpper().Replace("0X", ""), System.Globalization.NumberStyles.HexNumber, null, out ret);
            }
            else
            {
                byte.TryParse(value.ToUpper().Replace("0X", ""), out ret);
            }
            return ret;
        }


        public bool ExecuteVisibleOperation(VisibleOperation visibleOperation)
        {
            bool ret = false;
            string val1 = ParseVariableValue(visibleOperation.ValueOne, visibleOperation.ValueOneType);
            string val2 = ParseVariableValue(visibleOperation.ValueTwo, visibleOperation.ValueTwoType);

            // If either operand resolves to null because its ValueType is unsupported, the result
            // stays false and the line is hidden.
            if (val1 != null && val2 != null)
            {
                switch (visibleOperation.OperatorType)
                {
                    // Both sides are parsed as doubles, so "1.0" equals "1", and non-numeric text
                    // throws FormatException.
                    case OperatorTypes.Number_eq:
                        {
                            double v1 = double.Parse(val1);
                            double v2 = double.Parse(val2);
                            ret = v1 == v2 ? true : false;
                        }
                        break;
                    case OperatorTypes.Number_neq:
                        {
                            double v1 = double.Parse(val1);
                            double v2 = double.Parse(val2);
                            ret = v1 != v2 ? true : false;
                        }
                        break;
                    // Compared with the culture-sensitive string.CompareTo rather than ordinal
                    // equality.
                    case OperatorTypes.String_eq:
                        ret = val1.CompareTo(val2) == 0 ? true : false;
                        break;
                    case OperatorTypes.String_neq:
                        ret = val1.CompareTo(val2) != 0 ? true : false;
                        break;
                    default:
                        break;

                }

            }
            return ret;


        }

        /// <summary>
        /// parse valiable value from a string.
        /// </summary>
        /// <param name="val">raw string value</param>
        /// <param name="valType">variable type</param>
        /// <returns>parsed value</returns>
        private string ParseVariableValue(string val, ValueType valType)
        {
            string ret = null;
            // Ref recurses into GetParameterOutput. Constants become decimal text, so "0x10" as
            // Unsigned8 gives "16". String returns val unchanged, and any other type returns null,
            // which ExecuteVisibleOperation treats as false.
            switch (valType)
            {
                case ValueType.Ref:
                    ret = GetParameterOutput(val);
                    break;
                case ValueType.Unsigned8:
                case ValueType.Unsigned16:
                    ret = ConvertConstantValue(val, valType).ToString();
                    break;
                case ValueType.String:
                    ret = val;
                    break;
            }
            return ret;
        }
        #endregion
    }
}
