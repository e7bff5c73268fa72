using Welbetor.IA.Dtm.AdvanceFunction.DataTypes;
using System;
using System.Runtime.Serialization;

namespace Welbetor.IA.Rcct.Dtm.Message.Concentration.Request
{
    /// <summary>
    /// ReadSetInfoDtmRequestMessage for read device sets
    /// </summary>
    [DataContract]
    public class ReadSetInfoDtmRequestMessage : AdvancedFunctionDtmRequestMessage
    {
        /// <summary>
        /// Constructor function
        /// </summary>
        /// <param name="invokeId">message identity</param>
        public ReadSetInfoDtmRequestMessage(Guid invokeId)
            : base(invokeId)
        {
        }
    }
}
