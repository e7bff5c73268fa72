using System;
using Welbetor.IA.Dtm.AdvanceFunction.DataTypes;
using System.Runtime.Serialization;

namespace Welbetor.IA.Rcct.Dtm.Message.Verification.Request
{
    /// <summary>
    /// Request for the result of a take-reference step, bounded by MaxTimeOut.
    /// </summary>
    [DataContract]
    public class CheckTakeReferenceResultRequestMessage
        : AdvancedFunctionDtmRequestMessage
    {
        /// <summary>
        /// Gets the maximum time out.
        /// </summary>
        /// <value>
        /// The maximum time out.
        /// </value>
        [DataMember]
        public int MaxTimeOut { get; private set; }
        public CheckTakeReferenceResultRequestMessage(Guid invokeId, int maxTimeOut = 0)
            : base(invokeId)
        {
            // Zero is the default when no timeout is supplied, and the receiving driver interprets
            // it.
            this.MaxTimeOut = maxTimeOut;
        }
    }
}
