using Welbetor.IA.Dtm.AdvanceFunction.DataTypes;
using System;
using System.Runtime.Serialization;

namespace Welbetor.IA.Rcct.Dtm.Message.Verification.Request
{
    /// <summary>
    /// FuncId46044 ReadTuHCProPer
    /// </summary>
    [DataContract]
    public sealed class ReadTuHCProPerRequestMessage : AdvancedFunctionDtmRequestMessage
    {
        /// <summary>
        /// Constructor Function
        /// </summary>
        /// <param name="invokeId"></param>
        public ReadTuHCProPerRequestMessage(Guid invokeId)
            : base(invokeId)
        {
        }
    }
}
