using System.Runtime.Serialization;

namespace Welbetor.IA.Dtm.AdvanceFunction.DataTypes
{
	/// <summary>
	/// Define possible states of DTM Online state
	/// </summary>
	[DataContract]
	public enum DtmOnlineState
	{
		/// <summary>
		/// Offline
		/// </summary>
		[EnumMember]
		Offline = 0,

		/// <summary>
		/// Online
		/// </summary>
		[EnumMember]
		Online = 1
	}
}
