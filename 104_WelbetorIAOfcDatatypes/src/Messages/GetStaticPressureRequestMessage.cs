using System.Runtime.Serialization;

namespace Welbetor.IA.Ofc.Datatypes.Messages
{
    /// <summary>
    /// The GetStaticPressureRequestMessage.
    /// </summary>
    [DataContract]
    public class GetStaticPressureRequestMessage : OfcRequestMessage
    {
        /// <summary>
        /// GetStaticPressureRequestMessage Constructor.
        /// </summary>
        public GetStaticPressureRequestMessage()
        {
        }
    }
}
