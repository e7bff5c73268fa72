using System.Collections.Generic;
using System.Runtime.Serialization;
using Welbetor.IA.Dtm.AdvanceFunction.DataTypes;

namespace Welbetor.IA.Ofc.Datatypes.Messages
{
    /// <summary>
    /// Close Simulation Response Message
    /// </summary>
    [DataContract]
    [KnownType(typeof(TransactionResponseInfo))]
    public class CloseSimulationResponseMessage : OfcResponseMessage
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
        /// The OFC Close Simulation Response Message Constructor.
        /// </summary>
        /// <param name="transactionResponseInfos">The transaction response info to set.</param>
        public CloseSimulationResponseMessage(List<TransactionResponseInfo> transactionResponseInfos)
        {
            // Stored by reference without a copy; a null list is accepted and serialized as null.
            this.ResponseInfos = transactionResponseInfos;
        }
    }
}
