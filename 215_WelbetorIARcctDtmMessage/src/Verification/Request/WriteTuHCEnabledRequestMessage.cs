using Welbetor.IA.Dtm.AdvanceFunction.DataTypes;
using System;
using System.Runtime.Serialization;

namespace Welbetor.IA.Rcct.Dtm.Message.Verification.Request
{
    /// <summary>
    /// FuncId46017 WriteTuHCEnabledRequest
    /// </summary>
    [DataContract]
    public sealed class WriteTuHCEnabledRequestMessage : AdvancedFunctionDtmRequestMessage
    {
        /// <summary>
        /// Constructor Function
        /// </summary>
        /// <param name="invokeId"></param>
        public WriteTuHCEnabledRequestMessage(Guid invokeId)
            : base(invokeId)
        {
        }
    }
}
