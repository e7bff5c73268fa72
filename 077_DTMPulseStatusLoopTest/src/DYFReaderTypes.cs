/*
 * Declares the shared types for the loop-test module: service states, HART command codes,
 * pulse/status mode, contact output modes, and the event signature that carries an
 * AsyncStatusEventArgs.
 */
using System;
using BelneDor;

namespace DTMPulseStatusLoopTest
{	
	/// <summary>
	/// Service state
	/// </summary>
	public enum EnumServiceState : byte
	{ 
		/// <summary>
		/// Only IDLE is pinned to 0, so the other two states take the implicit values 1 and 2.
		/// </summary>
		SVCSTATE_IDLE = 0, SVCSTATE_READ_CONTACT_OUTPUT, SVCSTATE_WRITE_PARAM

	}; // END EnumServiceState

	public enum HART_DYFCommands
	{
		DYF_CONTACT_OUTPUT			= 166,
		DYF_WRITE_PROTECT			= 15,
		DYF_PULSE_LOOP_TEST			= 180,
		DYF_STATUS_LOOP_TEST		= 181,
		DYF_STOP_LOOP_TEST			= 162
	};

	public enum PulseStatus : byte{ PULSE, STATUS, OFF };

	public enum enumContactOutput
	{ 
		OFF, SCALED_PULSE, UNSCALED_PULSE, FREQUENCY, ALARM, FLOW_SW_LOW_ON, FLOW_SW_LOW_OFF 
	}

	#region AsyncReceiveStatusEvent Delegate
	public delegate void OnCommStateChange(object sender, AsyncStatusEventArgs msg);

	#endregion

};
