/*
 * Writes a retry number that is held as an unsigned value with a public setter.
 */
using System;
using System.Runtime.Serialization;
using Welbetor.IA.Dtm.AdvanceFunction.DataTypes;
using Welbetor.IA.Rcct.Common.DataTypes;

namespace Welbetor.IA.Rcct.Dtm.Message.Verification.Request
{
    /// <summary>
    /// Represents request message for WriteTuHCRetryNumber command
    /// </summary>
    [DataContract]
    public sealed class WriteTuHCRetryNumberRequestMessage :AdvancedFunctionDtmRequestMessage
    {
        /// <summary>
        /// The uint type rules out negative counts; no upper bound is checked here.
        /// </summary>
        public WriteTuHCRetryNumberRequestMessage(Guid invokeId, uint retryNumber): base(invokeId)
        {
            TuHCRetryNumber = retryNumber;
        }
        [DataMember]
        public uint TuHCRetryNumber { get; set; }
    }
}
