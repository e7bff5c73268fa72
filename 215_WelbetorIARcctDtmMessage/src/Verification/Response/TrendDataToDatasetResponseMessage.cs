using System.Runtime.Serialization;
using Welbetor.IA.Dtm.AdvanceFunction.DataTypes;
using Welbetor.IA.Rcct.Common.DataTypes;
using Welbetor.IA.Rcct.Common.DataTypes.Verification;

namespace Welbetor.IA.Rcct.Dtm.Message.Verification.Response
{
    /// <summary>
    /// Represents response message for TrendDataToDataset command
    /// </summary>
    [DataContract]
    [KnownType(typeof(MeanValue))]
    public sealed class TrendDataToDatasetResponseMessage : AdvancedFunctionDtmResponseMessage
    {
        /// <summary>
        /// Specifies if request is sucessful or not
        /// </summary>
        [DataMember]
        public bool IsSuccessed { get; set; }
    }
}
