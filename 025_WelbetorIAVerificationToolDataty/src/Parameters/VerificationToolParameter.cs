/*
 * Serializable parameter record that pairs a name with a DataValue and its Datatype, and converts
 * to and from the untyped VerificationToolParameterInfo. GetParameterInfo flattens the value to an
 * object and the type to an int. CreateParameterInfo reverses this by choosing a DataValue
 * subclass from the int code. A round trip keeps the name, the type and the raw value for the
 * thirteen Datatype cases in the switch.
 */
using System;
using System.Runtime.Serialization;
using Welbetor.IA.Dtm.AdvanceFunction.DataTypes;
using Welbetor.IA.AdvanceFunction.UI.DataTypes;

namespace Welbetor.IA.VerificationTool.Datatypes.Parameters
{
    /// <summary>
    /// 参数信息
    /// </summary>
    [Serializable]
    [KnownType(typeof(DataValue))]
    [DataContract]
    [KnownType(typeof(Datatype))]
    [KnownType(typeof(VerificationToolParameterInfo))]
    public class VerificationToolParameter
    {
        /// <summary>
        /// 参数信息
        /// </summary>
        /// <param name="parameterName"></param>
        public VerificationToolParameter(string parameterName)
        {
            this.ParameterName = parameterName;
        }

        /// <summary>
        /// 参数名
        /// </summary>
        [DataMember]
        public string ParameterName
        {
            private set;
            get;
        }

        /// <summary>
        /// 值
        /// </summary>
        [DataMember]
        public DataValue Value
        {
            get;
            set;
        }

        /// <summary>
        /// 值类型
        /// </summary>
        [DataMember]
        public Datatype ValueType
        {
            get;
            set;
        }

        public VerificationToolParameterInfo GetParameterInfo()
        {
            var parameterInfo = new VerificationToolParameterInfo(this.ParameterName);
            // A null Value gives a null object instead of an exception. Otherwise the raw value is
            // read out through DataValue.Value.
            parameterInfo.Value = this.Value != null ? this.Value.Value : null;
            // The enum is stored as its integer code, and CreateParameterInfo casts it back with
            // (Datatype)info.ValueType.
            parameterInfo.ValueType = (int)this.ValueType;
            return parameterInfo;
        }


        public static VerificationToolParameter CreateParameterInfo(VerificationToolParameterInfo info)
        {
            // The parameter is built with a null name, and the name from info is assigned at the
            // end. The private setter allows this because the method is in the same class.
            var parameter = new VerificationToolParameter(null);
            DataValue value = null;
            if (info != null && info.Value != null)
            {
                // Each case unboxes info.Value, so the boxed type must match ValueType exactly.
                // For example, ValueType equal to (int)Datatype.Double with a boxed 2.5 gives
                // DoubleValue(2.5). The same code with a boxed int 2 throws InvalidCastException.
                switch ((Datatype)info.ValueType)
                {
                    case Datatype.Float:
                        value = new FloatValue((float)info.Value);
                        break;
                    case Datatype.Double:
                        value = new DoubleValue((double)info.Value);
                        break;
                    case Datatype.Int:
                        value = new IntValue((int)info.Value);
                        break;
                    case Datatype.Long:
                        value = new LongValue((long)info.Value);
                        break;
                    case Datatype.UInt:
                        value = new UIntValue((uint)info.Value);
                        break;
                    case Datatype.ULong:
                        value = new ULongValue((ulong)info.Value);
                        break;
                    case Datatype.DateTime:
                        value = new DateTimeValue((DateTime)info.Value);
                        break;
                    case Datatype.TimeSpan:
                        value = new TimeSpanValue((TimeSpan)info.Value);
                        break;
                    case Datatype.String:
                        value = new StringValue((string)info.Value);
                        break;
                    case Datatype.ByteArray:
                        value = new BinaryByteArrayValue((byte[])info.Value);
                        break;
                    case Datatype.BitArray:
                        value = new BinaryBitArrayValue((System.Collections.BitArray)info.Value);
                        break;
                    case Datatype.SByte:
                        value = new SignedByteValue((sbyte)info.Value);
                        break;
                    case Datatype.Boolean:
                        value = new BooleanValue((bool)info.Value);
                        break;
                    // A Datatype value without a case leaves value null, but ValueType and the
                    // name are still copied below.
                    default:
                        break;
                }
            }
            parameter.Value = value;
            // info is read here whether or not the guard above passed, so callers must pass a
            // non-null info. A null Value on its own just gives a parameter with a null Value.
            parameter.ValueType = (Datatype)info.ValueType;
            parameter.ParameterName = info.ParameterName;
            return parameter;
        }
    }
}
