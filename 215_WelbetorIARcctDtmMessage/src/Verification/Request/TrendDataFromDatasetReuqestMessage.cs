/*
 * Request with no fields; its type names the trend-data read from the dataset, and the constructor
 * only forwards the invoke id to the base.
 */
using System;
using System.Runtime.Serialization;
using Welbetor.IA.Dtm.AdvanceFunction.DataTypes;
using Welbetor.IA.Rcct.Common.DataTypes;
namespace Welbetor.IA.Rcct.Dtm.Message.Verification.Request
{
    /// <summary>
    /// Represents request message for TrendDataFromDataset command
    /// </summary>
    [DataContract]
    public sealed class TrendDataFromDatasetReuqestMessage : AdvancedFunctionDtmRequestMessage
    {
        public TrendDataFromDatasetReuqestMessage(Guid invokeId): base(invokeId)
        {
            
        }
    }
}
