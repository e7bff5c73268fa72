using Fdt;
using System;
using System.Collections.Generic;
using Welbetor.IA.Dtm.AdvanceFunction.DataTypes;
using Welbetor.IA.Dtm.AdvanceFunction.DataTypes.Communication;
using Welbetor.IA.Dtm.AdvanceFunction.Interface;

namespace Welbetor.IA.Dtm.Rcct4.AdvFunc.FF.AdvanceFunctionAdaptor
{
    /// <summary>
    /// IFunctionDirectCommunication whose members all throw NotImplementedException.
    /// FunctionAdaptor.Communication throws NotSupportedException instead of returning this type.
    /// </summary>
    public class FFFunctionDirecCommunication : IFunctionDirectCommunication
    {
        /// <summary>
        /// Begins the communication request.
        /// </summary>
        /// <param name="request">The request.</param>
        /// <param name="priority">The priority.</param>
        /// <param name="progress">The progress.</param>
        /// <param name="callback">The callback.</param>
        /// <param name="asyncState">State of the asynchronous.</param>
        public IAsyncResult BeginCommunicationRequest(IEnumerable<TransactionRequestInfo> request, TransactionPriority priority, ProgressCallback<IEnumerable<TransactionResponseInfo>> progress, AsyncCallback callback, object asyncState)
        {
            throw new NotImplementedException();
        }
        /// <summary>
        /// Cancels the communication request.
        /// </summary>
        /// <param name="asyncResult">The async result.</param>
        public void CancelCommunicationRequest(IAsyncResult asyncResult)
        {
            throw new NotImplementedException();
        }
        /// <summary>
        /// Gets the communication reference.
        /// </summary>
        /// <value>
        /// The communication reference.
        /// </value>
        public Guid CommunicationReference
        {
            get { throw new NotImplementedException(); }
        }
        /// <summary>
        /// Ends the communication request.
        /// </summary>
        /// <param name="asyncResult">The async result.</param>
        public IEnumerable<TransactionResponseInfo> EndCommunicationRequest(IAsyncResult asyncResult)
        {
            throw new NotImplementedException();
        }
    }
}
