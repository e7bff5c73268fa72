using System;
using System.Runtime.Serialization;

namespace Welbetor.IA.Dtm.AdvanceFunction.DataTypes
{
    /// <summary>
    /// Value is left null by the constructor and must be set before sending; KnownType admits the
    /// concrete DataValue subclass.
    /// </summary>
    [DataContract]
    [KnownType(typeof(DataValue))]
    public class WriteRequestInfo : TransactionRequestInfo
    {
        /// <summary>
        /// Vale to be written
        /// </summary>
        [DataMember]
        public DataValue Value { get; set; }

        /// <summary>
        /// Initializes a new instance of the <see cref="WriteRequestInfo"/> class.
        /// </summary>
        /// <param name="id">Unique transaction Id ( same as PrimitiveRequest Id )</param>
        /// <param name="parameter">Information about the Parameter object used to read/write the particular value</param>
        public WriteRequestInfo(Guid id, Parameter parameter) :
            base(id, parameter)
        {
        }
    }

}
