/*
 * Unsealed request whose only content is the invoke id forwarded to the base constructor; it adds
 * no members of its own.
 */
using System;
using Welbetor.IA.Dtm.AdvanceFunction.DataTypes;
using System.Runtime.Serialization;

namespace Welbetor.IA.Rcct.Dtm.Message.Verification.Request
{
    #region UC-VRF-002
    #region CheckHardwareFailureReuqestMessage
    [DataContract]
    public class CheckHardwareFailureReuqestMessage
        : AdvancedFunctionDtmRequestMessage
    {
        public CheckHardwareFailureReuqestMessage(Guid invokeId)
            : base(invokeId) { }
    }
    #endregion
    #endregion
}
