namespace Welbetor.IA.Fcw.Calculations.Datatypes.Parameter
{
	/// <summary>
	/// Generated Class FloatValue
	/// </summary>
	[System.Runtime.Serialization.DataContractAttribute]
	public class FloatValue : ParameterDataValue<float>
	{
		/// <summary>
		/// FloatValue constructor.
		/// </summary>
		/// <param name="value">value for class attribute Value.</param>
		public FloatValue(float value)
			: base(value, ParameterDataValueType.Float)
		{
		}
	}
}
