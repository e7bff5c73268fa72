using System;
using System.Runtime.Serialization;

namespace Welbetor.IA.Device.AdvFunc.Datatypes.Parameters
{
    /// <summary>
    /// Define the data access error.
    /// </summary>
    [Serializable]
    [DataContract]
    public enum DataAccessError
    {
        /// <summary> No error. All parameters were received/set successfully. </summary>
        [EnumMember]
        Normal = 0,

        /// <summary> Communication error happens when trying to receive parameters </summary>
        [EnumMember]
        CommunicationError = 1,

        /// <summary> One or more received values are wrong. </summary>
        [EnumMember]
        ResponseDataError = 2,

        /// <summary> One or more sent values are wrong. </summary>
        [EnumMember]
        RequestDataError = 3,

        /// <summary> Got a response and the value is OK but the device can't set the values. </summary>
        [EnumMember]
        OperationFailed = 4,

        /// <summary> The parameter is unknown to the device or the command is not supported. </summary>
        [EnumMember]
        NotSupported = 5,

        /// <summary> The device rejected the address of the parameter. </summary>
        [EnumMember]
        InvalidAddress = 6,

        /// <summary> No command is defined for the parameter. </summary>
        [EnumMember]
        InvalidParameter = 7,

        /// <summary> Other names of the values above used by the callers. </summary>
        [EnumMember]
        Success = Normal,
        [EnumMember]
        OK = Normal,
        [EnumMember]
        NW = CommunicationError,
        [EnumMember]
        DeviceDataAccessFail = OperationFailed,
        [EnumMember]
        InvalidFormat = InvalidParameter,
        [EnumMember]
        DeviceError = ResponseDataError,
        [EnumMember]
        FormatError = RequestDataError,
        [EnumMember]
        APPLICATION_ACCESS_ERROR = OperationFailed,
        [EnumMember]
        None = Normal,
        [EnumMember]
        NoError = Normal,
        [EnumMember]
        COMM_ERROR = CommunicationError,
        [EnumMember]
        MalformedResponse = ResponseDataError,
        [EnumMember]
        DisplayData = ResponseDataError,
        [EnumMember]
        Value = RequestDataError,
        [EnumMember]
        INTERNAL_ERROR = RequestDataError,
        [EnumMember]
        COMMUNICATION_ERROR = CommunicationError,
        [EnumMember]
        CommLayerDisconnectedError = CommunicationError,
        [EnumMember]
        CONFIGURATION_ERROR = InvalidParameter
    }
}
