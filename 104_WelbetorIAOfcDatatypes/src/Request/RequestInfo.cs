using System.Runtime.Serialization;
using System.Diagnostics.CodeAnalysis;
using System.Collections.Generic;
using Welbetor.IA.Dtm.AdvanceFunction.DataTypes;

namespace Welbetor.IA.Ofc.Datatypes.Request
{
    /// <summary>
    /// The Request Information for Commands.
    /// </summary>
    [DataContract]
    [KnownType(typeof(TransactionRequestInfo))]
    public class RequestInfo
    {
        /// <summary>
        /// Gets or sets Id.
        /// </summary>
        [DataMember]
        public string Id
        {
            get;
            set;
        }

        /// <summary>
        /// Gets or sets GetParameter for EFC message.
        /// </summary>
        [DataMember]
        public IEnumerable<TransactionRequestInfo> Parameters
        {
            get;
            set;
        }
    }
}
