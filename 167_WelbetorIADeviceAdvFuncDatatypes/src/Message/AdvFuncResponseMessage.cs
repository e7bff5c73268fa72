/*
 * Base type for the response messages in this set: it carries the request identifier, a success
 * flag and optional error details, all serialized as data members.
 */
using System.Net.Sockets;
using System.Runtime.Serialization;

using Welbetor.IA.Device.AdvFunc.Datatypes.Parameters;

namespace Welbetor.IA.Device.AdvFunc.Datatypes.Message
{
    /// <summary>
    /// Lists each derived response type, plus ParameterAccessError for the ErrorInfo member, so the
    /// data contract serializer can resolve them through this base type.
    /// </summary>
    [DataContract]
    [KnownType(typeof(AdvFuncResponseMessage))]
    [KnownType(typeof(ReadParameterResponseMessage))]
    [KnownType(typeof(WriteParameterResponseMessage))]
    [KnownType(typeof(SaveToDatasetResponseMessage))]
    [KnownType(typeof(GetDeviceInfoFromDeviceResponseMessage))]
    [KnownType(typeof(GetDtmRuntimeInfoResponseMessage))]
    [KnownType(typeof(GetOnlineStateResponseMessage))]
    [KnownType(typeof(ActivateResponseMessage))]
    [KnownType(typeof(LoadFromDatasetResponseMessage))]    
    [KnownType(typeof(EnterServiceModeResponseMessage))]
    [KnownType(typeof(LeaveServiceModeResponseMessage))]
    [KnownType(typeof(ReadWriteProtectResponseMessage))]
    [KnownType(typeof(SetWriteProtectResponseMessage))]
    [KnownType(typeof(ReleaseWriteProtectResponseMessage))]
    [KnownType(typeof(ReadUserRoleResponseMessage))]
    [KnownType(typeof(WriteUserRoleResponseMessage))]
    [KnownType(typeof(GetConfigInformationResponseMessage))]
    [KnownType(typeof(ParameterAccessError))]
    public abstract class AdvFuncResponseMessage : Welbetor.IA.AdvanceFunction.UI.DataTypes.AdvanceFunctionResponseMessage
    {
        /// <summary>
        /// Only derived classes can assign the identifier, while ErrorInfo and IsSucceed are
        /// publicly settable.
        /// </summary>
        [DataMember]
        public string RequestId { get; protected set; }          

        [DataMember]
        public ParameterAccessError ErrorInfo { get; set; }

        [DataMember]
        public bool IsSucceed { get; set; }
    }
}
