/*
 * Wraps a base response message from the lower layer together with an error flag and optional
 * error details, so that all three travel to the DTM as one data-contract object.
 */
using System.Runtime.Serialization;
using Welbetor.IA.Dtm.AdvanceFunction.DataTypes;
using Welbetor.IA.Rcct.BaseMessage;
using Welbetor.IA.Rcct.Common.DataTypes;

namespace Welbetor.IA.Rcct.Dtm.Message
{
    /// <summary>
    /// Represents response message for concentration
    /// </summary>
     [DataContract]
     [KnownType(typeof(RcctBaseResponseMessage))]
    public  class ConcentrationDtmResponseMessage : AdvancedFunctionDtmResponseMessage
    {
         /// <summary>
         /// The defaults describe a success (hasError false, errorInfo null), so callers reporting
         /// a failure must pass both.
         /// </summary>
         public ConcentrationDtmResponseMessage(RcctBaseResponseMessage rcctBaseResponseMessage,bool hasError = false,
            ErrorInformation errorInfo = null)
        {
            this.RcctBaseResponseMessage = rcctBaseResponseMessage;
            this.HasError = hasError;
            this.ErrorInformation = errorInfo;
        }
        /// <summary>
        /// IsRequired makes deserialization fail if the wrapped message is absent from the incoming
        /// payload.
        /// </summary>
        [DataMember(IsRequired=true)]
        public RcctBaseResponseMessage RcctBaseResponseMessage { get; private set; }

        [DataMember]
        public bool HasError { get; private set; }

        [DataMember]
        public ErrorInformation ErrorInformation { get; private set; }
    }
}
