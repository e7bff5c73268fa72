/*
 * A serializable request message whose constructor presets its request identifier to a fixed
 * string.
 */
using System.Runtime.Serialization;

namespace Welbetor.IA.Ofc.Datatypes.Messages
{
    [DataContract]
    public class GetSimulatedOutputRequestMessage3 : OfcRequestMessage
    {
        public GetSimulatedOutputRequestMessage3()
        {
            // Set here, so every new instance starts with this identifier.
            RequestId = "READ_SIMULATED_OUTPUTS_3";
        }
    }
}
