using System;
using System.Collections.Generic;
using Fdt;
using Welbetor.IA.Dtm.AdvanceFunction.DataTypes;
using Welbetor.IA.Dtm.AdvanceFunction.DataTypes.Communication;

namespace Welbetor.IA.Dtm.AdvanceFunction.Interface
{
    /// <summary>
    /// The IFunctionDirectCommunication interface is implemented by the FDT Frame application.
    /// It is used by FunctionDTM to communicate with the device it controls.
    /// This interface can only be used by FunctionDTM in Online mode. It is not
    /// available in Offline mode. It must be kept alive for the lifetime of a session with the device.
    /// </summary>
    public interface IFunctionDirectCommunication
    {        
        /// <summary>
        /// This unique id provided by FDT Frame application referes to the underlying communication
        /// channel between FDT Frame and Protocol DTM
        /// </summary>
        Guid CommunicationReference { get; }
           
        /// <summary>
        /// Sends a batch of requests at the given priority; TransactionPriority is a flag set, so
        /// High and Exclusive can be combined.
        /// </summary>
        IAsyncResult BeginCommunicationRequest(IEnumerable<TransactionRequestInfo> request, TransactionPriority priority, ProgressCallback<IEnumerable<TransactionResponseInfo>> progress, AsyncCallback callback, object asyncState);        
        /// <summary>
        /// Takes the handle returned by BeginCommunicationRequest.
        /// </summary>
        void CancelCommunicationRequest(IAsyncResult asyncResult);
        /// <summary>
        /// Returns one TransactionResponseInfo per request, linked to its request by the shared
        /// transaction ID.
        /// </summary>
        IEnumerable<TransactionResponseInfo> EndCommunicationRequest(IAsyncResult asyncResult);
    }
}
