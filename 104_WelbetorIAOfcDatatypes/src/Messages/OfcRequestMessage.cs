/*
 * Abstract base of the request messages sent with data contract serialization. The KnownType list
 * lets the serializer handle a derived request passed as this base type. Most derived constructors
 * set RequestId to a fixed string naming the request; GetProtocolRequestMessage and
 * GetStaticPressureRequestMessage set none, so their RequestId stays null.
 */
using Welbetor.IA.Ofc.Datatypes.MessageInfos;
using System.Runtime.Serialization;

namespace Welbetor.IA.Ofc.Datatypes.Messages
{
    /// <summary>
    /// The OfcRequestMessage.
    /// </summary>
    [DataContract]
    [KnownType(typeof(CancelSimulationRequestMessage))]
    [KnownType(typeof(GetAbsoluteRequestMessage))]
    [KnownType(typeof(OpenSimulationRequestMessage))]
    [KnownType(typeof(CloseSimulationRequestMessage))]
    [KnownType(typeof(GetCloseSimulationUnitsRequestMessage))]
    [KnownType(typeof(GetCurrentUnitsRequestMessage))]
    [KnownType(typeof(GetProtocolRequestMessage))]
    [KnownType(typeof(GetSensorOutputRequestMessage))]
    [KnownType(typeof(GetUnitsRequestMessage))]
    [KnownType(typeof(GetSimulatedOutputRequestMessage))]
    [KnownType(typeof(GetSimulatedOutputRequestMessage3))]
    [KnownType(typeof(GetStaticPressureRequestMessage))]
    public abstract class OfcRequestMessage
    {
        /// <summary>
        /// Gets RequestId value.
        /// </summary>
        [DataMember]
        public string RequestId
        {
            get;
            // Protected, so only derived classes assign the id; the data contract serializer still
            // fills it in on deserialization.
            protected set;
        }

        /// <summary>
        /// OfcRequestMessage Constructor.
        /// </summary>
        protected OfcRequestMessage()
        {
        }
    }
}
