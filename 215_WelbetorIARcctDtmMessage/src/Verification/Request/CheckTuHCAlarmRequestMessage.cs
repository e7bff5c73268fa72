using Welbetor.IA.Dtm.AdvanceFunction.DataTypes;
using System;
using System.Runtime.Serialization;

namespace Welbetor.IA.Rcct.Dtm.Message.Verification.Request
{
    /// <summary>
    /// FuncId46045 CheckTuHCAlarm
    /// </summary>
    [DataContract]
    public sealed class CheckTuHCAlarmRequestMessage : AdvancedFunctionDtmRequestMessage
    {
        /// <summary>
        /// Constructor Function
        /// </summary>
        /// <param name="invokeId"></param>
        public CheckTuHCAlarmRequestMessage(Guid invokeId)
            : base(invokeId)
        {
        }
    }
}
