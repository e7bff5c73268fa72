/*
 * Wraps a double as a parameter value whose ValueType is Double, set by the constructor.
 */
namespace Welbetor.IA.Fcw.Calculations.Datatypes.Parameter
{
	using System;

	/// <summary>
	/// Datatype for Double
	/// </summary>
	[System.Runtime.Serialization.DataContractAttribute]
	public class DoubleValue : ParameterDataValue<double>
	{
		public DoubleValue(double value) :
			base(value, ParameterDataValueType.Double)
		{
		}
	}
}
