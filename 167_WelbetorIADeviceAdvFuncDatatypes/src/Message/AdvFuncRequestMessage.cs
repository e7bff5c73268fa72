/*
 * Base type for the request messages in this set, adding a serialized request identifier to the
 * inherited request base.
 */
using System.Net.Sockets;
using System.Runtime.Serialization;

namespace Welbetor.IA.Device.AdvFunc.Datatypes.Message
{
    /// <summary>
    /// The data contract serializer resolves a derived type received through this base only if that
    /// type is listed here, so a new request message class needs its own KnownType entry.
    /// </summary>
    [DataContract]
    [KnownType(typeof(AdvFuncRequestMessage))]
    [KnownType(typeof(ReadParameterRequestMessage))]
    [KnownType(typeof(WriteParameterRequestMessage))]
    [KnownType(typeof(SaveToDatasetRequestMessage))]
    [KnownType(typeof(GetDeviceInfoFromDeviceRequestMessage))]
    [KnownType(typeof(GetDtmRuntimeInfoRequestMessage))]
    [KnownType(typeof(GetOnlineStateRequestMessage))]
    [KnownType(typeof(ActivateRequestMessage))]
    [KnownType(typeof(LoadFromDatasetRequestMessage))]
    [KnownType(typeof(EnterServiceModeRequestMessage))]
    [KnownType(typeof(LeaveServiceModeRequestMessage))]
    [KnownType(typeof(ReadWriteProtectRequestMessage))]
    [KnownType(typeof(SetWriteProtectRequestMessage))]
    [KnownType(typeof(ReleaseWriteProtectRequestMessage))]
    [KnownType(typeof(ReadUserRoleRequestMessage))]
    [KnownType(typeof(WriteUserRoleRequestMessage))]
    [KnownType(typeof(GetConfigInformationRequestMessage))]
    public abstract class AdvFuncRequestMessage : Welbetor.IA.AdvanceFunction.UI.DataTypes.AdvanceFunctionRequestMessage
    {
        /// <summary>
        /// Only derived classes can assign the identifier.
        /// </summary>
        [DataMember]
        public string RequestId { get; protected set; }
    }
}
