/*
 * Wraps an int as a parameter value whose ValueType tag is Integer.
 */
namespace Welbetor.IA.Fcw.Calculations.Datatypes.Parameter
{
	[System.Runtime.Serialization.DataContractAttribute]
	public class IntValue : ParameterDataValue<int>
	{
		public IntValue(int value)
			: base(value, ParameterDataValueType.Integer)
		{
		}
	}
}
