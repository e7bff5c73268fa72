using System.Runtime.Serialization;

namespace Welbetor.IA.Dtm.AdvanceFunction.DataTypes
{
	/// <summary>
	/// Enumeration for visible or invisible
	/// </summary>
	[DataContract]
	public enum Visibility
	{
		/// <summary>
		/// Visible
		/// </summary>
		[EnumMember]
		Visible = 0,

		/// <summary>
		/// Hidden
		/// </summary>
		[EnumMember]
		Hidden = 1
	}
}
