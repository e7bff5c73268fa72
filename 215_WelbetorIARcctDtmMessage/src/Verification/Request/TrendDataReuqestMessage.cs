/*
 * Field-less request whose type alone selects the trend-data read; the invoke id is passed to the
 * base request.
 */
using System;
using System.Runtime.Serialization;
using Welbetor.IA.Dtm.AdvanceFunction.DataTypes;
using Welbetor.IA.Rcct.Common.DataTypes;
namespace Welbetor.IA.Rcct.Dtm.Message.Verification.Request
{
    /// <summary>
    /// Represents request message for TrendData command
    /// </summary>
    [DataContract]
    public sealed class TrendDataReuqestMessage : AdvancedFunctionDtmRequestMessage
    {
        public TrendDataReuqestMessage(Guid invokeId): base(invokeId)
        {
            
        }
    }
}
