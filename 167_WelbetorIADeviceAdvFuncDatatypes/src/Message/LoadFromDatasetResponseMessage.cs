/*
 * Response contract returning a list of LoadFromDatasetResponseInfo entries.
 */
using System.Collections.Generic;
using System.Runtime.Serialization;

using Welbetor.IA.Device.AdvFunc.Datatypes.Parameters;
using Welbetor.IA.Dtm.AdvanceFunction.DataTypes;

namespace Welbetor.IA.Device.AdvFunc.Datatypes.Message
{
    /// <summary>
    /// DataValue and LoadFromDatasetResponseInfo are registered as known types so the data contract
    /// serializer can handle them.
    /// </summary>
    [DataContract]
    [KnownType(typeof(DataValue))]
    [KnownType(typeof(LoadFromDatasetResponseInfo))]
    public class LoadFromDatasetResponseMessage : AdvFuncResponseMessage
    {
        /// <summary>
        /// Null until assigned; an empty list and a null list serialize differently.
        /// </summary>
        [DataMember]
        public List<LoadFromDatasetResponseInfo> Responses { get; set;  }

    }
}
