using System.Runtime.Serialization;
using Welbetor.IA.Ofc.Datatypes.MessageInfos;

namespace Welbetor.IA.Ofc.Datatypes.Messages
{
    /// <summary>
    /// The close simulation request message.
    /// </summary>
    [DataContract]
    [KnownType(typeof(SimulateInformation))]
    public class CloseSimulationRequestMessage : OfcRequestMessage
    {
        /// <summary>
        /// Gets or sets the simulation data.
        /// </summary>
        [DataMember]
        public SimulateInformation SimulateInfo
        {
            get;
            set;
        }

        /// <summary>
        /// The OfcCloseSimulationRequestMessage.
        /// </summary>
        public CloseSimulationRequestMessage()
        {
            // Same command id as GetCloseSimulationUnitsRequestMessage.
            this.RequestId = "CLOSE_SIMULATION";
        }
    }
}
