/*
 * Response contract carrying one list of ReadParameterResponseInfo entries.
 */
using System.Collections.Generic;
using System.Runtime.Serialization;

using Welbetor.IA.Device.AdvFunc.Datatypes.Parameters;

namespace Welbetor.IA.Device.AdvFunc.Datatypes.Message
{
    [DataContract]
    [KnownType(typeof(ReadParameterResponseInfo))]
    public class ReadParameterResponseMessage : AdvFuncResponseMessage
    {
        /// <summary>
        /// Null until the responder assigns it, and an empty list serializes differently from a
        /// null one.
        /// </summary>
        [DataMember]
        public List<ReadParameterResponseInfo> Responses { get; set;  }

    }
}
