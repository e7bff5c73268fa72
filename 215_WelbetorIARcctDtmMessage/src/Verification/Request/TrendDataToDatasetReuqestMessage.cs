using Welbetor.IA.Dtm.AdvanceFunction.DataTypes;
using System;
using System.Runtime.Serialization;
using Welbetor.IA.Rcct.Dtm.Message.Verification.Response;

namespace Welbetor.IA.Rcct.Dtm.Message.Verification.Request
{
    /// <summary>
    /// FuncId - 46040 TrendDataToDataset
    /// </summary>
    [DataContract]
    public sealed class TrendDataToDatasetReuqestMessage : AdvancedFunctionDtmRequestMessage
    {
        /// <summary>
        /// Constructor Function
        /// </summary>
        /// <param name="invokeId"></param>
        public TrendDataToDatasetReuqestMessage(Guid invokeId)
            : base(invokeId)
        {
        }

        /// <summary>
        /// Gets or sets trend data which is written into Dataset
        /// </summary>
        [DataMember]
        public TrendData Data { get; set; }
    }
}
