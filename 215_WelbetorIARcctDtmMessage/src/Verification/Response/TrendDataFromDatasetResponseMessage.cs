/*
 * Sealed response with no constructor of its own, so Data starts null and IsSuccessed false.
 * TrendData and MeanValue are declared in this same namespace.
 */
using Welbetor.IA.Dtm.AdvanceFunction.DataTypes;
using Welbetor.IA.Rcct.Common.DataTypes.Verification;
using System.Runtime.Serialization;

namespace Welbetor.IA.Rcct.Dtm.Message.Verification.Response
{
    #region TrendDataFromDatasetResponseMessage
    [DataContract]
    [KnownType(typeof(MeanValue))]
    public sealed class TrendDataFromDatasetResponseMessage
        : AdvancedFunctionDtmResponseMessage
    {
        [DataMember]
        public TrendData Data { get; set; }

        [DataMember]
        public bool IsSuccessed { get; set; }
    }
    #endregion
}
