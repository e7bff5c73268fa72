/*
 * Holds a HART parameter's expected type and size, and the outcome of its latest read as a value
 * plus an error.
 */
using Welbetor.IA.Device.AdvFunc.Datatypes.Parameters;
using Welbetor.IA.Dtm.AdvanceFunction.DataTypes;
using Welbetor.IA.Dtm.AdvFunc.Comm;

namespace Welbetor.IA.Dtm.Device.AdvFunc.DA.HART.Parameters
{
    public class HartDeviceParameter : DeviceParameter
    {
        public ParameterAccessError ErrorInfo { get; set; }
        public HartDeviceParameter(string id, Datatype valueType) : base(id)
        {
            ValueType = valueType;
        }
        public Datatype ValueType { get; set; }
        public int DataSize { get; set; }
        public bool IsPacedASCIIString { get; set; }

        /// <summary>
        /// Stores both inputs as given and reports success only by a non-null value, so an error
        /// that comes with a value still returns true.
        /// </summary>
        public virtual bool ParseReadResponse(DataValue value, ParameterAccessError errorInfo)
        {
            ErrorInfo = errorInfo;
            Value = value;

            return Value != null;
        }
    }
}
