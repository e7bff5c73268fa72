namespace Welbetor.IA.Fcw.Calculations.Datatypes
{
	namespace Parameter
	{

		/// <summary>
		/// Wraps a long and tags it as ParameterDataValueType.Long for the calculation library.
		/// </summary>
		[System.Runtime.Serialization.DataContractAttribute]
		public class LongValue : ParameterDataValue<long>
		{
			/// <summary>
			/// Intializes a new Instance.
			/// </summary>
			/// <param name="value">Value to be contained.</param>
			public LongValue(long value)
				: base(value, ParameterDataValueType.Long)
			{ }
		}
	}
}
