namespace Welbetor.IA.Dtm.Communication {
	using System;
	using Fdt;
	using Fdt.Communication;
	using Fdt.Dtm.FF.FFTypes;

	/// <summary>
	/// Interface for communicating with remote devices via specific protocol
	/// </summary>
	public interface IDeviceCommunication {

		/// <summary>
		/// Gets the communication reference established in the connection open operation
		/// </summary>
		Guid CommunicationReference { get; }

		/// <summary>
		/// Starts a new asynchronous transaction sequence
		/// </summary>
		/// <param name="request">The communication requests sequence</param>
		/// <param name="progress">The progress reporter callback</param>
		/// <param name="callback">The completion callback</param>
		/// <param name="asyncState">A user defined object that qualifies or contains information about an asynchronous operation</param>
		/// <returns>An asynchronous result that references the asynchronous operation</returns>
		IAsyncResult BeginCommunicationRequest(FdtList<TransactionRequest> request, ProgressCallback<FdtList<TransactionResponse>> progress, AsyncCallback callback, object asyncState);

		/// <summary>
		/// Cancels a currently executing asynchronous operation
		/// </summary>
		/// <param name="asyncResult">The operation communication request identifier</param>
		void CancelCommunicationRequest(IAsyncResult asyncResult);

		/// <summary>
		/// Ends the asynchronous transaction sequence and returns the transaction responses
		/// </summary>
		/// <param name="asyncResult">The operation communication request identifier</param>
		/// <returns>FdtList of TransactionResponse objects</returns>
		FdtList<TransactionResponse> EndCommunicationRequest(IAsyncResult asyncResult);
	}

	/// <summary>
	/// Interface for FMS communication
	/// </summary>
	public interface IFmsDeviceCommunication {
		/// <summary>
		/// Creates FMS communication context (CRL) for the specific VFD
		/// </summary>
		/// <param name="vfdTag">The VFD to make the communication context (CRL) for</param>
		/// <returns>Communication reference object</returns>
		Guid GetFmsCommunicationReference(VFDTag vfdTag);
	}
}
