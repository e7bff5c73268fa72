namespace Welbetor.IA.Dtm.Interface {
	using Fdt.Dtm;
	using Fdt.Dtm.CommonComponent.Contract;

	/// <summary>
	/// This is the common interface for providing info about the DTM State to the host.
	/// </summary>
	public interface IDtmState {

		/// <summary>
		/// Notifies for DTM State changes via the DtmState enumeration
		/// </summary>
		event DtmStateChangedHandler DtmStateChangedEvent;

		/// <summary>
		/// Notifies for DTM OnlineState changes
		/// </summary>
		event DtmOnlineStateChangedHandler DtmOnlineStateChangedEvent;
	}

	/// <summary>
	/// DtmOnlineStateChangedHandler delegate prototype
	/// </summary>
	/// <param name="dtmOnlineState">Current state</param>
	public delegate void DtmOnlineStateChangedHandler(OnlineState dtmOnlineState);

	/// <summary>
	/// DtmStateChangedEventHandler delegate prototype
	/// </summary>
	/// <param name="dtmState">Current state</param>
	public delegate void DtmStateChangedHandler(DtmState dtmState);
}
