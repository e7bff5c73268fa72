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
		Online = 1,

		/// <summary>
		/// Second names of the members above, used by the verification tool handlers; they are
		/// not data contract members, so a value always travels under its first name.
		/// </summary>
		Inactive = Offline,
		DtmOnline = Online,
		DtmOnlineStateOnline = Online,
		// The online state could not be read (the request failed).
		[EnumMember]
		DialogUnavailable = 2
	}
}
