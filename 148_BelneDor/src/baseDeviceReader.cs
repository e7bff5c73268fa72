/*
 * Base for objects that read or write a device's parameter list over HART through a communication
 * module, reporting progress through four events. ReadParamFromDevice or WriteParamToDevice sets a
 * state and requests exclusive communication. SDKAsyncStatus_asyncResult then advances a state
 * machine on each asynchronous status notification: it calls overridable hooks to send the next
 * command and OnReceiveResponse to process each reply. OnReadMemFinished finally returns to idle
 * and raises actionFinish. Initialize must supply the communication module first, otherwise
 * requests do nothing. States: 0 idle, 1 read requested, 2 reading, 3 write requested, 4 writing.
 */
using System;
using System.Collections;
using System.Runtime.CompilerServices;
using SDKTYPELIBLib;

namespace BelneDor
{
	public class baseDeviceReader
	{
		// Variables.
		protected int m_nReaderState;
		protected ParList m_parList;
		protected EJXHartCmm m_comModule;
		protected ISDKModule m_comModuleSDK;
		/// <summary>
		/// ParInfo items expected in the reply to the command just sent; OnReceiveResponse updates
		/// their status flags.
		/// </summary>
		protected ArrayList m_replyPacket;
		/// <summary>
		/// The command in progress; OnReadMemFinished uses its CommandNum to choose an error
		/// message.
		/// </summary>
		protected HARTCommand m_currentCmd;
		
		//Events
		private OnUpdateStatus updateStatusEvent;
		private OnActionFinish actionFinishEvent;
		private OnUpdateParam updateParamEvent;
		private OnWriteProtectOn writeProtectOnEvent;
		
		/// <summary>
		/// The synchronized accessors lock the instance while the handler list changes, so
		/// subscribers on different threads do not lose each other's handlers.
		/// </summary>
		public event OnUpdateStatus updateStatus
		{
			[MethodImpl(MethodImplOptions.Synchronized)]
			add{updateStatusEvent+=value;}
			[MethodImpl(MethodImplOptions.Synchronized)]
			remove{updateStatusEvent-=value;}
		}
		public event OnActionFinish actionFinish
		{
			[MethodImpl(MethodImplOptions.Synchronized)]
			add{actionFinishEvent+=value;}
			[MethodImpl(MethodImplOptions.Synchronized)]
			remove{actionFinishEvent-=value;}
		}
		public event OnUpdateParam updateParam
		{
			[MethodImpl(MethodImplOptions.Synchronized)]
			add{updateParamEvent+=value;}
			[MethodImpl(MethodImplOptions.Synchronized)]
			remove{updateParamEvent-=value;}
		}
		public event OnWriteProtectOn writeProtectOn
		{
			[MethodImpl(MethodImplOptions.Synchronized)]
			add{writeProtectOnEvent+=value;}
			[MethodImpl(MethodImplOptions.Synchronized)]
			remove{writeProtectOnEvent-=value;}
		}

		public baseDeviceReader()
		{
			m_nReaderState = 0; //idle
		}
		
		~baseDeviceReader()
		{
			Destroy();
		}
		
		/// <summary>
		/// Clears the references to both modules, the parameter list and all event subscribers; the
		/// finalizer calls it too.
		/// </summary>
		public virtual void Destroy()
		{
			if (m_comModuleSDK != null)
			{
				m_comModuleSDK = null;
			}
			if (m_comModule != null)
			{
				m_comModule = null;
			}
			if (m_parList != null)
			{
				m_parList = null;
			}
			if (updateParamEvent != null)
			{
				updateParamEvent = null;
			}
			if (updateStatusEvent != null)
			{
				updateStatusEvent = null;
			}
			if (actionFinishEvent != null)
			{
				actionFinishEvent = null;
			}
			if (writeProtectOnEvent != null)
			{
				writeProtectOnEvent = null;
			}
		}
		
		public void Initialize(ISDKModule comModuleSDK, EJXHartCmm comModule)
		{
			m_comModuleSDK = comModuleSDK;
			m_comModule	   = comModule;
		}
		
		/// <summary>
		/// Each raise helper returns when nobody is subscribed and swallows handler exceptions, so
		/// a failing subscriber cannot break the state machine. Such an exception does stop the
		/// remaining handlers of that event from running.
		/// </summary>
		protected void UpdateStatusEvent(Object sender, ReaderEventArgs msg)
		{
			if (updateStatusEvent == null)
			{
				return;
			}
			try
			{
				//pushback current state 
				updateStatusEvent(sender, msg);
			}
			catch
			{
				//ignore
			}
		}
		
		protected void UpdateParamEvent(Object sender, ReaderEventArgs msg)
		{
			//pushback current state 
			if (updateParamEvent == null)
			{
				return;
			}
			try
			{
				updateParamEvent(sender, msg);
			}
			catch
			{
				//ignore
			}
		}
		
		protected void WriteProtectOnEvent(Object sender, ReaderEventArgs msg)
		{
			//pushback current state 
			if (writeProtectOnEvent == null)
			{
				return;
			}
			try
			{
				writeProtectOnEvent(sender, msg);
			}
			catch
			{
				//ignore
			}
		}
		
		protected void ActionFinishEvent(Object sender, ReaderEventArgs msg)
		{
			//pushback current state 
			if (actionFinishEvent == null)
			{
				return;
			}
			try
			{
				actionFinishEvent(sender, msg);
			}
			catch
			{
				//ignore
			}
		}
		/// <summary>
		/// Check reader is busy or not.
		/// true - busy, false - not busy
		/// </summary>
		public bool IsBusy()
		{
			if (m_nReaderState == 0)
			{
				return false;
			}
			return true;
		}
		/// <summary>
		/// Copy parameter list
		/// </summary>
		/// <param name="argInitialParList"> initial parameter list. Always inherited List </param>
		public void PopulateParamList(ParList argInitialParList)
		{
			// Keeps the caller's list reference itself, then lets InitParList prepare it.
			m_parList = argInitialParList;
			InitParList();
		}
		protected virtual void InitParList()
		{
			if (m_parList != null)
			{
			}
		}
		/// <summary>
		/// Parameter list; null values are ignored on set
		/// </summary>
		public ParList ParameterList
		{
			get
			{
				return m_parList;
			}
			set
			{
				if (value != null)
				{
					m_parList = value;
				}
			}
		}
		/// <summary>
		/// Read all parameters via HART transactions
		/// </summary>
		public void ReadParamFromDevice()
		{
			// A request made while busy is ignored without notice.
			if (!IsBusy())
			{
				InitExclusiveComm(1); //read requested
			}
		}
		/// <summary>
		/// Write all parameters via HART transactions
		/// </summary>
		public void WriteParamToDevice()
		{	
			if (!IsBusy())
			{
				InitExclusiveComm(3); //write requested
			}
		}
		
		public virtual void ReadRequest()
		{

		}
		protected virtual void PreReadActions()
		{

		}
		protected virtual void PreWriteActions()
		{

		}
		/// <summary>
		/// Derived classes send the next command and return false while more replies are awaited;
		/// returning true means nothing is left, and the action finishes.
		/// </summary>
		protected virtual bool WriteVarNext() 
		{
			return true;
		}
		protected virtual bool ReadVarNext()
		{
			return true;
		}

		/// <summary>
		/// Does nothing when no module is set, leaving the reader idle. Otherwise it sets the state
		/// and a fresh current command before asking for exclusive access; the status notifications
		/// that follow drive the state machine.
		/// </summary>
		protected void InitExclusiveComm(int state)
		{
			if (m_comModule != null)
			{
				m_nReaderState			= state;
				m_currentCmd			= new HARTCommand(-1, 0, 0);
				m_comModule.ReverseByteOrder = false;
				m_comModule.RequestExclusiveCommunication();
			}
		}
		
		/// <summary>
		/// Returns 0 on success and -1 when the module reports an error code or PostReadAction
		/// throws. A positive device status code is returned as is. On an error or status code,
		/// every item in m_replyPacket loses PS_READABLE, gains PS_WRITEERROR and is announced
		/// through updateParam. On success only PS_UNKNOWN is cleared before announcing; a
		/// PostReadAction failure leaves the items untouched.
		/// </summary>
		protected virtual int OnReceiveResponse()
		{
			int nCode;

			nCode = m_comModule.GetErrorCode();
			//GetErrorCode. 0 indiciates no error.
			if (nCode > 0)
			{
				foreach(ParInfo var in m_replyPacket)
				{
					var.Status &= ~TStatusType.PS_READABLE;
                    var.Status |= TStatusType.PS_WRITEERROR;
					UpdateParamEvent(this, new ReaderEventArgs(var));
				}
				return -1;
			}
			nCode = m_comModule.GetStatusCode();
			if (nCode > 0)//GetStatusCode
			{	//status bits
				foreach(ParInfo var in m_replyPacket)
				{
					var.Status &= ~TStatusType.PS_READABLE;
                    var.Status |= TStatusType.PS_WRITEERROR;
					UpdateParamEvent(this, new ReaderEventArgs(var));
				}

				return nCode;
			}
			try
			{
				m_comModule.PostReadAction(m_replyPacket);
			}
			catch(Exception)
			{
				return -1;
			}
			foreach(ParInfo var in m_replyPacket)
			{
				//everything ok
				var.Status &= ~TStatusType.PS_UNKNOWN;
				UpdateParamEvent(this, new ReaderEventArgs(var));
			}
			
			return 0;
		}
		
		/// <summary>
		/// Returns to idle and releases exclusive communication before raising events, so an
		/// actionFinish handler sees IsBusy false and can start another request. Codes -1 and 0 are
		/// passed through; any other code sends a status message and finishes with 1, and code 7
		/// also raises writeProtectOn.
		/// </summary>
		protected virtual void OnReadMemFinished(int errorType)
		{
			if (m_comModule == null)
			{
				return;
			}
			m_nReaderState = 0;
			m_comModule.ReleaseExclusiveCommunication();
			switch(errorType)
			{
				case  -1:
					ActionFinishEvent(this, new ReaderEventArgs(-1));
					break;
				case  0:
					ActionFinishEvent(this, new ReaderEventArgs(0));//success
					break;
				default:
				{
					string strMsg = null;
					// The message table is consulted only for a non-negative command number. If it
					// is not consulted, or has no entry, a generic text containing the code is
					// used.
					if (m_currentCmd.CommandNum >= 0)
					{
						strMsg = HartRespMsg.GetErrorMsg(m_currentCmd.CommandNum, errorType);
					}
					if (strMsg == null)
					{
						strMsg = "HART transaction failed. Response code " + errorType + " is returned.";
					}
					UpdateStatusEvent(this, new ReaderEventArgs(strMsg));
					if (errorType == 7) //param is changed.
					{
						WriteProtectOnEvent(this, new ReaderEventArgs(true));
					}
					//exit 
					ActionFinishEvent(this, new ReaderEventArgs(1));//fail
					break;
				}
			}
		}
		/// <summary>
		/// Asynchronous state change notification
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="msg"></param>
		public virtual void SDKAsyncStatus_asyncResult(object sender, AsyncStatusEventArgs msg)
		{
			//HART Message Status Change
			if (msg.AsyncStatusType == TAsyncStatusEventArg.EVNTARG_STATUS)
			{
				// A send timeout ends the action with -1 whatever the current state.
				enumSDKAsyncStatus	nStatus = (enumSDKAsyncStatus)msg.Message;
				if (nStatus == enumSDKAsyncStatus.STATUS_SENDMSG_TIMEOUT)
				{
					OnReadMemFinished(-1);
					return; //error
				}
				int nResult;
				switch (m_nReaderState)
				{
				case  1: //read requested
					// Any of these statuses while a read is pending moves the reader to reading,
					// runs the pre-read hook and sends the first command.
					if (nStatus == enumSDKAsyncStatus.STATUS_TRACTION_START	||
						nStatus == enumSDKAsyncStatus.STATUS_TRACTION_END	||
						nStatus == enumSDKAsyncStatus.STATUS_AC_MODEMBUSY)
					{
						m_nReaderState = 2;
						PreReadActions();
						//send command0
						if (ReadVarNext() == false)
						{
							return;
						}
						OnReadMemFinished(0);
					}

					break;
				case  2:
					//wait for reply 0
					if (nStatus == enumSDKAsyncStatus.STATUS_TRACTION_START	||
						nStatus == enumSDKAsyncStatus.STATUS_TRACTION_END)
					{
						nResult = OnReceiveResponse();
						// Any non-zero result, whether an error or a device status, ends the read
						// at once.
						if (nResult != 0)
						{
							OnReadMemFinished(nResult);
							break;
						}
						//send reply0
						if (ReadVarNext() == false)
						{
							return;
						}
						OnReadMemFinished(nResult);
					}
					break;
				case  3://must be read param first
					if (nStatus == enumSDKAsyncStatus.STATUS_TRACTION_START	||
						nStatus == enumSDKAsyncStatus.STATUS_TRACTION_END	||
						nStatus == enumSDKAsyncStatus.STATUS_AC_MODEMBUSY)
					{
						m_nReaderState = 4;
						PreWriteActions();
						//send command0
						if (WriteVarNext() == false)
						{
							return;
						}
						OnReadMemFinished(0);
					}
					break;
				case  4:
					//wait for reply 0
					if (nStatus == enumSDKAsyncStatus.STATUS_TRACTION_START	||
						nStatus == enumSDKAsyncStatus.STATUS_TRACTION_END)
					{
						nResult = OnReceiveResponse();
						// While writing, only a negative result stops at once. A positive status
						// code is kept and reported only when WriteVarNext then says nothing is
						// left to send.
						if (nResult < 0)
						{
							OnReadMemFinished(-1);
							break;
						}
						
						//send reply0
						if (WriteVarNext() == true)
						{
							OnReadMemFinished(nResult);
						}
						//wait for reply	
					}
					break;
				default:
					break;
				}//end of state processing
			}//end of HART Message 
		}
	}//end of class
}
