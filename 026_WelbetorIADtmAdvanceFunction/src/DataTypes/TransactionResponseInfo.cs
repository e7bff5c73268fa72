using System;
using Fdt.Dtm.DataAccess;
using System.Runtime.Serialization;

namespace Welbetor.IA.Dtm.AdvanceFunction.DataTypes
{
    /// <summary>
    /// Response information containing result of a read/write ( data access )
    /// request
    /// </summary>
    [DataContract(IsReference = true)]
    [KnownType(typeof(ReadResponseInfo))]
    [KnownType(typeof(WriteResponseInfo))]
    [KnownType(typeof(DataAccessErrorInfo))]
    [KnownType(typeof(Parameter))]
    public abstract class TransactionResponseInfo
    {
        /// <summary>
        /// Reference ID of the underlying read/write request
        /// </summary>
        [DataMember]
        public Guid ID { get; private set; }

        /// <summary>
        /// Summary of any error occured while reading/writing the value
        /// </summary>
        [DataMember]
        public DataAccessErrorInfo ErrorInfo { get; set; }

        /// <summary>
        /// Information about the Parameter object used to retrieve the particular value during a read/write operation
        /// </summary>
        [DataMember]
        public Parameter Parameter { get; private set; }

        /// <summary>
        /// Initializes a new instance of the <see cref="TransactionResponseInfo"/> class.
        /// </summary>
        /// <param name="id">Unique transaction Id ( same as PrimitiveResponse )</param>
        /// <param name="parameter">Information about the Parameter object   used  to retrieve the particular value during a read/write operation</param>
        /// <param name="errorInfo">Summary of any error occured while reading/writing the value</param>
        public TransactionResponseInfo(
            Guid id,
            Parameter parameter,
            DataAccessErrorInfo errorInfo = null
            )
        {
            // Every response must name the parameter it belongs to, so a null parameter is refused
            // before any field is set and no half-built instance exists.
            if (parameter == null) {
                throw new System.ArgumentNullException("parameter");
            }
            // ID is settable only here; deserialization restores it through the data contract, not
            // through this constructor.
            this.ID = id;
            this.Parameter = parameter;
            // A null errorInfo is the default and is taken to mean the read or write carried no
            // error summary.
            this.ErrorInfo = errorInfo;
        }

    }
}
