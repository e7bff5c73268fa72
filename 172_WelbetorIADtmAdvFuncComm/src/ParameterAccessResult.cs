/*
 * Data-contract result types for parameter access: a shared success flag and error, with
 * ReadResult adding the value read and WriteResult adding nothing.
 */
using System.Runtime.Serialization;
using Fdt.Dtm.DataAccess;
using Welbetor.IA.Dtm.AdvanceFunction.DataTypes;

namespace Welbetor.IA.Dtm.AdvFunc.Comm
{
    [KnownType(typeof(DataAccessErrorInfo))]
    [DataContract]
    public class ParameterAccessResult
    {

        /// <summary>
        /// Protected, so the base cannot be created directly; no constructor sets anything, so
        /// IsSucceed starts false and ErrorInfo null.
        /// </summary>
        protected ParameterAccessResult()
        {
        }

        [DataMember]
        public bool IsSucceed { get; set; }

        [DataMember]
        public DataAccessErrorInfo ErrorInfo { get; set; }
    }

    [KnownType(typeof(DataValue))]
    [DataContract]
    public class ReadResult : ParameterAccessResult
    {
        [DataMember]
        public DataValue Value { get; set; }

        public ReadResult()
            : base()
        {
        }
    }

    [DataContract]
    public class WriteResult : ParameterAccessResult
    {
        public WriteResult() 
            : base ()
        { }
    }
}
