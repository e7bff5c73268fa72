/*
 * Result of saving one parameter to a dataset, adding a symbol identifier to the inherited
 * identifier and error details.
 */
using System.Runtime.Serialization;

using Welbetor.IA.Dtm.AdvanceFunction.DataTypes;

namespace Welbetor.IA.Device.AdvFunc.Datatypes.Parameters
{
    [DataContract]
    public class SaveToDatasetResponseInfo : ParameterAccessResponseInfo
    {
        [DataMember]
        public string SymbolId { get; set; }
    }
}
