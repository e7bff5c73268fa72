/*
 * Request carrying a serialized list of parameter strings; nothing here checks the list for null,
 * empty or duplicate entries.
 */
using System.Collections.Generic;

using System.Runtime.Serialization;

namespace Welbetor.IA.DRS.Service.Datatypes.Messages
{
    [DataContract]
    public class GetParameterValueRequestMessage : DRSServiceRequestMessage
    {
        [DataMember]
        public List<string> Parameters { get; set; }
    }
}
