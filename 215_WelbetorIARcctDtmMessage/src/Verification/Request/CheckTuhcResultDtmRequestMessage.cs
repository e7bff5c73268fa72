/*
 * Unsealed request whose only content is the invoke id forwarded to the base constructor.
 */
using System;
using Welbetor.IA.Dtm.AdvanceFunction.DataTypes;
using System.Runtime.Serialization;

namespace Welbetor.IA.Rcct.Dtm.Message.Verification.Request
{
    [DataContract]
    public class CheckTuhcResultDtmRequestMessage
        : AdvancedFunctionDtmRequestMessage
    {
        public CheckTuhcResultDtmRequestMessage(Guid invokeId)
            : base(invokeId) { }
    }
}
