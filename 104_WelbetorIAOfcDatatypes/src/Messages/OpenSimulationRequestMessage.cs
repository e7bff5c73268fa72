using System.Runtime.Serialization;
using Welbetor.IA.Ofc.Datatypes.MessageInfos;

namespace Welbetor.IA.Ofc.Datatypes.Messages
{
    /// <summary>
    /// The open simulation request message.
    /// </summary>
    [DataContract]
    [KnownType(typeof(SimulateInformation))]
    public class OpenSimulationRequestMessage : OfcRequestMessage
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
        /// Initializes a new instance of the OpenSimulationRequestMessage class.
        /// </summary>
        public OpenSimulationRequestMessage()
        {
            // Fixed command id; SimulateInfo must be set separately before sending.
            this.RequestId = "OPEN_SIMULATION";
        }
    }
}
