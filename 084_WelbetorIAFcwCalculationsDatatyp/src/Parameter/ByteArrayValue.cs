/*
 * Wraps a byte array as a parameter value tagged ByteArray for serialization.
 */
namespace Welbetor.IA.Fcw.Calculations.Datatypes.Parameter
{
	[System.Runtime.Serialization.DataContractAttribute]
	public class ByteArrayValue : ParameterDataValue<byte[]>
	{
		public ByteArrayValue(byte[] value) :
			base(value, ParameterDataValueType.ByteArray)
		{
		}
	}
}
