using SDKTYPELIBLib;

namespace BelneDor
{
	/// <summary>
	/// -Implements the isdkasyncstatus interface
	/// -Can be used to generate P-C events which is required in additional to the status event,owner data event,result event,and error event.
	/// -transmit the respective information to the registered Module***
	/// </summary>
	public delegate void AsyncResultHandler(object sender, AsyncStatusEventArgs msg);

	/// <summary>
	/// Wraps the host's async status; every property setter stores the value and then raises
	/// asyncResult synchronously on the setter's thread.
	/// </summary>
	public class AsyncStatus : ISDKAsyncStatus
	{
		public event AsyncResultHandler asyncResult;
		private SDKTYPELIBLib.enumSDKAsyncStatus m_Status;
		private object m_OwnerData;
		private object m_Result;
		private object m_WorkerData;
		private string m_ErrorInfo;

		public AsyncStatus()
		{
		}

		/// <summary>
		/// Dropping the handlers here lets subscribers go even if Dispose was never called.
		/// </summary>
		~AsyncStatus()
		{
			Dispose(false);
		}

		// Synchronization is not required. By default event operators are 
		//   synchronized on a class basis (Class level locks). In this case
		//   because the events are maintain on a instance basis it is sufficient 
		//   too just lock an instance level.

		private void Dispose(bool disposing)
		{
			// Removes every subscriber at once; later setters still store values but notify
			// nobody.
			asyncResult = null;
		}

		public void Dispose()
		{
			Dispose(true);
		}


		/// <summary>
		/// Fire the asyncResult event synchronously
		/// </summary>
		protected void OnAsyncResult(object sender, AsyncStatusEventArgs msg)
		{
			// A null delegate means nobody subscribed, so the event is skipped.
			if (asyncResult != null)
				asyncResult(sender, msg);
		}

		// To reset the status not using the value setting
		public void ResetStatus(SDKTYPELIBLib.enumSDKAsyncStatus vStatus)
		{
			// The Reset methods change state without raising asyncResult, so a transaction can be
			// re-armed without handlers seeing a status change.
			m_Status = vStatus;
		}

		// To reset the Result not using the value setting
		public void ResetResult(object vResult)
		{
			m_Result = vResult;
		}

		// To reset the Ownerdata not using the value setting
		public void ResetOwnerData(object vOwnerData)
		{
			m_OwnerData = vOwnerData;
		}
		// Implement the interface variables
		public SDKTYPELIBLib.enumSDKAsyncStatus Status
		{
			get 
			{
				return m_Status;
			}
			set 
			{
				m_Status = value;
				// The event fires only after the field is set, so handlers reading Status see the
				// new value.
				OnAsyncResult(this,new AsyncStatusEventArgs(TAsyncStatusEventArg.EVNTARG_STATUS,m_Status));
				// fire the asynchronic event when need
			}
		}
		// Implement the interface variables
		public string ErrorInformation
		{
			get 
			{
				return m_ErrorInfo;
			}
			set 
			{
				m_ErrorInfo = value;
				OnAsyncResult(this,new AsyncStatusEventArgs(TAsyncStatusEventArg.EVTNARG_ERRINFO,m_ErrorInfo));
				// fire the asynchronic event when need
			}
		}
		// Implement the interface variables
		public object OwnerData
		{
			get 
			{
				return m_OwnerData;
			}
			set 
			{
				m_OwnerData = value;
				OnAsyncResult(this,new AsyncStatusEventArgs(TAsyncStatusEventArg.EVNTARG_OWNERDATA,m_OwnerData));
				// fire the asynchronic event when need

			}
		}
		// Implement the interface variables

		public object Result
		{
			get 
			{
				return m_Result;
			}
			set 
			{
				m_Result = value;
				OnAsyncResult(this,new AsyncStatusEventArgs(TAsyncStatusEventArg.EVNTARG_RESULT,m_Result));
				// fire the asynchronic event when need
			}
		}
		// Implement the interface variables

		public object WorkerData
		{
			get 
			{
				return m_WorkerData;
			}
			set 
			{
				m_WorkerData = value;
				OnAsyncResult(this,new AsyncStatusEventArgs(TAsyncStatusEventArg.EVNTARG_WORKDATA,m_WorkerData));
				// fire the asynchronic event when need
			}
		}
	}
}
