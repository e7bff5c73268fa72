using System;

namespace BelneDor
{
	/// <summary>
	///  Class for communicating between observes and services "provider".
	/// </summary>
	public class ObserverCBEventArgs : System.EventArgs
	{
		/// <summary>
		/// Identifies the observed object whose value changed.
		/// </summary>
		private int _objHandle;
		private object _message;

		public ObserverCBEventArgs(int objHandle , object newObjValue)
		{
			_objHandle = objHandle;
			_message = newObjValue;
		}
		public int Handle
		{
			get
			{
				return _objHandle;
			}
		}
		public object  Message
		{
			get
			{
				return _message;
			}
		}

	}
}
