using System.Runtime.Serialization;
using Welbetor.IA.Ofc.Datatypes.MessageInfos;

namespace Welbetor.IA.Ofc.Datatypes.Messages
{
    /// <summary>
    /// The cancel simulation request message.
    /// </summary>
    [DataContract]
    [KnownType(typeof(SimulateInformation))]
    public class CancelSimulationRequestMessage : OfcRequestMessage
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
        /// Initializes a new instance of the CancelSimulationRequestMessage class.
        /// </summary>
        public CancelSimulationRequestMessage()
        {
            this.RequestId = "CANCEL_SIMULATION";
        }
    }
}
