using System.Runtime.Serialization;

namespace Welbetor.IA.Dtm.AdvanceFunction.DataTypes
{
	/// <summary>
	/// DataAttributeType
	/// </summary>
	[DataContract]
	public enum DataAttributeType
	{
		/// <summary>
		/// Value
		/// </summary>
		[EnumMember]
		Value = 0,

		/// <summary>
		/// DataInfo
		/// </summary>
		[EnumMember]
		DataInfo = 1,

		/// <summary>
		/// Second names used by the data accesses: the datatype information and the EDDL attributes of a
		/// parameter, the value read from the device (as the HART parameter access reads a symbol) or
		/// stored in the dataset (its present value).
		/// </summary>
		DatatypeInfo = DataInfo,
		EddlVariable = DataInfo,
		DeviceVariable = Value,
		ParameterAttribute = Value,
		DataSetValue = Value,
		PresentValue = Value
	}
}
