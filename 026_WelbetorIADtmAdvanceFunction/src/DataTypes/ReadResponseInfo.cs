using System;
using System.Runtime.Serialization;
using Fdt.Dtm.DataAccess;

namespace Welbetor.IA.Dtm.AdvanceFunction.DataTypes
{
    /// <summary>
    /// DataValue is abstract here, so KnownType lets the serializer accept the concrete value
    /// subclass carried in DataValue.
    /// </summary>
    [DataContract]
    [KnownType(typeof(DataValue))]
    public class ReadResponseInfo : TransactionResponseInfo
    {
        /// <summary>
        /// Value of the read response
        /// </summary>
        [DataMember]
        public DataValue DataValue { get; set; }

        /// <summary>
        /// Initializes a new instance of the <see cref="ReadResponseInfo"/> class.
        /// </summary>
        /// <param name="id">The id.</param>
        /// <param name="parameter">The parameter.</param>
        /// <param name="errorInfo">The error info.</param>
        public ReadResponseInfo(
            Guid id,
            Parameter parameter,
            DataAccessErrorInfo errorInfo = null
            ) :
            base(id, parameter, errorInfo)
        {
        }
    }

}
