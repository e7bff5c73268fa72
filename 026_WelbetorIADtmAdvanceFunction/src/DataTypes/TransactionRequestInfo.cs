/*
 * Abstract base for read and write requests on one parameter, identified by a Guid. The parameter
 * must be non-null, and both values are fixed once constructed.
 */
using System;
using System.Runtime.Serialization;

namespace Welbetor.IA.Dtm.AdvanceFunction.DataTypes
{
    /// <summary>
    /// IsReference makes the serializer keep object identity, so one request referenced twice is
    /// written once and restored as a shared object.
    /// </summary>
    [DataContract(IsReference = true)]
    [KnownType(typeof(ReadRequestInfo))]
    [KnownType(typeof(WriteRequestInfo))]
    [KnownType(typeof(Parameter))]
    public abstract class TransactionRequestInfo
    {
        [DataMember]
        public Guid ID { get; private set; }

        [DataMember]
        public Parameter Parameter { get; private set; }


        protected TransactionRequestInfo(Guid id, Parameter parameter)
        {
            if (parameter == null)
            {
                throw new ArgumentNullException("parameter");
            }
            this.ID = id;
            this.Parameter = parameter;
        }
    }
}
