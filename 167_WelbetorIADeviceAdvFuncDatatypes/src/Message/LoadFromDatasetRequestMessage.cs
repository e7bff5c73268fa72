/*
 * Request contract listing parameter identifiers as strings; the list keeps caller order and
 * allows duplicates.
 */
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace Welbetor.IA.Device.AdvFunc.Datatypes.Message
{
    [DataContract]
    public class LoadFromDatasetRequestMessage : AdvFuncRequestMessage
    {
        [DataMember]
        public List<string> Parameters { get; set; }
    }
}
