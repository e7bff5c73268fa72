using Welbetor.IA.Dtm.AdvanceFunction.DataTypes;
using System;
using System.Runtime.Serialization;

namespace Welbetor.IA.Rcct.Dtm.Message.Verification.Request
{
    /// <summary>
    /// FuncId46050 LoadVFResultFromDataset
    /// </summary>
    [DataContract]
    public class LoadVFResultFromDatasetRequestMessage : AdvancedFunctionDtmRequestMessage
    {
        /// <summary>
        /// Constructor Function
        /// </summary>
        /// <param name="invokeId"></param>
        public LoadVFResultFromDatasetRequestMessage(Guid invokeId)
            : base(invokeId)
        {
        }

        /// <summary>
        /// Gets or sets parameters
        /// </summary>
        [DataMember]
        public string Parameters { get; set; }
    }
}
