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
		/// ParameterAttribute
		/// </summary>
		[EnumMember]
		ParameterAttribute = 3,

		/// <summary>
		/// Second names used by the data accesses: the datatype information, the value read from the
		/// device or stored in the dataset (its present value), and the EDDL attributes of a parameter.
		/// </summary>
		DatatypeInfo = DataInfo,
		DeviceVariable = Value,
		DataSetValue = Value,
		PresentValue = Value,
		EddlVariable = ParameterAttribute
	}
}
