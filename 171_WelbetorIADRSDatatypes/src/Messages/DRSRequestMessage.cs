/*
 * Declares the abstract base type for DRS request messages, carrying a RequestId that only derived
 * types can assign. It also registers each concrete request type with data-contract serialization.
 */
using Welbetor.IA.AdvanceFunction.UI.DataTypes;
using System.Runtime.Serialization;


namespace Welbetor.IA.DRS.Datatypes.Messages
{
    /// <summary>
    /// Each KnownType lets DataContractSerializer accept that subclass where the declared type is
    /// this base; a new request type needs its own entry here.
    /// </summary>
    [DataContract]
    [KnownType(typeof(TankCalculationRequestMessage))]
    [KnownType(typeof(UIParametersWriteRequestMessage))]
    [KnownType(typeof(TankCheckRequestMessage))]
    [KnownType(typeof(GetDtmOnlineStateRequestMessage))]
    [KnownType(typeof(TankResultsReadRequestMessage))]
    [KnownType(typeof(TankResultsWriteRequestMessage))]
    [KnownType(typeof(UIParametersReadRequestMessage))]
    [KnownType(typeof(TankCalculateVolumeRequestMessage))]

    /// <summary>
    /// This is the DRSRequestMessage class.
    /// </summary>
    public abstract class DRSRequestMessage : AdvanceFunctionRequestMessage
    {
        /// <summary>
        /// Gets the request identifier.
        /// </summary>
        /// <value>
        /// The request identifier.
        /// </value>
        [System.Runtime.Serialization.DataMember]
        public string RequestId { get;  protected set; }
    }
}
