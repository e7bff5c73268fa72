using System.Runtime.Serialization;

namespace Welbetor.IA.Dtm.AdvanceFunction.DataTypes
{
	/// <summary>
	/// Describes the Enumeration for StandardActions
	/// Used in Method InvokeStandardAction
	/// </summary>
	[DataContract]
	public enum StandardActionId
	{
		/// <summary>
		/// No numbers are given, so Apply, Close and Help take 0, 1 and 2 by declaration order;
		/// reordering changes their values.
		/// </summary>
		[EnumMember]
		Apply,
		[EnumMember]
		Close,
		[EnumMember]
		Help
	}
}
