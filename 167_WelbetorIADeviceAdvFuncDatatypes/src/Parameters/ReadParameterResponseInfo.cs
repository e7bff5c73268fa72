/*
 * Result of reading one parameter, adding the value that was read to the inherited identifier and
 * error details.
 */
using System.Runtime.Serialization;

using Welbetor.IA.Dtm.AdvanceFunction.DataTypes;

namespace Welbetor.IA.Device.AdvFunc.Datatypes.Parameters
{
    [DataContract]
    public class ReadParameterResponseInfo : ParameterAccessResponseInfo
    {
        [DataMember]
        public DataValue Value { get; set; }
    }
}
