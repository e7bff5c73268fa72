using System.Runtime.Serialization;
using Welbetor.IA.Ofc.Datatypes.MessageInfos;

namespace Welbetor.IA.Ofc.Datatypes.Messages
{
    /// <summary>
    /// The GetSensorOutputRequestMessage.
    /// </summary>
    [DataContract]
    public class GetSensorOutputRequestMessage : OfcRequestMessage
    {
        /// <summary>
        /// Initializes a new instance of the GetSensorOutputRequestMessage class.
        /// </summary>
        public GetSensorOutputRequestMessage()
        {
            // Fixed command id for reading live sensor values.
            this.RequestId = "READ_SENSOR_OUTPUTS";
        }
    }
}
