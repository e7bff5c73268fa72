/*
 * Mutable record of one service parameter: its name, the ReadCommand that fetches it, and the
 * DataValue and DataAccessErrorInfo that are set after a read. ParameterValue turns this state
 * into a ParameterDataValue for sending.
 */
using Welbetor.IA.Dtm.AdvanceFunction.DataTypes;
using Fdt.Dtm.DataAccess;
using Welbetor.IA.Dtm.AdvanceFunction.Interface;
namespace Welbetor.IA.DRS.Service.Datatypes.Parameter
{
    public class ServiceParameter
    {
        private ReadCommand readCommand;

        public ServiceParameter(string name, ReadCommand readCommand)
        {
            Name = name;
            ReadCommand = readCommand;
        }
        public ServiceParameter() { }
        public string Name { get; set; }
        public DataValue Value { get; set; }
        public DataAccessErrorInfo ErrorInfo { get; set; }

        public ParameterDataValue ParameterValue
        {
            get
            {
                // this.Value is the property; the local Value holds its CopyDataValue result, or
                // null when no value has been set.
                DataValue Value = this.Value == null ? null : this.Value.CopyDataValue();
                // A new object is built on each get, so assigning its properties does not change
                // this parameter. isValid is simply Value != null. ByteSize comes from
                // ReadCommand.GetByteSize(), or is -1 when no read command is attached, as after
                // the parameterless constructor.
                ParameterDataValue value = new ParameterDataValue(){
                    Name = this.Name,
                    isValid = Value!=null,
                    Value = Value,
                    ByteSize = this.ReadCommand!=null?this.ReadCommand.GetByteSize():-1
                };
                return value;
            }
            set { }
        }
        public ReadCommand ReadCommand
        {
            get
            {
                return readCommand;
            }
            set
            {
                readCommand = value;
            }
        }
    }
}
