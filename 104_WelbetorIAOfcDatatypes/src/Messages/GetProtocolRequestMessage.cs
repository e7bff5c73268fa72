using System.Runtime.Serialization;

namespace Welbetor.IA.Ofc.Datatypes.Messages
{
    /// <summary>
    /// The GetProtocolRequestMessage.
    /// </summary>
    [DataContract]
    public class GetProtocolRequestMessage : OfcRequestMessage
    {
        /// <summary>
        /// GetProtocolRequestMessage Constructor.
        /// </summary>
        public GetProtocolRequestMessage()
        { 
        }
    }
}
