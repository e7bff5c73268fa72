using Welbetor.IA.Ofc.Datatypes.MessageInfos;
using System.Runtime.Serialization;
namespace Welbetor.IA.Ofc.Datatypes.Messages
{
    /// <summary>
    /// The GetCloseSimulationUnitsRequestMessage.
    /// </summary>
    [DataContract]
    public class GetCloseSimulationUnitsRequestMessage : OfcRequestMessage
    {
        /// <summary>
        /// Initializes a new instance of the GetCloseSimulationUnitsRequestMessage class.
        /// </summary>
        public GetCloseSimulationUnitsRequestMessage()
        {
            // Uses the same command string as CloseSimulationRequestMessage, so the id alone
            // cannot tell the two apart.
            this.RequestId = "CLOSE_SIMULATION";
        }
    }
}
