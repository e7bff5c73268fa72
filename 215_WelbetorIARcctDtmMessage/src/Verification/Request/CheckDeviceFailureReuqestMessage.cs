/*
 * Request with no payload beyond the invoke id passed to its base; the class is not sealed, so it
 * can be derived from.
 */
using System;
using Welbetor.IA.Dtm.AdvanceFunction.DataTypes;
using System.Runtime.Serialization;

namespace Welbetor.IA.Rcct.Dtm.Message.Verification.Request
{
    #region CheckDeviceFailureReuqestMessage
    [DataContract]
    public class CheckDeviceFailureReuqestMessage : AdvancedFunctionDtmRequestMessage
    {
        public CheckDeviceFailureReuqestMessage(Guid invokeId)
            : base(invokeId) { }
    }
    #endregion
}
