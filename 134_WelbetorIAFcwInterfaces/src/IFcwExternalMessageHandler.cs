using System;
using Welbetor.IA.Fcw.Datatypes.Messages;

namespace Welbetor.IA.Fcw.Interfaces
{
	/// <summary>
	/// Interface handler for receiving external messages
	/// </summary>
	public interface IFcwExternalMessageHandler
	{
		/// <summary>
		/// Begins the asynchronous sending of a message to the runtime
		/// </summary>
		/// <param name="request">Request message</param>
		/// <param name="callback">Async callback method</param>
		/// <param name="asyncState">Async state object</param>
		/// <returns>Interface to asynchronous results</returns>
		IAsyncResult BeginSendMessage( FcwRequestMessage request, AsyncCallback callback, object asyncState );

		/// <summary>
		/// Ends an asynchronous result
		/// </summary>
		/// <param name="asyncResult">Object containing the results of an asynchronous call</param>
		/// <returns>Response message</returns>
		FcwResponseMessage EndSendMessage( IAsyncResult asyncResult );
	}
}
