// Stand-in for the FDT 2 Common Components type Fdt.Dtm.CommonComponent.Infrastructure.DtmComponentHost: one DTM instance as the Common Components run it for the frame: holds the runtime information, operations, logger, dataset, parent channel and frame services the device model uses, initializes and releases the device model, starts and stops its communication, and opens user interfaces whose messages go to the device model and whose events come back from it.
using System;
using System.Collections.Generic;
using System.Linq;
using Fdt.Dtm.CommonComponent.Contract;
using Fdt.Dtm.CommonComponent.Contract.Configuration;
using Fdt.Dtm.CommonComponent.Contract.DtmOperations;
using Fdt.Dtm.CommonComponent.Contract.Topology;
using Fdt.Dtm.CommonComponent.Contract.UserInterface;
using Fdt.Dtm.CommonComponent.Infrastructure.DtmOperations;
using Fdt.Dtm.Functions;
using Fdt.Frame;
using Fdt.Frame.Ui;

namespace Fdt.Dtm.CommonComponent.Infrastructure
{
    public class DtmComponentHost : IDtmComponent, IDtmRuntimeInformation, IDtmFunctions, IDtmChannels, IDtmFrameApplication
    {
        private readonly object _Sync = new object();
        private readonly Dictionary<Guid, ITypeConfiguration> _DeviceTypes;
        private readonly List<UserInterfaceFunctionComponent> _OpenUserInterfaces = new List<UserInterfaceFunctionComponent>();
        private FunctionInfo _FunctionInfo;
        private List<CommunicationChannelConfiguration> _CommunicationChannels = new List<CommunicationChannelConfiguration>();

        public DtmComponentHost(Guid dtmSystemTag, string dtmSystemGuiLabel, UserInfo userInfo, IDictionary<Guid, ITypeConfiguration> deviceTypes, Guid activeDeviceType,
            IDtmLogger logger, IFrameUi frameUi, IParentCommunicationChannel parentCommunicationChannel, IDtmDataset dataset)
        {
            DtmSystemTag = dtmSystemTag;
            DtmSystemGuiLabel = dtmSystemGuiLabel;
            UserInfo = userInfo;
            _DeviceTypes = new Dictionary<Guid, ITypeConfiguration>(deviceTypes);
            ActiveDeviceType = activeDeviceType;
            Logger = logger;
            FrameUi = frameUi;
            ParentCommunicationChannel = parentCommunicationChannel;
            Dataset = dataset;
            DtmOperation = new DtmOperationManager();
        }

        #region IDtmComponent

        public IDtmRuntimeInformation RuntimeInformation
        {
            get { return this; }
        }

        public IDtmOperationController DtmOperation { get; private set; }

        public IDtmLogger Logger { get; private set; }

        public IDtmFunctions Functions
        {
            get { return this; }
        }

        public IDtmDataset Dataset { get; private set; }

        public IParentCommunicationChannel ParentCommunicationChannel { get; private set; }

        public IDtmChannels Channels
        {
            get { return this; }
        }

        public IDtmFrameApplication FrameApplication
        {
            get { return this; }
        }

        #endregion

        #region IDtmRuntimeInformation

        public Guid DtmSystemTag { get; private set; }

        public string DtmSystemGuiLabel { get; private set; }

        public UserInfo UserInfo { get; private set; }

        public Guid ActiveDeviceType { get; private set; }

        /// <summary>The type info of the active device type: its id and, as product name, the name of its identity.</summary>
        internal TypeInfo GetDtmTypeInfo()
        {
            ITypeConfiguration type;
            _DeviceTypes.TryGetValue(ActiveDeviceType, out type);
            return new TypeInfo { DeviceTypeId = ActiveDeviceType, ProductName = type != null && type.Identity != null ? type.Identity.Name : null };
        }

        public ITypeConfiguration GetDeviceType(Guid deviceTypeId)
        {
            ITypeConfiguration typeConfiguration;
            if (!_DeviceTypes.TryGetValue(deviceTypeId, out typeConfiguration))
            {
                throw new FdtInvalidValueException(string.Format("The device type {0} is not supported by the DTM.", deviceTypeId));
            }
            return typeConfiguration;
        }

        #endregion

        #region IDtmFunctions, IDtmChannels, IDtmFrameApplication

        /// <summary>The function menu the device model published last.</summary>
        public FunctionInfo FunctionInfo
        {
            get { lock (_Sync) { return _FunctionInfo; } }
        }

        public void SetFunctions(FunctionInfo functions)
        {
            lock (_Sync)
            {
                _FunctionInfo = functions;
            }
        }

        /// <summary>Passes the event message to every open user interface of the DTM.</summary>
        public void SendUiFunctionEvent(DtmEventMessage eventMessage)
        {
            List<UserInterfaceFunctionComponent> openUserInterfaces;
            lock (_Sync)
            {
                openUserInterfaces = _OpenUserInterfaces.ToList();
            }
            foreach (var userInterface in openUserInterfaces)
            {
                userInterface.OnDtmSpecificEvent(new FdtList<DtmEventMessage>(eventMessage));
            }
        }

        /// <summary>The communication channels the DTM offers its children.</summary>
        public IEnumerable<CommunicationChannelConfiguration> CommunicationChannels
        {
            get { lock (_Sync) { return _CommunicationChannels.ToList(); } }
        }

        public void SetCommunicationChannels(IEnumerable<CommunicationChannelConfiguration> channelConfigurations)
        {
            lock (_Sync)
            {
                _CommunicationChannels = channelConfigurations.ToList();
            }
        }

        public IFrameUi FrameUi { get; private set; }

        /// <summary>The frame's audit trail; a new instance keeps the entries in a FrameAuditTrail.</summary>
        public IAuditTrail AuditTrail { get; set; } = new FrameAuditTrail();

        #endregion

        #region Life span, communication and user interfaces

        public IDeviceModel DeviceModel { get; private set; }

        /// <summary>Initializes the device model of this instance on the dataset in the given state.</summary>
        public void Initialize(IDeviceModel deviceModel, DatasetState datasetState, FdtList<ChangedTopologyNodes> newChildTopology, ProgressCallback progressCallback)
        {
            DeviceModel = deviceModel;
            deviceModel.Initialize(this, datasetState, newChildTopology ?? new FdtList<ChangedTopologyNodes>(), progressCallback ?? ((progressInfo, asyncState) => { }));
        }

        /// <summary>Releases the device model and waits until it is done.</summary>
        public void Release(bool deleteInstance)
        {
            var asyncResult = DeviceModel.BeginRelease(deleteInstance, (progressInfo, asyncState) => { }, null, null);
            DeviceModel.EndRelease(asyncResult);
        }

        /// <summary>Allows the device model to communicate (the frame went online with the DTM).</summary>
        public void StartCommunication(ConnectMode connectMode)
        {
            DeviceModel.CommunicationController.StartCommunication(connectMode);
        }

        /// <summary>Withdraws the permission to communicate and waits until the device model has stopped.</summary>
        public void StopCommunication()
        {
            var controller = DeviceModel.CommunicationController;
            var asyncResult = controller.BeginStopCommunication((progressInfo, asyncState) => { }, null, null);
            controller.EndStopCommunication(asyncResult);
        }

        /// <summary>
        /// Opens a user interface function: registers it with the device model under a new invoke id,
        /// initializes it with its component and creates its control.
        /// </summary>
        public UserInterfaceFunctionComponent OpenUserInterface(IUserInterfaceFunction function, int functionId)
        {
            var component = new UserInterfaceFunctionComponent(this, function, functionId, Guid.NewGuid());
            DeviceModel.UserInterfaceConnector.RegisterUserInterface(functionId, component.InvokeId);
            lock (_Sync)
            {
                _OpenUserInterfaces.Add(component);
            }
            function.DtmSystemGuiLabel = DtmSystemGuiLabel;
            function.EndInitialize(function.BeginInitialize(component, (progressInfo, asyncState) => { }, null, null));
            component.Control = function.CreateControl();
            return component;
        }

        /// <summary>Closes an open user interface function and unregisters it from the device model.</summary>
        public void CloseUserInterface(UserInterfaceFunctionComponent component)
        {
            var function = component.UserInterfaceFunction;
            function.EndClose(function.BeginClose((progressInfo, asyncState) => { }, null, null));
            lock (_Sync)
            {
                _OpenUserInterfaces.Remove(component);
            }
            DeviceModel.UserInterfaceConnector.UnregisterUserInterface(component.InvokeId);
        }

        #endregion
    }
}
