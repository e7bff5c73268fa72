namespace Welbetor.IA.Fcw.Calculations.Datatypes
{
	namespace Parameter
	{
		/// <summary>
		/// This class represents the FCW DatatypeInfo.
		/// </summary>
        [System.Runtime.Serialization.KnownType(typeof(DatatypeInfo))]
		[System.Runtime.Serialization.DataContractAttribute]
		public class FcwDataTypeInfoValue : ParameterDataValue<DatatypeInfo>
		{
			/// <summary>
			/// Default constructor.
			/// </summary>
			public FcwDataTypeInfoValue() : base(ParameterDataValueType.DatatypeInfo)
			{
			}
			/// <summary>
			/// Initializes the object with the given value.
			/// </summary>
			/// <param name="value"></param>
			public FcwDataTypeInfoValue(DatatypeInfo value) : base(value, ParameterDataValueType.DatatypeInfo)
			{
				// Value was already set by the base constructor; assigning it again gives the same
				// result.
				Value = value;
			}
		}
	}
}
