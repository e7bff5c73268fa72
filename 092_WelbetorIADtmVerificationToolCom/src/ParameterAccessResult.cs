/*
 * Serializable base for access outcomes, holding a success flag and error details. Its protected
 * constructor allows creation only through derived result types.
 */
using System.Runtime.Serialization;
using Fdt.Dtm.DataAccess;
using Welbetor.IA.Dtm.AdvanceFunction.DataTypes;

namespace Welbetor.IA.Dtm.VerificationTool.Common
{
    [DataContract]
    [KnownType(typeof(DataAccessErrorInfo))]
    public class ParameterAccessResult
    {
        protected ParameterAccessResult()
        {

        }

        [DataMember]
        public bool IsSucceed { get; set; }

        [DataMember]
        public DataAccessErrorInfo ErrorInfo { get; set; }
    }
}
