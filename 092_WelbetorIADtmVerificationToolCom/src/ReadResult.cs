/*
 * Serializable read outcome that adds the DataValue read to the shared success flag and error
 * details.
 */
using System.Runtime.Serialization;
using Fdt.Dtm.DataAccess;
using Welbetor.IA.Dtm.AdvanceFunction.DataTypes;

namespace Welbetor.IA.Dtm.VerificationTool.Common
{
    [DataContract]
    [KnownType(typeof(DataValue))]
    public class ReadResult :ParameterAccessResult
    {
        [DataMember]
        public DataValue Value { get; set; }
    }
}
