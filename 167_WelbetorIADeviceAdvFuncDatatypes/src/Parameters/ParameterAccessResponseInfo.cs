/*
 * Base result for one parameter access: an identifier plus error details, which the derived result
 * types extend.
 */
using System.Runtime.Serialization;

namespace Welbetor.IA.Device.AdvFunc.Datatypes.Parameters
{
    [DataContract]    
    public class ParameterAccessResponseInfo
    {
        [DataMember]
        public string Id { get; set; }

        [DataMember]
        public ParameterAccessError ErrorInfo { get; set; }
    }
}
