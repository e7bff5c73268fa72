using Welbetor.IA.Dtm.AdvanceFunction.DataTypes;
using System;
using System.Runtime.Serialization;

namespace Welbetor.IA.Rcct.Dtm.Message.Verification.Request
{
    /// <summary>
    /// FuncId46043 CheckTuHCWarning
    /// </summary>
    [DataContract]
    public sealed class CheckTuHCWarningRequestMessage : AdvancedFunctionDtmRequestMessage
    {
        /// <summary>
        /// Constructor Function
        /// </summary>
        /// <param name="invokeId"></param>
        public CheckTuHCWarningRequestMessage(Guid invokeId)
            : base(invokeId)
        {
        }
    }
}
