using System.Runtime.Serialization;
using Welbetor.IA.Ofc.Datatypes.MessageInfos;

namespace Welbetor.IA.Ofc.Datatypes.Messages
{
    /// <summary>
    /// The GetSimulatedOutputRequestMessage.
    /// </summary>
    [DataContract]
    public class GetSimulatedOutputRequestMessage : OfcRequestMessage
    {
        /// <summary>
        /// Initializes a new instance of the GetSimulatedOutputRequestMessage class.
        /// </summary>
        public GetSimulatedOutputRequestMessage()
        {
            // Fixed command id; the reply is GetSimulatedOutputResponseMessage.
            this.RequestId = "READ_SIMULATED_OUTPUTS";
        }
    }
}
