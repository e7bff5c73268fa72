using System;

namespace Welbetor.IA.Fcw.Calculations.Datatypes
{
	namespace Parameter
	{
		/// <summary>
		/// Datatype for String
		/// </summary>
		[System.Runtime.Serialization.DataContractAttribute]
		public class StringValue : ParameterDataValue<String>
		{
			/// <summary>
			/// Intializes a new Instance.
			/// </summary>
			/// <param name="value">String value to be contained.</param>
			public StringValue(String value)
				: base(value, ParameterDataValueType.String)
			{ }
		}
	}
}
