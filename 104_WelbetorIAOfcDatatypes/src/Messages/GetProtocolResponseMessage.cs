using System.Linq;
using System.Runtime.Serialization;

namespace Welbetor.IA.Ofc.Datatypes.Messages
{
    /// <summary>
    /// Response message from the GetProtocolRequest.
    /// </summary>
    [DataContract]
    [KnownType(typeof(ProtocolType))]
    public class GetProtocolResponseMessage : OfcResponseMessage
    {
        /// <summary>
        /// Gets or sets the target protocol.
        /// </summary>
        [DataMember]
        public ProtocolType TargetProtocol
        {
            get;
            set;
        }
    }
}
