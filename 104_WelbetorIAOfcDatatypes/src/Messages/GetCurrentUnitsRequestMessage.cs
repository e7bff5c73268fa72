using Welbetor.IA.Ofc.Datatypes.MessageInfos;
using System.Runtime.Serialization;
namespace Welbetor.IA.Ofc.Datatypes.Messages
{
    /// <summary>
    /// The GetCurrentUnitsRequestMessage.
    /// </summary>
    [DataContract]
    public class GetCurrentUnitsRequestMessage : OfcRequestMessage
    {
        /// <summary>
        /// Initializes a new instance of the GetCurrentUnitsRequestMessage class.
        /// </summary>
        public GetCurrentUnitsRequestMessage()
        {
            // Fixed command id; the reply is GetCurrentUnitsResponseMessage.
            this.RequestId = "READ_CURRENT_UNITS_VALUE";
        }
    }
}
