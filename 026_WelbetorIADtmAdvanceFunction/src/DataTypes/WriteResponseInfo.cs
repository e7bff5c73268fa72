using System;
using System.Runtime.Serialization;
using Fdt.Dtm.DataAccess;

namespace Welbetor.IA.Dtm.AdvanceFunction.DataTypes
{
    /// <summary>
    /// Carries no value of its own; a write result is only the transaction ID, the parameter and an
    /// optional error summary from the base.
    /// </summary>
    [DataContract]
    public class WriteResponseInfo :
    TransactionResponseInfo
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="WriteResponseInfo"/> class.
        /// </summary>
        /// <param name="id">The id.</param>
        /// <param name="parameter">The parameter.</param>
        /// <param name="errorInfo">The error info.</param>
        public WriteResponseInfo(
            Guid id,
            Parameter parameter,
            DataAccessErrorInfo errorInfo = null
            ) :
            base(id, parameter, errorInfo)
        {
        }
    }

}
