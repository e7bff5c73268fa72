using System.Runtime.Serialization;

namespace Welbetor.IA.Ofc.Datatypes.Messages
{
    /// <summary>
    /// The OfcResponseMessage.
    /// </summary>
    [DataContract]
    [KnownType(typeof(CancelSimulationResponseMessage))]
    [KnownType(typeof(GetProtocolResponseMessage))]
    [KnownType(typeof(GetStaticPressureResponseMessage))]
    [KnownType(typeof(CloseSimulationResponseMessage))]
    [KnownType(typeof(GetCurrentUnitsResponseMessage))]
    [KnownType(typeof(GetAbsoluteResponseMessage))]
    [KnownType(typeof(OpenSimulationResponseMessage))]
    [KnownType(typeof(GetCloseSimulationUnitsResponseMessage))]
    [KnownType(typeof(GetSimulatedOutputResponseMessage))]
    [KnownType(typeof(GetSensorOutputResponseMessage))]
    [KnownType(typeof(GetUnitsResponseMessage))]
    public abstract class OfcResponseMessage
    {
        /// <summary>
        /// OfcResponseMessage Constructor.
        /// </summary>
        protected OfcResponseMessage()
        {
        }
    }
}
