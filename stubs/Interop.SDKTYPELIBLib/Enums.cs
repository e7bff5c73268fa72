// Stands in for the SDKTYPELIBLib COM type library: its enums. Names that the modules use for one meaning
// (several module generations name the same value differently) share one value.
namespace SDKTYPELIBLib
{
    /// <summary>State of an asynchronous request; the host sets it on the status object it was given.</summary>
    /// <remarks>
    /// The host gives a request one of three outcomes, which the module generations name differently: exclusive
    /// access granted (STATUS_TRACTION_START, sdEXCLRequest, enumSDKAsyncStatus_ExclusiveCommOK), transaction
    /// finished with its reply (STATUS_TRACTION_END, sdCMDRequest, enumSDKAsyncStatus_TransFinished) and
    /// transaction failed without a reply (STATUS_SENDMSG_TIMEOUT, sdVariableMemReturn_Err,
    /// enumSDKAsyncStatus_TransError).
    /// </remarks>
    public enum enumSDKAsyncStatus
    {
        SDKASTAT_ACTIVE = 0,
        STATUS_TRACTION_START = 1,
        STATUS_TRACTION_END = 2,
        STATUS_AC_MODEMBUSY = 3,
        STATUS_SENDMSG_TIMEOUT = 4,
        sdCMDRequest = STATUS_TRACTION_END,
        sdEXCLRequest = STATUS_TRACTION_START,
        sdVariableMemRequest = 7,
        sdVariableMemReturn_Err = STATUS_SENDMSG_TIMEOUT,
        enumSDKAsyncStatus_Transacting = 9,
        enumSDKAsyncStatus_TransFinished = STATUS_TRACTION_END,
        enumSDKAsyncStatus_TransError = STATUS_SENDMSG_TIMEOUT,
        enumSDKAsyncStatus_ExclusiveCommOK = STATUS_TRACTION_START,
    }

    /// <summary>Connection state of the bus that the host reports to a module.</summary>
    public enum enumSDKConnectionState
    {
        SDKCS_DISCONNECTED = 0,
        connectionEstablished = 1,
        enumSDK_CONNECTED = connectionEstablished,
    }

    /// <summary>A module's answer when the host asks whether it may disconnect or destroy it.</summary>
    public enum enumSDKQueryDisconnectResult
    {
        SDKDR_IMMEDIATE = 0,
        enumSDK_QD_RESULT_CAN_DISCONNECT = SDKDR_IMMEDIATE,
        queryDisconnectResultOK = SDKDR_IMMEDIATE,
        emQD_NoMessageBox = SDKDR_IMMEDIATE,
    }

    /// <summary>Which data set of the host an object id is looked up in.</summary>
    public enum enumSDKAccessType
    {
        ID_SDKACCESS_IGW = 0,
        enumSDKAccessType_Device = 1,
        enSDKAccessNative = 2,
        SDKReading_Writeing = 3,
        enumSDK_ACCESS_WRITE = 4,
        SDKAT_LABEL = 5,
    }

    /// <summary>
    /// Standard attributes of a DD object that an observer can watch; the module displays get these numbers as
    /// the observed item (1 data, 3 unit, 4 status, 5 validity, 10 download, 11 label). The values stay below 256.
    /// </summary>
    public enum enumSDKStdAttributeObserver
    {
        ID_STD_ATTRIB_VALUE = 1,
        enumSDK_ATTR_OBSERVER_VALUE = ID_STD_ATTRIB_VALUE,
        SDKAO_INTEGER_VALUE = ID_STD_ATTRIB_VALUE,
        ID_STD_ATTRIB_GUIPROPS = 2,
        ID_STD_ATTRIB_SCALING = 3,
        ID_STD_ATTRIB_MEASTYP = 4,
        ID_STD_ATTRIB_VALIDITY = 5,
        ID_STD_ATTRIB_RANGEINFO = 6,
        ID_STD_ATTRIB_ELEMDESC = 7,
        ID_STD_ATTRIB_MEMBERS = 8,
        ID_STD_ATTRIB_MEMBEXTENSION = 9,
        ID_STD_ATTRIB_DOWNLOAD = 10,
        ID_STD_ATTRIB_IDENTIFICATION = 11,
    }

    public enum enumSDKMessageBoxTypes
    {
        Information = 0,
        Warning = 1,
        SDKMB_warning = Warning,
        SDKMSGBOX_Warning = Warning,
        Error = 2,
    }

    public enum enumSDKMessageBoxButtonGroup
    {
        OK = 0,
        SDKMB_GroupOK = OK,
        SDKMSGBOX_OkCancel = 1,
    }

    public enum enumSDKMessageBoxButton
    {
        OK = 1,
        SDKMB_OK = OK,
        SDKMSGBTN_OK = OK,
        Cancel = 2,
    }
}
