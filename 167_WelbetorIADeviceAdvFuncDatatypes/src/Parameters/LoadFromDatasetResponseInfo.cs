/*
 * Per-parameter result of loading from a dataset: adds a symbol identifier and the loaded
 * DataValue to the inherited identifier and error details.
 */
using System.Runtime.Serialization;

using Welbetor.IA.Dtm.AdvanceFunction.DataTypes;

namespace Welbetor.IA.Device.AdvFunc.Datatypes.Parameters
{
    [DataContract]
    public class LoadFromDatasetResponseInfo : ParameterAccessResponseInfo
    {
        [DataMember]
        public string SymbolId { get; set; }

        [DataMember]
        public DataValue Value { get; set; }              
    }
}
