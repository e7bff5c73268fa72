using Welbetor.IA.Ofc.Datatypes.MessageInfos;
using System.Runtime.Serialization;
namespace Welbetor.IA.Ofc.Datatypes.Messages
{
    /// <summary>
    /// The GetAbsoluteRequestMessage.
    /// </summary>
    [DataContract]
    public class GetAbsoluteRequestMessage : OfcRequestMessage
    {
        /// <summary>
        /// Initializes a new instance of the GetAbsoluteRequestMessage class.
        /// </summary>
        public GetAbsoluteRequestMessage()
        {
            // Fixed command id; the reply is GetAbsoluteResponseMessage.
            this.RequestId = "READ_ABSOLUTE_PRESSURE";
        }
    }
}
