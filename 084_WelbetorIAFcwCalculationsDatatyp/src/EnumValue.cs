/*
 * Wraps one FcwEnumEntry as a parameter value tagged Enumerator, so the tag and the entry
 * serialize together.
 */
namespace Welbetor.IA.Fcw.Calculations.Datatypes
{
	namespace Parameter
	{
		[System.Runtime.Serialization.DataContractAttribute]
        [System.Runtime.Serialization.KnownType(typeof(FcwEnumEntry))]
		public class EnumValue : ParameterDataValue<FcwEnumEntry>
		{
			public EnumValue(FcwEnumEntry value)
				: base(value, ParameterDataValueType.Enumerator)
			{
			}
		}
	}
}
