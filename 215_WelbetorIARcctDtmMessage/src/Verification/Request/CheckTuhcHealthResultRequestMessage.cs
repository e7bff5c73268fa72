using Welbetor.IA.Dtm.AdvanceFunction.DataTypes;
using System;
using System.Runtime.Serialization;

namespace Welbetor.IA.Rcct.Dtm.Message.Verification.Request
{
    /// <summary>
    /// FuncId 46051 CheckTuHCHealthResult
    /// </summary>
    [DataContract]
    public class CheckTuhcHealthResultRequestMessage : AdvancedFunctionDtmRequestMessage
    {
        /// <summary>
        /// Constructor Function
        /// </summary>
        /// <param name="invokeId"></param>
        public CheckTuhcHealthResultRequestMessage(Guid invokeId)
            : base(invokeId)
        {
        }
    }
}
