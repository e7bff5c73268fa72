using Welbetor.IA.Dtm.AdvanceFunction.DataTypes;
using System;
using System.Runtime.Serialization;

namespace Welbetor.IA.Rcct.Dtm.Message.Verification.Request
{
    /// <summary>
    /// FuncId46046 ReadTuHCRetryNumber
    /// </summary>
    [DataContract]
    public sealed class ReadTuHCRetryNumberRequestMessage : AdvancedFunctionDtmRequestMessage
    {
        /// <summary>
        /// Constructor Function
        /// </summary>
        /// <param name="invokeId"></param>
        public ReadTuHCRetryNumberRequestMessage(Guid invokeId)
            : base(invokeId)
        {
        }
    }
}
