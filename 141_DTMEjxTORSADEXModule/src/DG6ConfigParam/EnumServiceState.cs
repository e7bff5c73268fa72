/*
 * Declares the communication-state callback type and the service states that select which HART
 * command clsDeviceReader sends.
 */
namespace DTMEjxTORSADEXModule.DG6ConfigParam
{
	public delegate void OnCommStateChange(object sender, BelneDor.AsyncStatusEventArgs msg);

	public enum EnumServiceState : byte
	{
		SVCSTATE_IDLE = 0,
		SVCSTATE_WRITE_DIAG_MODE_OFF,
		SVCSTATE_READ_ALL_DG6_PARAMS,
		SVCSTATE_WRITE_DIAG_OPTION	
	};
}
