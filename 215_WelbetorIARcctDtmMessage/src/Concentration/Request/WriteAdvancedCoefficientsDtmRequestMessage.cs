/*
 * Sealed request that wraps an Rcct4AdvancedDownloadRequestMessage as a data member, together with
 * the invoke id given to the base constructor.
 */
using System;
using Welbetor.IA.Dtm.AdvanceFunction.DataTypes;
using Welbetor.IA.Rcct4.Message.Request;
using System.Runtime.Serialization;

namespace Welbetor.IA.Rcct.Dtm.Message.Concentration.Request
{
    #region WriteAdvancedCoefficientsDtmRequestMessage
    [DataContract]
    public sealed class WriteAdvancedCoefficientsDtmRequestMessage 
        : AdvancedFunctionDtmRequestMessage
    {
        [DataMember]
        public Rcct4AdvancedDownloadRequestMessage AdvancedDownload { get; private set; }
        public WriteAdvancedCoefficientsDtmRequestMessage(Guid invokeId, Rcct4AdvancedDownloadRequestMessage advancedDownload)
            : base(invokeId)
        {
            // The argument is stored without any check, and the private setter keeps it fixed
            // afterwards.
            this.AdvancedDownload = advancedDownload;
        }
    }
    #endregion
}
