// Stands in for the SDKTYPELIBLib COM type library: the interfaces between the host frame and its modules.
// The host implements the manager, data-set, observer and communication-server side; a module implements
// ISDKModule and receives observer updates, communication events and asynchronous status through its side.
namespace SDKTYPELIBLib
{
    /// <summary>Status object of an asynchronous request: the module gives it, the host writes into it.</summary>
    public interface ISDKAsyncStatus
    {
        enumSDKAsyncStatus Status { get; set; }
        string ErrorInformation { get; set; }
        object OwnerData { get; set; }
        object Result { get; set; }
        object WorkerData { get; set; }
    }

    /// <summary>A module that the host loads, initialises and queries.</summary>
    public interface ISDKModule
    {
        void Initialize(string moduleID, int lFunctionId, string bstrInitialization, ISDKManager pSDKManager);
        void Disconnect();
        object GetModuleKey();
        object GetPersistentData();
        void LockGUI();
        void OnConnectionStatusChange(string BusID, enumSDKConnectionState iStatus);
        bool OnFdtPrint(ref string xmlDocument);
        bool OnIdle(int lCount);
        void OnLanguageIDChange(string bstrNewLanguageID);
        enumSDKQueryDisconnectResult QueryDestroyModule(string moduleID);
        enumSDKQueryDisconnectResult QueryDisconnect();
        void SetPersistentData(object varData);
        void UnlockGUI();
        bool OnPrint(ref object PrintData, int lType);
    }

    /// <summary>The module side of a communication server: told of exclusive access and of the server's release.</summary>
    public interface ISDKCommClient
    {
        void OnExclusivePing(bool bAlive);
        void PrepareToReleaseCommServer();
        void ReleaseCommServer();
    }

    /// <summary>The host's communication server that sends HART commands for a module.</summary>
    public interface ISDKCommServer
    {
        void Attach(ISDKCommClient pClient);
        void Detach();
        void RequestExclusive(ISDKAsyncStatus pStatus);
        void ReleaseExclusive();
        void AsynchronousTransaction(ISDKAsyncStatus pStatus, ISDKHProtocol pProtocol);
    }

    /// <summary>One HART transaction: command and request data in, reply data, status and error code out.</summary>
    public interface ISDKHProtocol
    {
        int Command { get; set; }
        object RequestData { get; set; }
        object ReplyData { get; set; }
        int Status { get; set; }
        object ErrorCode { get; set; }
    }

    /// <summary>Id of a DD object in one data set of the host.</summary>
    public interface ISDKDDObjectID
    {
        int ID { get; }
    }

    /// <summary>Callback of an attribute observer: the handle given to Attach and the attribute's new value.</summary>
    public interface ISDKObserverCallback
    {
        void Update(int hObserver, object varNewValue);
    }

    /// <summary>Observer of one attribute of a DD object.</summary>
    public interface ISDKObserver
    {
        /// <summary>Registers the callback under the handle; returns the handle to enable.</summary>
        int Attach(int hObserver, ISDKObserverCallback pCallback);
        void Detach(int hObserver);
        void Enable(int hObserver);
        void Disable(int hObserver);
    }

    /// <summary>Observer of a DD object; hands out the observers of its standard attributes.</summary>
    public interface ISDKObjectObserver
    {
        ISDKObserver GetStdAttributeObserver(enumSDKStdAttributeObserver attr);
    }

    /// <summary>Menu processing of the DD: how a module writes a value through a menu of the device.</summary>
    public interface ISDKDDProcessing
    {
        void StartMenu(ISDKDDObjectID menuID, ISDKAsyncStatus pStatus);
        void EnterMenuObject(ISDKDDObjectID menuID, ISDKDDObjectID objectID, ISDKAsyncStatus pStatus);
        void ExecuteMenuObject(ISDKDDObjectID menuID, ISDKDDObjectID objectID, object varValue, ISDKAsyncStatus pStatus);
        void ExitMenuObject(ISDKDDObjectID menuID, ISDKDDObjectID objectID, ISDKAsyncStatus pStatus);
        void ExitMenu(ISDKDDObjectID menuID, ISDKAsyncStatus pStatus);
    }

    /// <summary>Facts about the device description the module runs for.</summary>
    public interface ISDKDDInformation
    {
        /// <summary>Folder of the module's configuration files.</summary>
        string DataPath { get; }
        int DeviceID { get; }
    }

    /// <summary>The host's manager handed to a module in Initialize.</summary>
    public interface ISDKManager
    {
        ISDKDDObjectID GetObjectID(enumSDKAccessType accessType, string name);
        ISDKObjectObserver GetObjectObserver(ISDKDDObjectID objectID);
        ISDKCommServer CreateCommunicationObject();
        ISDKDDProcessing DDProcessing { get; }
        ISDKDDInformation DDInformation { get; }
    }

    /// <summary>User interaction of the host; its manager implements it as well.</summary>
    public interface ISDKUserInteraction
    {
        bool PrivateDialogEnabled();
        enumSDKMessageBoxButton MessageBox(string moduleID, string text, enumSDKMessageBoxTypes type,
            enumSDKMessageBoxButtonGroup buttons, enumSDKMessageBoxButton defaultButton);
    }
}
