/*
 * Carries one asyncResult notification: which AsyncStatus value changed, as a TAsyncStatusEventArg
 * kind, and the new value as an object, both fixed when it is constructed.
 */
using System;

namespace BelneDor
{
	/// <summary>
	/// Summary description for AsyncStatusEventArgs.
	/// </summary>
	public class AsyncStatusEventArgs : System.EventArgs
	{

		private TAsyncStatusEventArg _statusType;
		private object _message;

		public AsyncStatusEventArgs(TAsyncStatusEventArg statusType, object message)
		{
			_statusType = statusType;
			_message = message;
		}
		public TAsyncStatusEventArg AsyncStatusType
		{
			get
			{
				return _statusType;
			}
		}
		public object Message
		{
			get
			{
				return _message;
			}
		}

	}
}
