using System;
using System.Collections;
using BelneDor;
using SDKTYPELIBLib;

namespace DTMLoopTestModule
{
	//定义事件 当状态改变是触发
	/// <summary>
	/// Raised when the reader's status changes.
	/// </summary>
	public delegate void OnUpdateStatus(object sender, ReaderEventArgs msg);
	/// <summary>
	/// Raised when a reader action ends.
	/// </summary>
	public delegate void OnActionFinish(object sender, ReaderEventArgs msg);
	/// <summary>
	/// Raised when read parameter values are updated.
	/// </summary>
	public delegate void OnUpdateParam(object sender, ReaderEventArgs msg);
	/// <summary>
	/// Raised when the device reports write protection.
	/// </summary>
	public delegate void OnWriteProtectOn(object sender, ReaderEventArgs msg);

	/// <summary>
	/// Drives one exclusive HART exchange at a time through a state machine; state returns to idle
	/// only in OnReadMemFinished, so every path has to end there.
	/// </summary>
	public class DeviceReader
	{
		// protected members
		protected EnumServiceState state;				// status of DeviceReader
		/// <summary>
		/// Counts consecutive communication failures; any normal end or device error response
		/// resets it to zero.
		/// </summary>
		protected int nFailureCount;					// count of failure the memory read failed.
		protected ParList m_parList;					// Copy of host DTM's ParList ref
		protected EJXHartCmm m_comModule;				// ref to EJXHartCmm object
		protected ISDKModule m_comModuleSDK;			// ref to CommSDKInterop 
		protected AsyncStatus m_SDKAsyncStatus;			// Handle to AsyncStatus class instance
		protected float m_Percentage;					// percentage bar info
		protected int m_readPointer;
		protected ArrayList m_replyPacket;				// The list of replied packet
		protected HARTCommand m_currentCmd;				// Currently issuing command

		protected ParInfo m_parDeviceInfo;				// Loop test  parameter info
		
		// constructor
		public DeviceReader()
		{
			state = EnumServiceState.SVCSTATE_IDLE;
			nFailureCount = 0;
		}

		// public method
		// this has to be called to supply the device parameters initially
		public void PupolateParamList( ParList argInitialParList)
		{
			m_parList = argInitialParList;
			InitParList();
		}

		// This method will be called from DTM form up on startup to let device reader
		// obtains the communication channel with field device
		public void Initialize(ISDKModule comModuleSDK, EJXHartCmm comModule)
		{
			m_comModuleSDK = comModuleSDK;		// CommSDKInterop class object
			m_comModule = comModule;			// EJXHartCmm class object
		}

		// Registration place for UpdateStatus event
		// EventHandler from DTM form let DTM form get the loop test polling message.
		public event OnUpdateStatus updateStatus;
		/// <summary>
		/// Handler exceptions are swallowed so a failing form handler cannot stop the state machine
		/// from running on.
		/// </summary>
		protected void UpdateStatusEvent(object sender, ReaderEventArgs msg)
		{
			// if there is no registered event then just return
			if (updateStatus == null) return;
			
			// call the update status method of client
			try
			{
				updateStatus(sender, msg);
			}
			catch
			{
			}

		}	// UpdateStatus

		public event OnActionFinish actionFinish;
		protected void UpdateParamEvent(object sender, ReaderEventArgs msg)
		{
			// if there is no registered event then just return
			if (updateParam == null) return;
			
			// call the update param method of client
			try
			{
				updateParam(sender, msg);
			}
			catch
			{
			}

		}	// UpdateParamEvent

		public event OnUpdateParam updateParam;
		protected void WriteProtectOnEvent(object sender, ReaderEventArgs msg)
		{
			// if there is no registered event then just return
			if (writeProtectOn == null) return;
			
			// call the write protect method of client
			try
			{
				writeProtectOn(sender, msg);
			}
			catch
			{
			}

		}	// WriteProtectOnEvent

		public event OnWriteProtectOn writeProtectOn;
		protected void ActionFinishEvent(object sender, ReaderEventArgs msg)
		{
			// if there is no registered event then just return
			if (actionFinish == null) return;
			
			// call the action finish method of client
			try
			{
				actionFinish(sender, msg);
			}
			catch
			{
			}

		}	// ActionFinishEvent

		public bool IsBusy()
		{
			if(state == EnumServiceState.SVCSTATE_IDLE)
				return false;
			else
				return true;
		}

		public ParList ParameterList
		{
			set
			{
				if(value != null)
					m_parList = value;
			}
			get
			{
				return m_parList;
			}
		}

		public void SendValueToDevice()
		{
			// Requests made while an exchange is running are dropped and never queued.
			if(IsBusy()) return;

			ParInfo parInfo = (ParInfo)m_parList.GetItemByID("test_output_value");
			// Don't need to write out the new value for the header
			if(((int) (parInfo.Status & (TStatusType)4)) > 0) return;
			// Nothing changed so don't write anything
			if(((int) (parInfo.Status & TStatusType.stsEdited)) == 0) return;

			InitExclusiveComm(EnumServiceState.SVCSTATE_REQ_WRITE);
		}

		public void ReadValueFromDevice()
		{
			if(IsBusy() == false)
				InitExclusiveComm(EnumServiceState.SVCSTATE_REQ_READPARAM);
		}

		public void ReadInitialParameters()
		{
            if (IsBusy() == false)
            {            
                InitExclusiveComm(EnumServiceState.SVCSTATE_REQ_READ_INIT_SHOW);
            }
		}

		/// <summary>
		/// Sets the test output to 0 and flags it as edited so the write path sends it; unlike the
		/// other requests this one does not check IsBusy.
		/// </summary>
		public void StopLoopTest()
		{
			ParInfo parInfo = (ParInfo) m_parList.GetItemByID("test_output_value");
			parInfo.EditValue = 0;
			parInfo.Status |= TStatusType.stsEdited;
			InitExclusiveComm(EnumServiceState.SVCSTATE_REQ_WRITE);
		}

		/// <summary>
		/// Ending with code 0 resets the failure count and releases the channel without raising any
		/// failure event.
		/// </summary>
		public void ForceCloseExclComm()
		{
			// called when new device was detected on the loop.
			OnReadMemFinished(0);
		}

		// protected function to initialize the source parameter list for mapping in this DTM
		protected virtual void InitParList()
		{
			if(m_parList == null) return;
			
			ParInfo parInfo;
			TStatusType rdTx = TStatusType.tsSHOW | TStatusType.tsREADTX;
			TStatusType wrTx = TStatusType.tsEDIT | TStatusType.tsWRITETX;
 
			parInfo = new ParInfo("test_output_value", wrTx,"", TValueType.ContainerType, "Test Output Value",4);
			ParInfo deviceInfo = (ParInfo) m_parList.GetItemByID("device_value");

			// The test output limits are the device_value percent limits converted to mA.
			parInfo.Min = clsUtilities.PercentTomA(Convert.ToDecimal(deviceInfo.Min));
			parInfo.Max = clsUtilities.PercentTomA(Convert.ToDecimal(deviceInfo.Max));
			// Lowers the minimum by a tiny float margin so the lowest mA value still passes the
			// range check after rounding.
			parInfo.Min = Convert.ToSingle(parInfo.Min) - 0.000008f;
			m_parList.AddParameter(parInfo);

			parInfo = new ParInfo("analog_output_value", rdTx,"", TValueType.ContainerType, "Analog Output Value",4);
			m_parList.AddParameter(parInfo);
			parInfo = new ParInfo("PV_percent_range", rdTx,"", TValueType.ContainerType, "Pressure Percent Range",4);
			m_parList.AddParameter(parInfo);

			parInfo = new ParInfo("AXF_PV_percent_range", rdTx,"", TValueType.ContainerType, "Pressure Percent Range",4);
			m_parList.AddParameter(parInfo);
			parInfo = new ParInfo("AXR_PV_percent_range", rdTx,"", TValueType.ContainerType, "Pressure Percent Range",4);
			m_parList.AddParameter(parInfo);

			parInfo = new ParInfo("pressure_value", rdTx,"", TValueType.ContainerType, "Primary Variable (PV)",4);
			m_parList.AddParameter(parInfo);
			parInfo = new ParInfo("write_protect", rdTx,"", TValueType.BoolType, "Write Protect",1);
			m_parList.AddParameter(parInfo);
			parInfo = new ParInfo("PV_URV", rdTx,"", TValueType.ContainerType, "URV",4);
			m_parList.AddParameter(parInfo);
			parInfo = new ParInfo("PV_LRV", rdTx,"", TValueType.ContainerType, "LRV",4);
			m_parList.AddParameter(parInfo);
		}

		// protected function to process the communication
		protected void InitExclusiveComm(EnumServiceState state)
		{
			if(m_comModule == null) return;
			// The state is set before the request, because the exclusive-access reply comes back
			// through SDKAsyncStatus_asyncResult and is dispatched on this state.
			this.state = state;
			m_currentCmd = new HARTCommand(-1,0,0);
			// Byte order is reset on every request so each command sees the same setting.
			m_comModule.ReverseByteOrder = false;	// little endian
			m_comModule.RequestExclusiveCommunication();
		}

		// when the response is received, processes below
		protected virtual int OnReceiveResponse()
		{
			int rc = 0; // Not really sent anywhere in this version

			// Get the Response code which is an error
			rc = m_comModule.GetErrorCode();
			// A link error is treated as a communication failure (-1) and counts toward the retry
			// limit.
			if(rc > 0)
			{
				// mark all the received data are disabled
				foreach(ParInfo pi in m_replyPacket)
				{
					pi.Status &= ~TStatusType.tsAVAILABLE;
					// Status bit 2048 flags a value from a failed response; only the test output
					// is pushed to the form, so the form can show the write failure.
					pi.Status |= (TStatusType)2048;
					if(pi.NameID == "test_output_value")
					{
						UpdateParamEvent(this, new ReaderEventArgs(pi));
					}
				}

				OnReadMemFinished(-1);
				return rc;
			}
			
			// Get the device status which is an error
			rc = m_comModule.GetStatusCode();
			// A nonzero device response code is passed on as the error type and looked up as a
			// HART message.
			if(rc > 0)
			{
				// mark all the received data are disabled
				foreach(ParInfo pi in m_replyPacket)
				{
					pi.Status &= ~TStatusType.tsAVAILABLE;
					pi.Status |= (TStatusType)2048;
					if(pi.NameID == "test_output_value")
					{
						UpdateParamEvent(this, new ReaderEventArgs(pi));
					}

				}

				OnReadMemFinished(rc);
				return rc;
			}

			// parse the received data according to packet definition
			try
			{
				// Decodes the reply bytes into the ParInfo entries in list order; a decode failure
				// counts as a communication failure.
				m_comModule.PostReadAction(m_replyPacket);
			}
			catch
			{
				OnReadMemFinished(-1);
				return 1;
			}

			// reconstruct the ParList based on response from HART communication
			foreach (ParInfo updateInfo in m_replyPacket)
			{
				// remove the error flag set on a failed response
				updateInfo.Status &= ~(TStatusType)2048;

				// notify that parameter data is updated
				UpdateParamEvent(this, new ReaderEventArgs(updateInfo));
			}

			return 0;
		}
	
		//This method performs the state change due to various async event
		public virtual void SDKAsyncStatus_asyncResult(object sender, AsyncStatusEventArgs msg)
		{
			//***Important: Sending multiple request prior to receiving response 
			// will not work on this check.
			enumSDKAsyncStatus eventMsg;
			// Only one request may be outstanding, because a reply is matched only by the current
			// state and not to the command that was sent.
			if(msg.AsyncStatusType == TAsyncStatusEventArg.TeArgIsMessage)
			{
				eventMsg = (enumSDKAsyncStatus) msg.Message;
				// A failed memory return ends any state as a communication failure.
				if(eventMsg == enumSDKAsyncStatus.sdVariableMemReturn_Err)
				{
					OnReadMemFinished(-1);
					return;
				}

				switch(state)
				{
					case EnumServiceState.SVCSTATE_REQ_READPARAM:
						if(eventMsg == enumSDKAsyncStatus.sdCMDRequest || 
							eventMsg == enumSDKAsyncStatus.sdVariableMemRequest ||
							eventMsg == enumSDKAsyncStatus.sdEXCLRequest)
						{
							// Once exclusive access is granted, the read sequence starts at
							// command index 0.
							state = EnumServiceState.SVCSTATE_READ_PARAM;
							m_readPointer = 0;
							ReadMemoryNext();
						}
						break;
					
					case EnumServiceState.SVCSTATE_READ_PARAM:
						if(eventMsg == enumSDKAsyncStatus.sdCMDRequest ||
							eventMsg == enumSDKAsyncStatus.sdVariableMemRequest)
						{
							int rc = OnReceiveResponse();
							// On error OnReceiveResponse has already called OnReadMemFinished and
							// released the channel.
							if(rc > 0) return;

							bool fFinished = ReadMemoryNext();
							if(fFinished == false)
								break;

							OnReadMemFinished(0);
						}
						break;

					case EnumServiceState.SVCSTATE_REQ_WRITE:
						if(eventMsg == enumSDKAsyncStatus.sdCMDRequest || 
							eventMsg == enumSDKAsyncStatus.sdVariableMemRequest ||
							eventMsg == enumSDKAsyncStatus.sdEXCLRequest)
						{
							state = EnumServiceState.SVCSTATE_WRITE;
							WriteVarNext();
						}
						break;

					case EnumServiceState.SVCSTATE_WRITE:
						if(eventMsg == enumSDKAsyncStatus.sdCMDRequest ||
							eventMsg == enumSDKAsyncStatus.sdVariableMemRequest)
						{
							int rc = OnReceiveResponse();
							if(rc == 0) {
								OnReadMemFinished(0);
							}
							// Runs even after a failed write; the channel was already released, so
							// this starts a fresh read cycle to refresh the shown values.
							InitExclusiveComm(EnumServiceState.SVCSTATE_REQ_READPARAM);
						}
						break;

                    case EnumServiceState.SVCSTATE_REQ_READ_INIT_SHOW:
						if(eventMsg == enumSDKAsyncStatus.sdCMDRequest || 
							eventMsg == enumSDKAsyncStatus.sdVariableMemRequest ||
							eventMsg == enumSDKAsyncStatus.sdEXCLRequest)
						{
							state = EnumServiceState.SVCSTATE_READ_INIT_SHOW;
							m_readPointer = 0;
							ReadInitShowParam();
						}
						break;

                    case EnumServiceState.SVCSTATE_READ_INIT_SHOW:
						if(eventMsg == enumSDKAsyncStatus.sdCMDRequest ||
							eventMsg == enumSDKAsyncStatus.sdVariableMemRequest)
						{
							int rc = OnReceiveResponse();
							if(rc > 0) return;

							bool fFinished = ReadInitShowParam();
							if(fFinished == false)
								break;

							OnReadMemFinished(0);
							// After the first read of range and write protect, polling of live
							// values continues at once.
							InitExclusiveComm(EnumServiceState.SVCSTATE_REQ_READPARAM);
						}
						break;

				}	// switch
			}	// if
		}// SDKAsyncStatus_asyncResult

		// protected function to construct new HART packet containing parameters to write
		protected virtual void WriteVarNext()
		{
			ParInfo parInfo = (ParInfo) m_parList.GetItemByID("test_output_value");

			// Don't need to write out the new value for the header
			// This shouldn't get called if the values have not been changed
			// But left in for protection.
			if(((int) (parInfo.Status & (TStatusType)4)) > 0) return;

			// Nothing changed so don't write anything
			if(((int) (parInfo.Status & TStatusType.stsEdited)) == 0) return;
		
			ArrayList reqPacket = new ArrayList();
			m_replyPacket = new ArrayList();

			reqPacket.Add(parInfo);
			// The written value is also read back in the reply.
			m_replyPacket.Add(parInfo);

			// Kept so that an error response can be looked up against the command that was sent.
			m_currentCmd = new HARTCommand(40, 4, 4);
			// The test output value is sent, and the reply holds it again so the applied value
			// replaces the edit.
			m_comModule.DHrtPrmCmd(new HARTCommand(40, 4, 4), reqPacket, m_replyPacket);
		}

		// protected function to construct new HART packet containing parameter to read
		protected virtual bool ReadInitShowParam()
		{
			if(state != EnumServiceState.SVCSTATE_READ_INIT_SHOW) return true;
			// The base version issues only one command; any later call reports that it has
			// finished.
			if(m_readPointer != 0) return true;

			ArrayList reqPacket = new ArrayList();
			m_replyPacket = new ArrayList();

			ParInfo dummyParInfo = new ParInfo("dummy", TStatusType.tsDUMMY,":s", TValueType.IntType);
			switch(m_readPointer)
			{
				case 0:
					// Read commands carry no request data.
					reqPacket = null;
					dummyParInfo = new ParInfo("dummy", TStatusType.tsDUMMY,":s", TValueType.IntType);					
					// The reply fields are parsed in order, so the dummy entries skip bytes and
					// every byte length must match the reply layout exactly.
					dummyParInfo.ByteLength = 3;
					m_replyPacket.Add(dummyParInfo);
					ParInfo parInfo = (ParInfo) m_parList.GetItemByID("PV_URV");
					m_replyPacket.Add(parInfo);
					parInfo = (ParInfo) m_parList.GetItemByID("PV_LRV");
					m_replyPacket.Add(parInfo);
					dummyParInfo = new ParInfo("dummy", TStatusType.tsDUMMY,":s", TValueType.ContainerType);
					dummyParInfo.ByteLength = 4;
					m_replyPacket.Add(dummyParInfo);
					parInfo = (ParInfo) m_parList.GetItemByID("write_protect");
					m_replyPacket.Add(parInfo);
					dummyParInfo = new ParInfo("dummy", TStatusType.tsDUMMY,":s", TValueType.IntType);
					dummyParInfo.ByteLength = 1;    // should skip additional 1byte
					m_replyPacket.Add(dummyParInfo);

					m_currentCmd = new HARTCommand(15, 0, 17);
					m_comModule.DHrtPrmCmd(new HARTCommand(15, 0, 17), reqPacket, m_replyPacket);
					break;

				default:
					return true;
			}

			// increments read pointer
			m_readPointer++;
			return false;
		}	//ReadInitShowParam

		// protected function to construct new HART packet containing parameter to read
		protected virtual bool ReadMemoryNext()
		{
			if(state != EnumServiceState.SVCSTATE_READ_PARAM) return true;

			bool fFinished = false;
			ArrayList reqPacket = new ArrayList();
			// A new list is made for each command so that error handling marks only the entries of
			// this reply.
			m_replyPacket = new ArrayList();
			m_replyPacket.Clear();

			ParInfo dummyParInfo = new ParInfo("dummy", TStatusType.tsDUMMY,":s", TValueType.IntType);
			switch(m_readPointer)
			{
				case 0:
					reqPacket = null;
                    
					ParInfo parInfo = (ParInfo) m_parList.GetItemByID("analog_output_value");
					m_replyPacket.Add(parInfo);
					parInfo = (ParInfo) m_parList.GetItemByID("PV_percent_range");
					m_replyPacket.Add(parInfo);
					m_currentCmd = new HARTCommand(2, 0, 8);
					m_comModule.DHrtPrmCmd(new HARTCommand(2, 0, 8), reqPacket, m_replyPacket);
					break;

				case 1:
					reqPacket = null;
					m_replyPacket.Clear();
					// pressure_units is taken from the host's list, since InitParList does not add
					// it.
					parInfo = (ParInfo) m_parList.GetItemByID("pressure_units");
					m_replyPacket.Add(parInfo);
					parInfo = (ParInfo) m_parList.GetItemByID("pressure_value");
					m_replyPacket.Add(parInfo);

					m_currentCmd = new HARTCommand(1, 0, 5);
					m_comModule.DHrtPrmCmd(new HARTCommand(1, 0, 5), reqPacket, m_replyPacket);
					break;

				default:
					// The read pointer goes past the last command, so a later call with the same
					// pointer also reports that it has finished.
					fFinished = true;
					break;
			}	// switch

			// increments read pointer
			m_readPointer++;
			return fFinished;
		}	// ReadMemoryNext

		// protected function called at the end of communication
		protected virtual void OnReadMemFinished(int errorType)
		{
			state = EnumServiceState.SVCSTATE_IDLE;
			m_comModule.ReleaseExclusiveCommunication();

			string errMsg;
			switch (errorType)
			{
				case -1:	// communication failure or aborted
					nFailureCount++;
					// The first two failures return -1 so the form can retry, and the third
					// reports code 2 as a hard communication error.
					if(nFailureCount >= 3)
					{
						// after three failures report a communication error, otherwise retry.
						ActionFinishEvent(this, new ReaderEventArgs(2));	// notify abnormal ending
					}
					else
					{
						ActionFinishEvent(this, new ReaderEventArgs(-1));	// notify abnormal ending but another try
					}
					break;

				case 0:		// Normal end of communication
					nFailureCount = 0;
					break;

				default:	// HART communication error
					nFailureCount = 0;
					errMsg = null;
					// A command number of -1 means no command was sent yet, so no specific message
					// can be looked up.
					if(m_currentCmd.CommandNum >= 0) {
						// acquire description for given command number and error type 
						errMsg = HartRespMsg.GetErrorMsg(m_currentCmd.CommandNum, errorType);
					}
					if(errMsg == null) {
						// If no description is found, build a generic message with the response code.
						errMsg = "HART transaction failed. Response code " + errorType + " is returned.";
					}

					// pass information to DTM form through event
					UpdateStatusEvent(this, new ReaderEventArgs(errMsg));

					// In protecting device, notify corresponding event to client program
					if (errorType == 7)
						WriteProtectOnEvent(this, new ReaderEventArgs(true));

					// Abnormal ending of loop test
					ActionFinishEvent(this, new ReaderEventArgs(1));

					break;
			}	// switch
		}	// OnReadMemFinished
	}

	/// <summary>
	/// Uses the base command sequence without changes.
	/// </summary>
	public class EJXReader : DeviceReader
	{
		// constructor
		public EJXReader()
		{
		}
	}

	/// <summary>
	/// Reads the write protect flag and all live values with one command per cycle, using its own
	/// reply layouts.
	/// </summary>
	public class AXFReader : DeviceReader
	{
		// constructor 
		public AXFReader()
		{
		}

		// protected function to construct new HART packet containing parameter to read
		protected override bool ReadInitShowParam()
		{
			if(state != EnumServiceState.SVCSTATE_READ_INIT_SHOW) return true;

			bool fFinished = false;
			ArrayList reqPacket = new ArrayList();
			m_replyPacket = new ArrayList();

			ParInfo dummyParInfo = new ParInfo("dummy", TStatusType.tsDUMMY,":s", TValueType.IntType);
			// This override, unlike the base version, does not null reqPacket, so an empty request
			// list is passed.
			switch(m_readPointer)
			{
				case 0:
					m_replyPacket.Clear();
					dummyParInfo = new ParInfo("dummy", TStatusType.tsDUMMY,":s", TValueType.IntType);
					dummyParInfo.ByteLength = 15;
					m_replyPacket.Add(dummyParInfo);
					ParInfo parInfo = (ParInfo) m_parList.GetItemByID("write_protect");
					m_replyPacket.Add(parInfo);
					dummyParInfo = new ParInfo("dummy", TStatusType.tsDUMMY,":s", TValueType.IntType);
					dummyParInfo.ByteLength = 1;
					m_replyPacket.Add(dummyParInfo);
					m_currentCmd = new HARTCommand(15, 0, 17);
					m_comModule.DHrtPrmCmd(new HARTCommand(15, 0, 17), reqPacket, m_replyPacket);
					break;

				default:
					fFinished = true;
					break;
			}	// switch

			// increments read pointer
			m_readPointer++;
			return fFinished;
		}	// ReadInitShowParam

		// protected function to construct new HART packet containing parameter to read
		protected override bool ReadMemoryNext()
		{
			if(state != EnumServiceState.SVCSTATE_READ_PARAM) return true;

			bool fFinished = false;
			ArrayList reqPacket = new ArrayList();
			m_replyPacket = new ArrayList();
			m_replyPacket.Clear();

			ParInfo dummyParInfo = new ParInfo("dummy", TStatusType.tsDUMMY,":s", TValueType.IntType);
			switch(m_readPointer)
			{
				case 0:
					reqPacket = null;
					dummyParInfo.ByteLength = 1;
					m_replyPacket.Add(dummyParInfo);

					ParInfo parInfo = (ParInfo) m_parList.GetItemByID("AXF_PV_percent_range");
					m_replyPacket.Add(parInfo);
					parInfo = (ParInfo) m_parList.GetItemByID("pressure_units");
					m_replyPacket.Add(parInfo);
					parInfo = (ParInfo) m_parList.GetItemByID("pressure_value");
					m_replyPacket.Add(parInfo);
					dummyParInfo = new ParInfo("dummy", TStatusType.tsDUMMY,":s", TValueType.IntType);
					dummyParInfo.ByteLength = 1;
					m_replyPacket.Add(dummyParInfo);
					parInfo = (ParInfo) m_parList.GetItemByID("analog_output_value");
					m_replyPacket.Add(parInfo);
					dummyParInfo = new ParInfo("dummy", TStatusType.tsDUMMY,":s", TValueType.IntType);
					dummyParInfo.ByteLength = 1;
					m_replyPacket.Add(dummyParInfo);
					m_currentCmd = new HARTCommand(150, 0, 16);
					m_comModule.DHrtPrmCmd(new HARTCommand(150, 0, 16), reqPacket, m_replyPacket);
					break;

				default:
					fFinished = true;
					break;
			}	// switch

			// increments read pointer
			m_readPointer++;
			return fFinished;
		}
	}
	
}
