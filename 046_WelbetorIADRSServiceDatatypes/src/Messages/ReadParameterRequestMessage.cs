/*
 * Request carrying a serialized list of parameter strings. It has the same shape as
 * GetParameterValueRequestMessage but is a distinct contract type.
 */
using System.Collections.Generic;

using System.Runtime.Serialization;

namespace Welbetor.IA.DRS.Service.Datatypes.Messages
{
    [DataContract]
    public class ReadParameterRequestMessage : DRSServiceRequestMessage
    {
        [DataMember]
        public List<string> Parameters { get; set; }
    }
}
