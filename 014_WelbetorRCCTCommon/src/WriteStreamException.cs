using System;

namespace Welbetor.RCCT.Common
{
	/// <summary>
	/// Write stream exception
	/// </summary>
	public class WriteStreamException : Exception
	{
		/// <summary>
		/// This field holds the text that Message returns, because the base Exception is
		/// constructed without a message.
		/// </summary>
		private string mMessage;

		/// <summary>
		/// Constructor
		/// </summary>
		/// <param name="message">message</param>
		public WriteStreamException(string message)
		{
			// Only this field is set; the base class message stays at its default, so Message must
			// keep being overridden.
			this.mMessage = message;
		}

		/// <summary>
		/// message
		/// </summary>
		public override string Message
		{
			get { return this.mMessage; }
		}
	}
}
