/*
 * Wraps an unsigned integer as a parameter value tagged with the UInt value type.
 */
using System.Runtime.Serialization;


namespace Welbetor.IA.Fcw.Calculations.Datatypes.Parameter
{
    [DataContract]
    public class UIntValue : ParameterDataValue<uint>
    {
        public UIntValue(uint value) : base(value, ParameterDataValueType.UInt)
        {
        }
    }
}
