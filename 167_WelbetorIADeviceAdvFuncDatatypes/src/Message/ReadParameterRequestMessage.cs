/*
 * Request contract naming parameters as a string list; order is kept and duplicates are not
 * filtered.
 */
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace Welbetor.IA.Device.AdvFunc.Datatypes.Message
{
    [DataContract]
    public class ReadParameterRequestMessage : AdvFuncRequestMessage
    {
        [DataMember]
        public List<string> Parameters { get; set; }
    }
}
