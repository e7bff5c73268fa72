using System.Collections.Generic;
using System.Runtime.Serialization;
using Welbetor.IA.Dtm.AdvanceFunction.DataTypes;


namespace Welbetor.IA.Ofc.Datatypes.Messages
{
    /// <summary>
    /// Cancel Simulation Response Message
    /// </summary>
    [DataContract]
    [KnownType(typeof(TransactionResponseInfo))]
    public class CancelSimulationResponseMessage : OfcResponseMessage
    {
        /// <summary>
        /// Gets ResponseInfos value.
        /// </summary>
        [DataMember]
        public List<TransactionResponseInfo> ResponseInfos
        {
            get;
            private set;
        }

        /// <summary>
        /// The OFC Cancel Simulation Response Message Constructor.
        /// </summary>
        /// <param name="transactionResponseInfos">The transaction response info to set.</param>
        public CancelSimulationResponseMessage(List<TransactionResponseInfo> transactionResponseInfos)
        {
            // The list is kept by reference, so later changes by the caller show up in the
            // message; null is accepted.
            this.ResponseInfos = transactionResponseInfos;
        }
    }
}
