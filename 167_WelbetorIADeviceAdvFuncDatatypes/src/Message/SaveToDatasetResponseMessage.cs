/*
 * Response contract carrying a list of SaveToDatasetResponseInfo entries.
 */
using System.Collections.Generic;
using System.Runtime.Serialization;

using Welbetor.IA.Device.AdvFunc.Datatypes.Parameters;

namespace Welbetor.IA.Device.AdvFunc.Datatypes.Message
{
    [DataContract]
    [KnownType(typeof(SaveToDatasetResponseInfo))]
    public class SaveToDatasetResponseMessage : AdvFuncResponseMessage
    {
        /// <summary>
        /// Null until assigned; the KnownType attribute on the class registers the entry type with
        /// the serializer.
        /// </summary>
        [DataMember]
        public List<SaveToDatasetResponseInfo> Responses { get; set;  }

    }
}
