using Welbetor.IA.Ofc.Datatypes.MessageInfos;
using System.Runtime.Serialization;
namespace Welbetor.IA.Ofc.Datatypes.Messages
{
    /// <summary>
    /// The GetUnitsRequestMessage.
    /// </summary>
    [DataContract]
    public class GetUnitsRequestMessage : OfcRequestMessage
    {
        /// <summary>
        /// Initializes a new instance of the GetUnitsRequestMessage class.
        /// </summary>
        public GetUnitsRequestMessage()
        {
            // Fixed command id; the reply is UnitInformation.
            this.RequestId = "READ_UNITS";
        }
    }
}
