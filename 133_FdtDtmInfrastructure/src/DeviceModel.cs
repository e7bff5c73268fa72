using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.Serialization;
using System.IO;
using Fdt.Communication.Hart;
using Fdt.Datatypes;
using Fdt.Dtm.AccessControl;
using Fdt.Dtm.CommonComponent.Contract;
using Fdt.Dtm.CommonComponent.Contract.Configuration;
using Fdt.Dtm.CommonComponent.Contract.DtmOperations;
using Fdt.Dtm.CommonComponent.Contract.Topology;
using Fdt.Dtm.CommonComponent.Contract.UserInterface;
using Fdt.Dtm.CommonComponent.Infrastructure.DtmOperations;
using Fdt.Dtm.DataAccess;
using Fdt.Dtm.Functions;
using Fdt.Dtm.Infrastructure.UserInterface.Messages;
using Fdt.Dtm.IO;
using Fdt.Dtm.Network;
using Fdt.Dtm.Network.Hart;
using Fdt.Dtm.ProcessImage;
using Fdt.Frame;
using Fdt.Hart;

namespace Fdt.Dtm.Infrastructure
{
    /// <summary>
    /// Represents the device model of the DTM.
    /// </summary>
    public abstract class DeviceModel : IDeviceModel, IUserInterfaceConnector, ICommandFunction, IDtmMessageConnector, Functions.IStaticFunction, IPorts
    {
        #region protected constants

        /// <summary>
        /// This text is shown for every progress step during Initialize.
        /// </summary>
        private const string InitializingDeviceModelProgressMessage = "Initializing Device Model...";

        /// <summary>Indicates that no connection is established.</summary>
        /// <remarks>
        /// The UI module of HartManagerDtm compares this constant therefore it must be not translatable.
        /// The DTM can replace this constant in its implementation til he is sure that UI module works without comparing.
        /// </remarks>
        public const string ParametersNotAvailableNoConnection = "Parameters are available only if the DTM is online.";

        // demo
        private const int DemoConstVariableValue = 345;

        #endregion protected constants

        #region private members

        /// <summary>List of messages that DTM can handle from UI.</summary>
        private readonly List<Type> _KnownUiMessageTypes;

        /// <summary>List of messages that DTM can handle from other DTMs.</summary>
        private readonly List<Type> _KnownDtmMessageTypes;

        /// <summary>Functions of the DTM.</summary>
        private FunctionInfo _Functions = null;

        /// <summary>Running functions of the DTM.</summary>
        private readonly Dictionary<Guid, int> _RunningFunctions;

        /// <summary>Indicates whether device has to be in online mode for using online functions.</summary>
        private bool _UseOfOnlineFunctionAllowed;

        /// <summary>Error message that is send immediately to a UI if a function has been running and if the allowed state of the online functions changed.</summary>
        private string _UseOfOnlineFunctionAllowedErrorMessage;

        /// <summary>Indicates whether device type check fulfilled. May be changed only by real DTMs.</summary>
        protected DeviceTypeCheckResult _DevTypeChkResult;

        protected readonly NetworkDataContainer _NetworkDataContainer;

        //
        // Members for FDT default topology
        // Deprecated since FDT v1.2.
        // These members must be used only if this DTM is instantiated e.g. in a Gateway DTM context.
        //
        /// <summary>Dummy implementation of IInstanceData.</summary>
        private readonly IInstanceData _InstanceDataDummy;
        /// <summary>Dummy implementation of IDeviceData.</summary>
        private readonly IDeviceData _DeviceDataDummy;
        /// <summary>Dummy implementation of IReporing.</summary>
        protected IReporting _ReportingDummy;
        /// <summary>Dummy implementation of IHardwareInformation.</summary>
        private readonly IHardwareInformation _HardwareInformationDummy;
        /// <summary>Dummy implementation of IChildDtmEvents.</summary>
        private readonly IChildDtmEvents _ChildDtmEventsDummy;

        private DtmOperation _FrameProgressOperation;

        #endregion private members

        #region Constructor & Initialization

        /// <summary>
        /// Initializes a new instance of the DeviceModel class.
        /// </summary>
        protected DeviceModel()
        {
            // Stays null until Initialize assigns it through CreateFunctions. Methods that enable
            // or disable functions must not run before that.
            _Functions = null;
            _RunningFunctions = new Dictionary<Guid, int>();

            _UseOfOnlineFunctionAllowed = false;
            _UseOfOnlineFunctionAllowedErrorMessage = string.Empty;

            _NetworkDataContainer = new NetworkDataContainer(this);

            _InstanceDataDummy = new InstanceDataDummy();
            // DtmComponent is still null inside the constructor, so the dummy receives null here.
            _DeviceDataDummy = new DeviceDataDummy(DtmComponent); // DtmComponent is not yet set. At runtime value is updated.
            _ReportingDummy = new ReportingDummy(this);
            _HardwareInformationDummy = new HardwareInformationDummy(this);
            _ChildDtmEventsDummy = new ChildDtmEventsDummy();

            _KnownUiMessageTypes = new List<Type>();
            _KnownDtmMessageTypes = new List<Type>();

            // add default known messages
            AddKnownUiMessageType(typeof(ConnectRequestMessage));
            AddKnownUiMessageType(typeof(ConnectResponseMessage));
            AddKnownUiMessageType(typeof(CancelConnectRequestMessage));
            AddKnownUiMessageType(typeof(CancelConnectResponseMessage));
            AddKnownUiMessageType(typeof(ConnectionProgressEventMessage));
            AddKnownUiMessageType(typeof(DisconnectRequestMessage));
            AddKnownUiMessageType(typeof(DisconnectResponseMessage));
            AddKnownUiMessageType(typeof(UseOfOnlineFunctionAllowedMessage));
        }

        /// <summary>
        /// Initializes the DeviceModel.
        /// </summary>
        public virtual void Initialize(IDtmComponent dtmComponent, DatasetState datasetState, FdtList<ChangedTopologyNodes> newChildTopology, ProgressCallback progressCallback)
        {
            if (dtmComponent == null)
            {
                throw new ArgumentNullException("dtmComponent");
            }
            // Logger, Functions and every DtmComponent access depend on this assignment. Nothing
            // above it may log or touch DtmComponent.
            DtmComponent = dtmComponent;

            // Reading UserInfo here fails early if the component does not supply runtime
            // information.
            var dtmContext = dtmComponent.RuntimeInformation.UserInfo;
            //// other data is used only in HartManagerDTM !

            // initialize functions
            Logger.LogInfo(this, "Device model functions initialization...");
            progressCallback(new ProgressInfo(90) { Message = InitializingDeviceModelProgressMessage }, null);
            // Functions has to exist before the dataset is processed and before
            // DisableOnlineFunctions runs, because both paths dereference Functions.FunctionItems.
            // The setter also pushes the list to DtmComponent, so DtmComponent must already be
            // assigned.
            Functions = CreateFunctions();

            // initialize device model
            Logger.LogInfo(this, "Device model initialization started.");
            progressCallback(new ProgressInfo(0) { Message = InitializingDeviceModelProgressMessage }, null);

            // The controller is created before ProcessDataset and OnInitialize, so both can rely
            // on it. It is not connected yet.
            CommunicationController = CreateCommunicationController();

            Logger.LogInfo(this, "Process DTM dataset. DatasetState='{0}'.", datasetState);
            progressCallback(new ProgressInfo(5) { Message = InitializingDeviceModelProgressMessage }, null);
            ProcessDataset(datasetState);

            Logger.LogInfo(this, "Device model custom initialization...");
            progressCallback(new ProgressInfo(50) { Message = InitializingDeviceModelProgressMessage }, null);
            // Subclass initialization sees a dataset that is already loaded or created.
            OnInitialize(datasetState, newChildTopology);

            // default state of DTM arter initialization is "offline"
            DisableOnlineFunctions();

            // FDT default topology properties of this DTM:
            // Now the DTM component is available
            ((InstanceDataDummy)_InstanceDataDummy).SetDtmCommonComponent(dtmComponent);
            ((DeviceDataDummy)_DeviceDataDummy).SetDtmCommonComponent(dtmComponent);

            progressCallback(new ProgressInfo(100) { Message = InitializingDeviceModelProgressMessage }, null);
            Logger.LogInfo(this, "Device model is successfully initialized.");
        }

        #endregion Constructor & Initialization

        #region IDeviceModel interface implementation

        /// <summary>
        /// Releases resources of the DeviceModel.
        /// </summary>
        /// <param name="deleteInstance">Indicates whether the method was called from the DtmComponnet.Dispose method.</param>
        /// <param name="progress">Call back to indicate progress.</param>
        /// <param name="callback">Callback method.</param>
        /// <param name="asyncState">State object.</param>
        public IAsyncResult BeginRelease(bool deleteInstance, ProgressCallback progress, AsyncCallback callback, object asyncState)
        {
            // This work runs under the operation group "Release". Release() waits for all other
            // groups, so it does not wait for itself.
            var op = new DtmOperation("DeviceModel.Release", context => { this.Release(deleteInstance); }, callback, asyncState);
            DtmComponent.DtmOperation.Start("Release", op);
            return op;
        }

        /// <summary>
        /// Ends the DeviceModel release operation.
        /// </summary>
        /// <remarks>
        /// In case of failure, this method throws an exception.
        /// </remarks>
        /// <param name="asyncResult">Object identifier.</param>
        public void EndRelease(IAsyncResult asyncResult)
        {
            var op = (DtmOperation)asyncResult;
            try
            {
                // A cancelled release is not awaited.
                if (!op.IsCancelled)
                {
                    // Any exception from Wait is swallowed below, so EndRelease never reports a
                    // failed release.
                    op.Wait();
                }
            }
            catch (Exception)
            {
                // NOTE: No exception will be thrown
                //
                // Exceptions of "Release" are supressed due concept of this method and DTM development guideline.
                // When DTM isn't fully migrated to the new operation based concept, there are often differences between
                // calling Release manually from UI (supported by new DtmOperation concept) and releasing DTM on UI close.
                // In first case it's called in synchronized manner where callstack "survives" the call. In second
                // case (on UI close) the call may be finished asynchronously after UI is closed, e.g. in calls for
                // ProcessUiMessages which is nor tracked by new DtmOperationManager.
                // => to avoid "interesting" exceptions from not environment aware releasing calls, exceptions are
                // proactively supressed at their destination.
                // In real products overriden Release method must backup implementation (throw or save exception to
                // member variable) and Dispose must rethrow if exists.
            }
        }

        public IDeviceModelRoleAccess CreateDeviceModelRoleAccess(Guid roleId)
        {
            throw new System.NotImplementedException();
        }

        /// <summary>
        /// Gets the User Interface Connector object.
        /// </summary>
        public IUserInterfaceConnector UserInterfaceConnector
        {
            get { return this; }
        }

        public ICommandFunction CommandFunction
        {
            get { return this; }
        }

        public virtual IDeviceData DeviceData
        {
            get { return _DeviceDataDummy; } // UI is not running, no access to the DeviceCommunication DLL!!!
        }

        /// <summary>
        /// Gets the Communication Controller. The value is NULL if the device is an end device
        /// (or if the device type does not support communication).
        /// </summary>
        public ICommunicationController CommunicationController
        {
            get;
            private set;
        }

        /// <summary>
        /// The communication controller calls this method if it possible detected a (GUI) deadlock.
        /// </summary>
        public void PossibleDeadlockDetected(DtmDiagnosticInformation diagnosticInformation)
        {
        }

        public INetworkData NetworkData
        {
            get { return _NetworkDataContainer; }
        }

        /// <summary>
        /// Gets the Device Custom Configuration.
        /// </summary>
        public IDeviceCustomConfiguration DeviceCustomConfiguration
        {
            get { return null; }
        }

        /// <summary>
        /// Gets the Instance Custom Configuration.
        /// </summary>
        public IInstanceCustomConfiguration InstanceCustomConfiguration
        {
            get { return null; }
        }

        /// <summary>
        /// Gets the Instance Data.
        /// </summary>
        public virtual IInstanceData InstanceData
        {
            get { return _InstanceDataDummy; }
        }

        /// <summary>
        /// Gets the Process Data Image.
        /// </summary>
        public IProcessData ProcessData
        {
            get { return _ProcessData ?? (_ProcessData = new YProcessData(this)); }
        }

        private YProcessData _ProcessData;

        /// <summary>
        /// Gets the Process Image.
        /// </summary>
        public IProcessImage ProcessImage
        {
            get { return null; }
        }

        /// <summary>
        /// Gets the Network Info Validation.
        /// </summary>
        public INetworkInfoValidation NetworkInfoValidation
        {
            get { return null; }
        }

        /// <summary>
        /// Gets the Comparison.
        /// </summary>
        public IComparison Comparison
        {
            get { return null; }
        }

        /// <summary>
        /// Gets the reporting object.
        /// </summary>
        public IReporting Reporting
        {
            get { return _ReportingDummy; }
        }

        /// <summary>
        /// Gets the hardware information object.
        /// This value may be NULL if the hardware does not provide such type of information.
        /// </summary>
        public IHardwareInformation HardwareInformation
        {
            get { return _HardwareInformationDummy; }
        }

        #endregion

        #region IDtmMessageConnector Members

        /// <summary>
        /// Gets the DTM Message Connector object.
        /// </summary>
        public IDtmMessageConnector DtmMessageConnector
        {
            get { return this; }
        }

        /// <summary>
        /// Gets the Child DTM Events object.
        /// </summary>
        /// <remarks>This value may be NULL if the DTM does not support child devices.</remarks>
        public IChildDtmEvents ChildDtmEvents
        {
            get { return _ChildDtmEventsDummy; }
        }

        /// <summary>
        /// Gets the Communication Channel object of the child DTMs.
        /// </summary>
        /// <remarks>This value may be NULL if the DTM is an end device.</remarks>
        public abstract ChildCommunicationChannel ChildCommunicationChannel { get; }

        /// <summary>
        /// Gets the port information.
        /// </summary>
        public IPorts Ports
        {
            get { return this; }
        }

        #endregion // IDtmMessageConnector Members

        #region IUserInterfaceConnector members

        public IAsyncResult BeginCloseDeviceModelRoleAccess(Guid roleId, AsyncCallback callback, object asyncState)
        {
            throw new System.NotImplementedException();
        }

        public void EndCloseDeviceModelRoleAccess(IAsyncResult asyncResult)
        {
            throw new System.NotImplementedException();
        }

        public IAsyncResult BeginProcessMessages(IEnumerable<DtmRequestMessage> requestMessages, ProgressCallback<FdtList<DtmResponseMessage>> progressCallback, AsyncCallback callback, object asyncState)
        {
            // Requests are handled one after another in the given order, and there is exactly one
            // response per request. The list can contain null responses where no handler
            // recognised the message.
            var op =
                new DtmOperation<IEnumerable<DtmResponseMessage>>("DeviceModel.ProcessUiMessages",
                    (operation, cancellationToken) =>
                    {
                        // process all messages
                        var responseMessages = new List<DtmResponseMessage>();

                        foreach (var requestMessage in requestMessages)
                        {
                            // process messages
                            var responseMessage = ProcessDemoUiMessage(requestMessage, progressCallback, cancellationToken) ??
                                                  ProcessUiMessage(requestMessage, progressCallback, operation, cancellationToken);

                            // add new response message
                            responseMessages.Add(responseMessage);
                        }
                        
                        return responseMessages;
                    }, callback, asyncState);
            DtmComponent.DtmOperation.Start(op);
            return op;
        }

        public void CancelProcessMessages(IAsyncResult asyncResult)
        {
            // argument check
            if (asyncResult == null)
            {
                throw new ArgumentNullException("asyncResult");
            }

            var op = (DtmOperation<IEnumerable<DtmResponseMessage>>)asyncResult;
            op.Cancel();
        }

        public IEnumerable<DtmResponseMessage> EndProcessMessages(IAsyncResult asyncResult)
        {
            // argument check
            if (asyncResult == null)
            {
                throw new ArgumentNullException("asyncResult");
            }

            var op = (DtmOperation<IEnumerable<DtmResponseMessage>>)asyncResult;
            try
            {
                // GetResult rethrows a failure of the operation. The operation is disposed whether
                // or not that happens, so it must not be ended twice.
                return op.GetResult();
            }
            finally
            {
                op.Dispose();
            }
        }

        /// <summary>
        /// Registers the defined function to disable it.
        /// </summary>
        /// <param name="functionId">Identifier of function.</param>
        /// <param name="invokeId">Identifier of running function.</param>
        public virtual void RegisterUserInterface(int functionId, Guid invokeId)
        {
            // Dictionary.Add throws ArgumentException if this invokeId is already registered. In
            // that case the function is not disabled again, and no state message is sent.
            _RunningFunctions.Add(invokeId, functionId);
            DisableFunction(functionId);
            Logger.LogVerbose(this, "RegisterUserInterface FunctionId={0}, InvokeId={1}. RunningFunctions.Count={2}", functionId, invokeId, _RunningFunctions.Count);
            // The state message goes out only while at least one function is registered. Because
            // this runs after the Add, the UI that just registered receives the current online
            // state straight away.
            SendUseOfOnlineFunctionAllowedMessage();
        }

        /// <summary>
        /// Unregisters the reported running function to enable it.
        /// </summary>
        /// <param name="invokeId">Identifier of function.</param>
        public virtual void UnregisterUserInterface(Guid invokeId)
        {
            // The indexer throws KeyNotFoundException for an unknown invokeId, so unregistering
            // the same invocation twice fails. The function is enabled again even if another
            // invocation of the same functionId is still registered.
            int functionId = _RunningFunctions[invokeId];
            _RunningFunctions.Remove(invokeId);
            EnableFunction(functionId);
            Logger.LogVerbose(this, "UnregisterUserInterface InvokeId={0}. RunningFunctions.Count={1}", invokeId, _RunningFunctions.Count);
        }

        public IEnumerable<Type> KnownMessageTypes
        {
            get { return _KnownUiMessageTypes; }
        }
        #endregion // IUserInterfaceConnector members

        #region IDtmMesssageConnector Members

        IAsyncResult IDtmMessageConnector.BeginProcessMessages(IEnumerable<DtmRequestMessage> requestMessages, ProgressCallback<FdtList<DtmResponseMessage>> progressCallback, AsyncCallback callback, object asyncState)
        {
            var op =
                new DtmOperation<IEnumerable<DtmResponseMessage>>("DeviceModel.ProcessDtmMessages",
                    (operation, cancellationToken) =>
                    {
                        // process all messages
                        var responseMessages = new List<DtmResponseMessage>();

                        foreach (var requestMessage in requestMessages)
                        {
                            // process messages
                            var responseMessage = ProcessDtmMessage(requestMessage, progressCallback, operation, cancellationToken);

                            // add new response message
                            responseMessages.Add(responseMessage);
                        }
                        
                        return responseMessages;
                    }, callback, asyncState);
            DtmComponent.DtmOperation.Start(op);
            return op;
        }

        void IDtmMessageConnector.CancelProcessMessages(IAsyncResult asyncResult)
        {
            // argument check
            if (asyncResult == null)
            {
                throw new ArgumentNullException("asyncResult");
            }

            var op = (DtmOperation<IEnumerable<DtmResponseMessage>>)asyncResult;
            op.Cancel();
        }

        IEnumerable<DtmResponseMessage> IDtmMessageConnector.EndProcessMessages(IAsyncResult asyncResult)
        {
            // argument check
            if (asyncResult == null)
            {
                throw new ArgumentNullException("asyncResult");
            }

            var op = (DtmOperation<IEnumerable<DtmResponseMessage>>)asyncResult;
            try
            {
                // For DTM-to-DTM messages any failure is reported as a null result instead of an
                // exception. Callers must therefore treat null as failure.
                return op.GetResult();
            }
            catch (Exception)
            {
                // NOTE: No exception may be thrown
                return null;
            }
            finally
            {
                op.Dispose();
            }
        }

        IEnumerable<Type> IDtmMessageConnector.KnownMessageTypes
        {
            get { return _KnownDtmMessageTypes; }
        }

        #endregion IDtmMesssageConnector Members

        #region ICommandFunction interface implementation

        IAsyncResult ICommandFunction.BeginExecute(int functionId, FdtList<FunctionArgument> parameters, ProgressCallback progress, AsyncCallback callback, object asyncState)
        {
            var op = new DtmOperation<FunctionResult>("DeviceModel.ExecuteCommandFunction", (operation, cancellationToken) =>
            {
                Action<string, int> progressCallback = (message, percent) =>
                {
                    var progressInfo = new ProgressInfo(percent) { Message = message };
                    // The caller's progress delegate is invoked directly, with no null check. A
                    // null progress argument therefore throws on the first report.
                    progress(progressInfo, asyncState);
                };

                // A demo result takes precedence. The abstract ExecuteCommandFunction runs only
                // when the demo returns null.
                var result = ExecuteDemoCommandFunction(functionId, parameters, progressCallback, operation, cancellationToken) ??
                             ExecuteCommandFunction(functionId, parameters, progressCallback, operation, cancellationToken);
                // A null result is a contract violation and fails the operation. Implementations
                // without any work should return FunctionResult.Success.
                if (result == null)
                {
                    throw new FdtInvalidDataObjectException(string.Format("The command function id={0} has returned invalid result. The result is null.", functionId));
                }
                return result;
            }, callback, asyncState);
            DtmComponent.DtmOperation.Start(op);
            return op;
        }

        void ICommandFunction.CancelExecute(IAsyncResult asyncResult)
        {
            // argument check
            if (asyncResult == null)
            {
                throw new ArgumentNullException("asyncResult");
            }

            var op = (DtmOperation<FunctionResult>)asyncResult;
            op.Cancel();
        }

        FunctionResult ICommandFunction.EndExecute(IAsyncResult asyncResult)
        {
            // argument check
            if (asyncResult == null)
            {
                throw new ArgumentNullException("asyncResult");
            }

            var op = (DtmOperation<FunctionResult>)asyncResult;
            try
            {
                return op.GetResult();
            }
            finally
            {
                op.Dispose();
            }
        }

        #endregion ICommandFunction interface implementation

        #region Functions.IStaticFunction interface implementation

        /// <summary>
        /// Initializes the static function.
        /// </summary>
        /// <remarks>
        /// Do not use internally by the DTM.
        /// It is called from outside methods.
        /// </remarks>
        void Functions.IStaticFunction.Init(Guid staticFunctionTag, string dtmRootPath, ITrace trace, TraceEventType traceLevel)
        {
        }

        /// <summary>
        /// Releases resources of the DtmStaeticFunction.
        /// </summary>
        IAsyncResult Functions.IStaticFunction.BeginRelease(ProgressCallback progress, AsyncCallback callback, object asyncState)
        {
            // The caller's callback and state are passed on, so the caller is notified when this
            // release completes.
            var op = new DtmOperation("ReleaseStaticFunction", context => { /* do nothing */ }, callback, asyncState);
            DtmComponent.DtmOperation.Start(op);
            return op;
        }

        /// <summary>
        /// Executes static function.
        /// </summary>
        /// <remarks>
        /// Progress must contain Message string.
        /// </remarks>
        IAsyncResult Functions.IStaticFunction.BeginExecute(int functionId, FdtList<FunctionArgument> parameters, ProgressCallback progress, AsyncCallback callback, object asyncState)
        {
            var op = new DtmOperation<FunctionResult>("DeviceModel.ExecuteStaticFunction", (operation, cancellationToken) =>
            {
                Action<string, int> progressCallback = (message, percent) =>
                {
                    var progressInfo = new ProgressInfo(percent) { Message = message };
                    progress(progressInfo, asyncState);
                };

                // Same order as for command functions: the demo goes first, the abstract
                // implementation only when the demo returns null.
                var result = ExecuteDemoStaticFunction(functionId, parameters, progressCallback, operation, cancellationToken) ??
                             ExecuteStaticFunction(functionId, parameters, progressCallback, operation, cancellationToken);
                if (result == null)
                {
                    throw new FdtInvalidDataObjectException(string.Format("The static function id={0} has returned invalid result. The result is null.", functionId));
                }
                return result;
            }, callback, asyncState);
            DtmComponent.DtmOperation.Start(op);
            return op;
        }

        #region Methods inherited from the FdtOperation interface

        /// <summary>
        /// Cancels the Execute operation.
        /// </summary>
        /// <remarks>
        /// In a DTM, you should use the mechanism described on the Cancellation topic of the DtmOperation
        /// class documentation.
        /// </remarks>
        /// <param name="asyncResult">Identifier of the operation.</param>
        void Functions.IStaticFunction.CancelExecute(IAsyncResult asyncResult)
        {
            // argument check
            if (asyncResult == null)
            {
                throw new ArgumentNullException("asyncResult");
            }

            var op = (DtmOperation<FunctionResult>)asyncResult;
            op.Cancel();
        }

        /// <summary>
        /// Ends the Execute operation.
        /// </summary>
        /// <param name="asyncResult">Identifier of the operation.</param>
        /// <returns>The function result.</returns>
        FunctionResult Functions.IStaticFunction.EndExecute(IAsyncResult asyncResult)
        {
            // argument check
            if (asyncResult == null)
            {
                throw new ArgumentNullException("asyncResult");
            }

            var op = (DtmOperation<FunctionResult>)asyncResult;
            try
            {
                return op.GetResult();
            }
            finally
            {
                op.Dispose();
            }
        }
        #endregion // Methods inherited from the FdtOperation interface

        #endregion Functions.IStaticFunction interface implementation

        #region IPorts interface implementation

        public IAsyncResult BeginGetPortInfo(AsyncCallback callback, object asyncState)
        {
            // Note: do not store op in a member. This can lead to multiple access from callee while calling GetPortInfo
            var op = new DtmOperation<PortInfo>("DeviceModel.GetPortInfo", GetPortInfo, callback, asyncState);
            DtmComponent.DtmOperation.Start(op);
            return op;
        }

        public PortInfo EndGetPortInfo(IAsyncResult asyncResult)
        {
            // argument check
            if (asyncResult == null)
            {
                throw new ArgumentNullException("asyncResult");
            }

            var op = (DtmOperation<PortInfo>)asyncResult;
            try
            {
                return op.GetResult();
            }
            finally
            {
                op.Dispose();
            }
        }
        #endregion IPorts interface implementation

        #region public members

        /// <summary>
        /// Gets the DTM component object. This value is set after initialization of the DeviceModel.
        /// </summary>
        public IDtmComponent DtmComponent { get; private set; }

        /// <summary>
        /// Gets the logger object. This value is set after initialization of the DeviceModel.
        /// </summary>
        public IDtmLogger Logger { get { return DtmComponent.Logger; } }

        /// <summary>
        /// Determines whether the specified function is running.
        /// </summary>
        /// <param name="functionId">Identifier of function to be checked.</param>
        /// <returns>TRUE if specified function is running.</returns>
        public bool IsFunctionRunning(int functionId)
        {
            // True if any registered invocation uses this function id, however many invocations
            // there are.
            return _RunningFunctions.Any(delegate(KeyValuePair<Guid, int> runningFunction)
                                            {
                                                return runningFunction.Value == functionId;
                                            });
        }

        /// <summary>
        /// Determines whether asynchronous function calls are running.
        /// </summary>
        /// <returns>TRUE if asynchronous function calls are running.</returns>
        public bool HasRunningFunctions()
        {
            bool hasRunningFunctions = _RunningFunctions.Any();
            Logger.LogVerbose(this, "HasRunningFunctions={0}", hasRunningFunctions);
            return hasRunningFunctions;
        }

        /// <summary>
        /// Determines whether online functions are running.
        /// </summary>
        /// <returns>TRUE if asynchronous function calls are running.</returns>
        public bool HasRunningOnlineFunctions()
        {
            // Counts only running invocations whose function id is listed in OnlineFunctions.
            bool hasRunningFunctions = _RunningFunctions.Any(runningFunction => OnlineFunctions.Contains(runningFunction.Value));
            Logger.LogVerbose(this, "HasRunningFunctions={0}", hasRunningFunctions);
            return hasRunningFunctions;
        }

        /// <summary>
        /// Gets invoke Ids of running functions.
        /// </summary>
        /// <returns>Array of running functions Ids, if there is no function the array is empty.</returns>
        public Guid[] GetRunningFunctionInvokeIds()
        {
            return _RunningFunctions.Keys.ToArray();
        }

        /// <summary>
        /// Gets Ids of running functions.
        /// </summary>
        /// <returns>Array of running functions Ids, if there is no function the array is empty.</returns>
        public int[] GetRunningFunctionIds()
        {
            return _RunningFunctions.Values.ToArray();
        }

        /// <summary>
        /// Gets invoke Ids of running online functions.
        /// </summary>
        /// <returns>Array of running online functions Ids, if there is no online function the array is empty.</returns>
        public Guid[] GetRunningOnlineFunctionInvokeIds()
        {
            var runningOnlineFunctions = from one in _RunningFunctions
                                         where OnlineFunctions.Contains(one.Value)
                                         select one.Key;
            // Logs the query object rather than its elements.
            Logger.LogVerbose(this, "HasRunningFunctions={0}", runningOnlineFunctions);
            return runningOnlineFunctions.ToArray();
        }

        /// <summary>
        /// Gets invoke Id of specified running online function. Because only one function with the specified Id may run synchronized then result has size 1 or 0.
        /// </summary>
        /// <param name="functionId">Specified functionId.</param>
        /// <returns>Array of running online functions Ids, if there is no online function the array is empty.</returns>
        public Guid[] GetRunningOnlineFunctionInvokeId(int functionId)
        {
            // Filters by function id only; OnlineFunctions is not checked.
            var runningOnlineFunctionIds = from one in _RunningFunctions
                                           where one.Value == functionId
                                           select one.Key;
            return runningOnlineFunctionIds.ToArray();
        }

        /// <summary>
        /// Sets indicator whether device has to be in online mode for using online functions.
        /// </summary>
        /// <remarks>
        /// If one or more functions running then the UI may be informed immediately about the state change
        /// (Parameter, ComparePorameter, OfflineParameter, OnlineParameter)
        /// </remarks>
        /// <param name="value">Indicates whether device has to be in online mode for using online functions.</param>
        public void SetUseOfOnlineFunctionAllowed(bool value, string errorMessage = null, DeviceTypeCheckResult result = DeviceTypeCheckResult.CheckNotPerformYet)
        {
            Logger.LogVerbose(this,"SetUseOfOnlineFunctionAllowed={0} (ErrorMessage={1})", value, errorMessage);
            // A null message is stored as an empty string, so receivers of
            // UseOfOnlineFunctionAllowedMessage never get null.
            errorMessage = errorMessage ?? string.Empty;
            this._UseOfOnlineFunctionAllowed = value;
            this._UseOfOnlineFunctionAllowedErrorMessage = errorMessage;
            // Each call overwrites the stored device-type check result. Callers that omit the
            // argument reset it to CheckNotPerformYet.
            this._DevTypeChkResult = result;
            SendUseOfOnlineFunctionAllowedMessage();
        }

        /// <summary>
        /// Enables all static functions. Intended use if the DTM is in online state.
        /// </summary>
        /// <param name="isOnline">Supply FALSE in order to switch into ofline mode.</param>
        internal void EnableOnlineFunctions(bool isOnline = true)
        {
            Logger.LogVerbose(this, "EnableOnlineFunctions...");

            // Online functions are always enabled, even when isOnline is false. In that case only
            // the allowed flag and the message report offline.
            SetOnlineFunctionsEnabled(Functions.FunctionItems, true);
            // FunctionInfo is changed in place, then pushed to the component again so the frame
            // sees the new Enabled flags.
            DtmComponent.Functions.SetFunctions(Functions);
            // With isOnline false the stored message is ParametersNotAvailableNoConnection. The
            // HartManagerDtm UI compares against that text.
            SetUseOfOnlineFunctionAllowed(isOnline, isOnline ? String.Empty : ParametersNotAvailableNoConnection);
        }

        protected internal void DisableOnlineFunctions(string errorMessage = null)
        {
            Logger.LogVerbose(this, "DisableOnlineFunctions... (ErrorMessage={0})", errorMessage ?? ParametersNotAvailableNoConnection);

            SetOnlineFunctionsEnabled(Functions.FunctionItems, false);
            DtmComponent.Functions.SetFunctions(Functions);
            // A null errorMessage falls back to ParametersNotAvailableNoConnection, so the UI
            // always receives a non-empty reason when online use is switched off.
            SetUseOfOnlineFunctionAllowed(false, errorMessage ?? ParametersNotAvailableNoConnection);
        }

        /// <summary>
        /// Enables functions
        /// </summary>
        /// <param name="functionId">Identifier of function.</param>
        internal void EnableFunction(int functionId)
        {
            Logger.LogVerbose(this, "EnableFunction...");

            SetFunctionEnabled(Functions.FunctionItems, functionId, true);
            DtmComponent.Functions.SetFunctions(Functions);
        }

        /// <summary>
        /// Disables functions that may be called while the UI is working on the function.
        /// </summary>
        /// <param name="functionId">Identifier of function.</param>
        public virtual void DisableFunction(int functionId)
        {
            Logger.LogVerbose(this, "DisableFunction...");

            SetFunctionEnabled(Functions.FunctionItems, functionId, false);
            DtmComponent.Functions.SetFunctions(Functions);
        }

        protected virtual void Release(bool deleteInstance)
        {
            // Blocks until every running operation outside the "Release" group has finished.
            // Waiting on its own group would deadlock this release.
            DtmComponent.DtmOperation.WaitAll(groupName => groupName != "Release");
        }

        protected ITypeConfiguration GetActiveTypeConfiguration()
        {
            return DtmComponent.RuntimeInformation.GetDeviceType(DtmComponent.RuntimeInformation.ActiveDeviceType);
        }

        protected bool IsCommunicationAllowed
        {
            get { return CommunicationControllerInternal.CommunicationAllowed; }
        }

        protected bool UseOfOnlineFunctionAllowed
        {
            get { return _UseOfOnlineFunctionAllowed; }
        }

        protected void SendUseOfOnlineFunctionAllowedMessage()
        {
            // UIs only listen while a function is running. With nothing registered the message is
            // dropped, not queued. A UI that registers later gets the current state from
            // RegisterUserInterface.
            if (HasRunningFunctions())
            {
                // The flags sent here are the ones from the last SetUseOfOnlineFunctionAllowed
                // call. Before any such call they are false, an empty string and the default
                // DeviceTypeCheckResult.
                DtmComponent.Functions.SendUiFunctionEvent(new UseOfOnlineFunctionAllowedMessage(IsCommunicationAllowed, _UseOfOnlineFunctionAllowed, _UseOfOnlineFunctionAllowedErrorMessage, _DevTypeChkResult));
            }
        }

        protected void AddKnownUiMessageType(Type messageType)
        {
            _KnownUiMessageTypes.Add(messageType);
        }

        protected void AddKnownDtmMessageType(Type messageType)
        {
            _KnownDtmMessageTypes.Add(messageType);
        }

        protected FunctionInfo Functions
        {
            get
            {
                return _Functions;
            }
            set
            {
                _Functions = value;
                DtmComponent.Functions.SetFunctions(_Functions);
            }
        }

        protected virtual DtmResponseMessage ProcessUiMessage(DtmRequestMessage requestMessage, ProgressCallback<FdtList<DtmResponseMessage>> progressCallback, DtmOperationContext asyncOperationContext, DtmOperationCancellationToken cancellationToken)
        {
            DtmResponseMessage responseMessage = null;

            // default message handling
            if (requestMessage is Infrastructure.UserInterface.Messages.ConnectRequestMessage)
            {
                responseMessage = ProcessConnectRequestMessage((Infrastructure.UserInterface.Messages.ConnectRequestMessage)requestMessage);
            }
            else if (requestMessage is CancelConnectRequestMessage)
            {
                responseMessage = ProcessCancelConnectRequestMessage((Infrastructure.UserInterface.Messages.CancelConnectRequestMessage)requestMessage);
            }
            else if (requestMessage is Infrastructure.UserInterface.Messages.DisconnectRequestMessage)
            {
                responseMessage = ProcessDisconnectRequestMessage((Infrastructure.UserInterface.Messages.DisconnectRequestMessage)requestMessage);
            }

            return responseMessage;
        }

        protected virtual DtmResponseMessage ProcessDtmMessage(DtmRequestMessage requestMessage, ProgressCallback<FdtList<DtmResponseMessage>> progressCallback, DtmOperationContext asyncOperationContext, DtmOperationCancellationToken cancellationToken)
        {
            return null;
        }

        protected virtual PortInfo GetPortInfo(DtmOperationContext context, DtmOperationCancellationToken cancellationToken)
        {
            return new PortInfo();
        }

        #endregion public members

        #region protected abstract members

        protected abstract ICommunicationController CreateCommunicationController();

        protected abstract void OnInitialize(DatasetState datasetState, FdtList<ChangedTopologyNodes> newChildTopology);

        public abstract IOnlineOperation OnlineOperations { get; }

        protected abstract FunctionInfo CreateFunctions();

        /// <summary>
        /// Implements the execution of function calls. If not needed the method shold return FunctionResult.Success.
        /// </summary>
        /// <param name="functionId">The function to be executed.</param>
        /// <param name="parameters">The input parameters.</param>
        /// <param name="progress">Gives access to the progress information.</param>
        /// <param name="context">Gives access to the context of the operation.</param>
        /// <param name="cancellationToken">Notifies about cancellation.</param>
        /// <returns>The output parameters.</returns>
        protected abstract FunctionResult ExecuteCommandFunction(int functionId, IEnumerable<FunctionArgument> parameters, Action<string, int> progress, DtmOperationContext context, DtmOperationCancellationToken cancellationToken);

        /// <summary>
        /// Implements the execution of static function calls.
        /// </summary>
        /// <param name="functionId">The function to be executed.</param>
        /// <param name="parameters">The input parameters.</param>
        /// <param name="progress">Gives access to the progress information.</param>
        /// <param name="context">Gives access to the context of the operation.</param>
        /// <param name="cancellationToken">Notifies about cancellation.</param>
        /// <returns>The output parameters.</returns>
        protected abstract FunctionResult ExecuteStaticFunction(int functionId, IEnumerable<FunctionArgument> parameters, Action<string, int> progress, DtmOperationContext context, DtmOperationCancellationToken cancellationToken);

        protected System.Runtime.Serialization.IExtensibleDataObject LoadPersistentData(string key, Type dataType)
        {
            Logger.LogVerbose(this, "LoadPersistentData... (Key={0})", key);
            IExtensibleDataObject data;
            // A key that is missing from the instance data is an error here, not an empty result.
            if (DtmComponent.Dataset.InstanceData.TryGetValue(key, out var dataSubset))
            {
                var buffer = dataSubset.ReadData();
                try
                {
                    using (var stream = new MemoryStream(buffer, false))
                    {
                        var serializer = new DataContractSerializer(dataType);
                        // dataType has to be a DataContract type that implements
                        // IExtensibleDataObject. Unknown members are kept in its ExtensionData, so
                        // round-tripping preserves them.
                        data = (IExtensibleDataObject)serializer.ReadObject(stream);
                    }
                }
                catch (Exception ex)
                {
                    // Any deserialization failure is wrapped, with the original exception kept as
                    // the inner exception.
                    throw new InvalidOperationException("Failed to deserialize persistent data object.", ex);
                }
            }
            else
            {
                throw new InvalidOperationException("Failed to find persistent data object key in DTM dataset.");
            }
            return data;
        }

        public void SavePersistentData(string key, IExtensibleDataObject data)
        {
            Logger.LogVerbose(this, "SavePersistentData... (Key={0})", key);
            byte[] buffer;
            try
            {
                using (var stream = new MemoryStream())
                {
                    // The runtime type is serialized, so Load has to be given that same type.
                    var serializer = new DataContractSerializer(data.GetType());
                    serializer.WriteObject(stream, data);
                    buffer = stream.ToArray();
                }
            }
            catch (NullReferenceException)
            {
                // A null data argument throws inside GetType. The method then returns without
                // writing anything or opening a transaction.
                return;
            }
            catch (Exception ex)
            {
                throw new InvalidOperationException("Failed to serialize persistent data object.", ex);
            }

            var lockResult = DtmComponent.Dataset.StartTransaction();
            if (!lockResult.IsLocked)
            {
                // The buffer is already serialized at this point. A failed lock leaves the stored
                // data unchanged.
                throw new FdtOperationFailedException(string.Format("Locking of StartTransaction failed. Error Message : {0}", lockResult.Message));
            }
            try
            {
                var dataSubsets = DtmComponent.Dataset.InstanceData;
                if (dataSubsets.TryGetValue(key, out var dataSubset))
                {
                    // An existing key is overwritten. A new key is added, so save works both for
                    // first creation and for updates.
                    dataSubset.WriteData(buffer);
                }
                else
                {
                    dataSubsets.Add(key, buffer);
                }
            }
            finally
            {
                // The transaction is closed with true even when the write throws, so the lock is
                // always released.
                DtmComponent.Dataset.CloseTransaction(true);
            }
        }

        /// <summary>
        /// Returns functions that shall be enabled if communication is ok. Must not return functions that are displayed always.
        /// </summary>
        protected abstract IEnumerable<int> OnlineFunctions { get; }

        protected internal void UpdateOnlineFunctionsState()
        {
            // Follows the communication controller's CommunicationAllowed flag. It needs
            // CommunicationController to be set and to be of the concrete CommunicationController
            // type.
            if (IsCommunicationAllowed)
            {
                EnableOnlineFunctions();
            }
            else
            {
                DisableOnlineFunctions();
            }
        }

        #endregion // protected abstract members

        #region private members

        /// <summary>
        /// Casts the public CommunicationController to the concrete CommunicationController type.
        /// Any subclass whose CreateCommunicationController returns another
        /// ICommunicationController will fail here with InvalidCastException. The failure happens
        /// on first use (connect, disconnect, IsCommunicationAllowed), not during Initialize.
        /// </summary>
        private CommunicationController CommunicationControllerInternal => (CommunicationController)CommunicationController;

        protected virtual void ProcessDataset(DatasetState datasetState)
        {
            switch (datasetState)
            {
                case DatasetState.New:
                    {
                        // The dataset format id may only be written inside a locked transaction.
                        var result = DtmComponent.Dataset.StartTransaction();
                        if (!result.IsLocked)
                        {
                            throw new FdtOperationFailedException(string.Format("Locking of StartTransaction failed. Error Message : {0}", result.Message));
                        }

                        // 3 formats exists, because DTM is templated for 3 dev families
                        var config = this.GetActiveTypeConfiguration();
                        DtmComponent.Dataset.FormatId = config.DatasetFormatId.Value;

                        // This transaction is closed before CreateDataset. SavePersistentData
                        // opens its own transaction, and keeping this one open would nest the two.
                        DtmComponent.Dataset.CloseTransaction(true);
                        CreateDataset();
                        
                        // Stores the new dataset under "DemoDataset". This key has to match the
                        // one read on Open, or reopening fails to find the data.
                        SavePersistentData("DemoDataset", Dataset);
                        break;
                    }

                case DatasetState.Open:
                    {
                        // read dataset
                        this.Dataset = (DemoDeviceDataset)LoadPersistentData("DemoDataset", typeof(DemoDeviceDataset));
                        // The stored value has to equal DemoConstVariableValue (345). Any other
                        // value means the dataset does not belong to this DTM version's layout,
                        // and opening fails.
                        if (this.Dataset.ConstVariable != DemoConstVariableValue)
                        {
                            throw new FdtOperationFailedException(
                                "The DemoConstVariable data of the loaded DemoDeviceDataset is not equal to the saved data.");
                        }

                        break;
                    }

                // Updated datasets are left as stored, so Dataset is not assigned on this path.
                case DatasetState.Updated:
                case DatasetState.ForceUpdated:
                    {
                        break;
                    }
                default:
                    {
                        // Any other state is rejected before OnInitialize runs.
                        throw new ArgumentOutOfRangeException("datasetState");
                    }
            }
        }

        private void SetOnlineFunctionsEnabled(IEnumerable<FunctionItem> functions, bool enabled)
        {
            foreach (var function in functions)
            {
                if (function is UiFunction)
                {
                    // The entry labelled "Offline parameters" is never switched here, because it
                    // has to stay usable whether or not a connection exists. The match is on the
                    // exact label text, so renaming that function in CreateFunctions puts it under
                    // online/offline switching.
                    if (function.Label != "Offline parameters")
                    {
                        // A function that is currently running keeps its enabled state.
                        // RegisterUserInterface disabled it, and only UnregisterUserInterface may
                        // enable it again. Without this check, going online would re-enable a
                        // function a UI is still working on.
                        if (OnlineFunctions.Contains(((UiFunction)function).FunctionId) && !_RunningFunctions.ContainsValue(((UiFunction)function).FunctionId))
                        { function.Enabled = enabled; }
                    }
                }
                else if (function is FunctionGroup)
                {
                    // Groups are walked recursively, so online functions nested at any depth are
                    // switched. Compare SetFunctionEnabled, which looks only at the top level.
                    SetOnlineFunctionsEnabled(((FunctionGroup)function).FunctionItems, enabled);
                }
            }
        }

        private void SetFunctionEnabled(IEnumerable<FunctionItem> functions, int functionId, bool enabled)
        {
            foreach (FunctionItem function in functions)
            {
				// Only top-level UiFunction items are matched. A function inside a FunctionGroup
				// is not found here, so Register/UnregisterUserInterface will not disable or
				// enable it.
				if (function is UiFunction)
                {
                    // Every top-level UiFunction with this id is switched, not only the first one.
                    if (functionId == ((UiFunction)function).FunctionId)
                    { function.Enabled = enabled; }
                }
            }
        }

        private DtmResponseMessage ProcessConnectRequestMessage(ConnectRequestMessage message)
        {
            Logger.LogVerbose(this, "ProcessConnect...");

            ConnectResponseMessage responseMessage;
            // Without a parent channel the DTM is in "Running" state. Connecting is refused with
            // an error response, not an exception.
            if (DtmComponent.ParentCommunicationChannel == null)
            {
                Logger.LogVerbose(this, "ProcessConnect - ParentCommunicationChannel == null");
                responseMessage = new ConnectResponseMessage(true, "Connecting is not allowed in \"Running\" state.");
            }
            else if (!CommunicationControllerInternal.IsOnline)
            {
                try
                {
                    // Connect failures are returned as an error response that carries the
                    // exception text, so the batch continues with the next message.
                    CommunicationControllerInternal.Connect(true);
                    responseMessage = new ConnectResponseMessage(false, null);
                }
                catch (Exception ex)
                {
                    responseMessage = new ConnectResponseMessage(true, ex.Message);
                }
            }
            else
            {
                // Connecting while already online is reported as success.
                responseMessage = new ConnectResponseMessage(false, null);
            }
            return responseMessage;
        }

        private DtmResponseMessage ProcessCancelConnectRequestMessage(CancelConnectRequestMessage message)
        {
            CommunicationControllerInternal.CancelConnect();
            return new CancelConnectResponseMessage();
        }

        private DtmResponseMessage ProcessDisconnectRequestMessage(DisconnectRequestMessage message)
        {
            DisconnectResponseMessage responseMessage;

            if (DtmComponent.ParentCommunicationChannel == null)
            {
                responseMessage = new DisconnectResponseMessage(true, "Disconnecting is not allowed in \"Running\" state.");
            }
            else if (CommunicationControllerInternal.IsOnline)
            {
                try
                {
                    // Has to be set before Disconnect, so the request decides whether pending
                    // transactions are aborted.
                    CommunicationControllerInternal.AbortPendingTransactionsOnDisconnect = message.AbortPendingTransactions;
                    CommunicationControllerInternal.Disconnect(true, true);
                    responseMessage = new DisconnectResponseMessage(false, null);
                }
                catch (Exception ex)
                {
                    responseMessage = new DisconnectResponseMessage(true, ex.Message);
                }
            }
            else
            {
                // Disconnecting while already offline is reported as success.
                responseMessage = new DisconnectResponseMessage(false, null);
            }

            return responseMessage;
        }

        public DeviceDataset Dataset { get; protected set; }

        /// <summary>
        /// Creates the DTM's device dataset.
        /// </summary>
        protected virtual void CreateDataset()
        {
            /// collect address data
            var protocolUuid = HartBasicInfo.ProtocolId;
            var addressInfo = new AddressInfo(protocolUuid);

            // Uses the first network data item for the HART protocol. Creation fails if the
            // container lists no items.
            var networkData = (NetworkData)NetworkData.GetNetworkDataInfo(protocolUuid).NetworkDataItems[0];
            // The device address is built with fixed values: polling address 1, placeholder tags,
            // long addressing, and a default long address.
            var deviceAddress = new DeviceAddress<HartDeviceAddress>(networkData.Id, new HartDeviceAddress(1, "shortTag", "longTag", HartDeviceAddress.AddressingModeSelection.LongAddress, new HartLongAddress()));
            addressInfo.DeviceAddresses = new FdtList<DeviceAddress>(deviceAddress);

            // create demo dataset
            this.Dataset = new DemoDeviceDataset()
            {
                ConstVariable = DemoConstVariableValue,

                /// collect address data
                DeviceAddresses = addressInfo
            };

            var systemTag = DtmComponent.RuntimeInformation.DtmSystemTag;
            // Listeners are told about the new address info for this system tag after Dataset has
            // been assigned.
            this._NetworkDataContainer.RaiseAddressInfoChangedEvent(systemTag, protocolUuid, new FdtList<IdReference>(new IdReference(deviceAddress.Address)));
        }

        private DtmResponseMessage ProcessDemoUiMessage(DtmRequestMessage requestMessage, ProgressCallback<FdtList<DtmResponseMessage>> progressCallback, DtmOperationCancellationToken cancellationToken)
        {
            DtmResponseMessage responseMessage = null;

            // no demo implementation
            return responseMessage;
        }

        private void UpdateVariables()
        {
            // no demo implementation
        }

        private DtmResponseMessage ProcessReadVariable()
        {
            // no demo implementation
            return null;
        }

        private FunctionResult ExecuteDemoCommandFunction(int functionId, IEnumerable<FunctionArgument> parameters, Action<string, int> progress, DtmOperationContext context, DtmOperationCancellationToken cancellationToken)
        {
            return null;
        }

        private FunctionResult ExecuteDemoStaticFunction(int functionId, IEnumerable<FunctionArgument> parameters, Action<string, int> progress, DtmOperationContext context, DtmOperationCancellationToken cancellationToken)
        {
            return null;
        }

        #endregion private members
    }
}
