using System.Collections.Generic;
using System.Runtime.Serialization;
using Welbetor.IA.Dtm.AdvanceFunction.DataTypes;

namespace Welbetor.IA.Ofc.Datatypes.Messages
{
    /// <summary>
    /// OpenSimulationResponseMessage.
    /// </summary>
    [DataContract]
    [KnownType(typeof(TransactionResponseInfo))]
    public class OpenSimulationResponseMessage : OfcResponseMessage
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
        /// OpenSimulationResponse Message Constructor.
        /// </summary>
        /// <param name="transactionResponseInfos">The transaction response info to set.</param>
        public OpenSimulationResponseMessage(List<TransactionResponseInfo> transactionResponseInfos)
        {
            // List kept by reference; null is accepted.
            this.ResponseInfos = transactionResponseInfos;
        }
    }
}
