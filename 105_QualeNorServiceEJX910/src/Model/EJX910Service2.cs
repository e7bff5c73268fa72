/*
 * Exposes an EJX910 device's variable groups (detailed device information, internal data, the
 * auto-recover count and flow values) and reads them through operations that are looked up in a
 * shared variable table and run by the DeviceService base. Each read method builds a list of
 * operations and passes it to ExcuteOperations. ReadVariablesOperations collects the read
 * operations for every group, plus those for their non-constant units, without duplicates, and
 * does this only once. A memory read is set up through ReadMemoryInfo, and a failure of that read
 * is tolerated. CreateServiceInfo renders a timestamped text report of all groups.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using QualeNor.Model.Variables;
using QualeNor.Service.EJX910.Model.Operations;
using QualeNor.Service.Operations;
using QualeNor.Service.EJX910.Resource;

namespace QualeNor.Service.EJX910.Model
{
    public class EJX910Service2 : DeviceService
    {
        private EJX910Service2Variables variableTable = new EJX910Service2Variables();
        public override VariablesTable VariableTable { get { return variableTable; } }

        /// <summary>
        /// The constructor replaces this instance with a configured one.
        /// </summary>
        private ReadMemoryInfo readMemoryInfo = new ReadMemoryInfo();
        private EJX910Device device = new EJX910Device();

        public EJX910Service2()
        {
            // The table is initialized once per service instance, before any group property below
            // reads from it.
            variableTable.Initialize();
            // Default request: address 0, length 4. The labels tell the user that the address and
            // data are hex and that the length ranges from 1 to 4.
            readMemoryInfo = new ReadMemoryInfo
            {
                AddressLabel = "Address(Hex)",
                LengthLabel = "Length(1-4)",
                DataLabel = "Data(Hex)",
                Variable = new MemoryVariable(),
                MemAddress = 0,
                MemLength = 4
            };
        }

        public List<Variable> DetailedDeviceInfo { get { return variableTable.DetailedDeviceInfo; } }
        public List<Variable> InternalData { get { return variableTable.InternalData; } }
        public Variable AutoRecoverCount { get { return variableTable.AutoRecoverCount; } }
        public List<Variable> FlowVariable { get { return variableTable.FlowVariable; } }
        public List<FlowLabelInfo> FlowLabelInfos { get { return variableTable.FlowParamLabelInfos; } }

        public void ReadInternalData()
        {
           ReadVariables(InternalData);
        }

        public void ClearRecoverCount()
        {
            // The reset runs first and the read follows, so AutoRecoverCount afterwards holds the
            // value the device reports after the reset.
            var operations = new List<IOperation> { variableTable.ResetRecoverCountOperation, variableTable.FindReadOperaion(AutoRecoverCount) };
            ExcuteOperations(operations);
        }

        public void ReadMemory()
        {
            // Clears the memory variable before reading, so its old contents are not carried into
            // this request.
            ReadMemoryInfo.Variable.ResetVariable(true);
            var operations = new List<IOperation> { ReadMemoryInfo.ReadMemoryOperation };
            ExcuteOperations(operations);
        }

        /// <summary>
        /// The base decides first; if it does not ignore the failure, only the memory read
        /// operation is added, matched by reference.
        /// </summary>
        protected override bool IsIgnoreFailedOperation(IOperation operation)
        {
            bool result = base.IsIgnoreFailedOperation(operation);
            if (!result)
            {
                result = ReadMemoryInfo.ReadMemoryOperation == operation;
            }
            return result;
        }

        private List<IOperation> readVariablesOperations;
        public override List<IOperation> ReadVariablesOperations
        {
            get
            {
                // The list is built once and cached, so later changes to the group lists are not
                // picked up. The HashSet keeps one entry for an operation shared by several
                // variables, and the list follows the set's enumeration order, not the group
                // order.
                if (readVariablesOperations == null)
                {
                    HashSet<IOperation> operations = new HashSet<IOperation>();
                    FindVariableAndUnitReadOperations(DetailedDeviceInfo, ref operations);
                    FindVariableAndUnitReadOperations(InternalData, ref operations);
                    FindVariableAndUnitReadOperations(new List<Variable> { AutoRecoverCount }, ref operations);
                    FindVariableAndUnitReadOperations(FlowVariable, ref operations);
                    readVariablesOperations = (operations.ToList());
                }
                return readVariablesOperations;
            }
        }

        /// <summary>
        /// For each variable whose unit is not constant, the unit's read operation is added first;
        /// the table then adds the read operations for the variables themselves.
        /// </summary>
        private void FindVariableAndUnitReadOperations(List<Variable> variables, ref HashSet<IOperation> operations)
        {
            foreach (Variable variable in variables)
            {
                if (variable.Unit != null && !variable.Unit.IsConstant)
                {
                    operations.Add(VariableTable.FindReadOperaion(variable.Unit));
                }
            }
            VariableTable.FindReadOperations(variables, ref operations);
        }

        public override void ReadAllVariables()
        {
            base.ReadAllVariables();
        }

        public void ReadFlowData()
        {
            ReadVariables(FlowVariable);
        }

        public ReadMemoryInfo ReadMemoryInfo
        {
            get { return readMemoryInfo; }
        }

        /// <summary>
        /// Returns the first variable whose name matches exactly, or null when the table has no
        /// Variables list or no name matches.
        /// </summary>
        private Variable FindVariable(string name)
        {
            if (variableTable.Variables != null)
            {
                return variableTable.Variables.FirstOrDefault(v => v.Name == name);
            }
            return null;
        }
        /// <summary>
        /// Report layout: a header line, two line breaks, then the grouped data.
        /// </summary>
        public override string CreateServiceInfo()
        {
            string retString = CreateHeader();
            retString += string.Format("{0}{0}", Environment.NewLine);
            retString += CreateTextData();
            return retString;
        }
        private string CreateGroupTextData(List<Variable> variables)
        {
            string retString = string.Empty;
            foreach (var variable in variables)
            {
                // The label is left-aligned and padded to 20 characters, followed by a tab, a
                // comma and the value. Rows end in CRLF, while the section separators use
                // Environment.NewLine.
                retString += string.Format("{0,-20:s}\t, {1:s}\r\n", variable.Label, variable.DisplayValue);
            }
            return retString;
        }
        private string CreateTextData()
        {
            string retString = string.Empty;
            retString += string.Format("{0}************************************************************************{0}", Environment.NewLine);
            retString += string.Format("General Data");
            retString += string.Format("{0}************************************************************************{0}", Environment.NewLine);
            retString += string.Format("{0}------------ Detailed Device Information -------------------------------{0}", Environment.NewLine);
            retString += CreateGroupTextData(DetailedDeviceInfo);
            retString += string.Format("{0}------------ Internal Data ---------------------------------------------{0}", Environment.NewLine);
            retString += CreateGroupTextData(InternalData);
            retString += string.Format("{0}------------ Auto Recover Count ----------------------------------------{0}", Environment.NewLine);
            // The single variable is wrapped in a one-element list so that it can reuse the group
            // formatter.
            retString += CreateGroupTextData(new List<Variable> { AutoRecoverCount });

            retString += string.Format("{0}************************************************************************{0}", Environment.NewLine);
            retString += string.Format("Flow Data");
            retString += string.Format("{0}************************************************************************{0}", Environment.NewLine);
            retString += string.Format("{0}------------ Flow ------------------------------------------------------{0}", Environment.NewLine);
            retString += CreateGroupTextData(FlowVariable);
            return retString;
        }

        private string CreateHeader()
        {
            // Month and day are zero-padded to two digits, while year, hour, minute and second are
            // not. For example, month 3 and day 7 give 03/07, and hour 9, minute 5, second 7 give
            // 9:5:7.
            string timestamp = string.Format("{0:00}/{1:00}/{2:d} {3:d}:{4:d}:{5:d}", DateTime.Now.Month, DateTime.Now.Day, DateTime.Now.Year, DateTime.Now.Hour, DateTime.Now.Minute, DateTime.Now.Second);
            return string.Format("{0} - Diagnosis Information  {1}", "EJX900(FF)", timestamp);
        }

        protected override void OnExcutedOperation(object sender, System.ComponentModel.DoWorkEventArgs e)
        {
            // Enters factory mode before the base handling runs and resets it afterwards, so the
            // base work happens while factory mode is active.
            ExcuteOperation(new Operation { ExcuteAction = device.InitFactoryMode });
            base.OnExcutedOperation(sender, e);
            ExcuteOperation(new Operation { ExcuteAction = device.ResetFactoryMode});
        }
    }
}
