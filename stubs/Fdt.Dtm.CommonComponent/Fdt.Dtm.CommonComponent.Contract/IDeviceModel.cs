// Stand-in for the FDT 2 Common Components type Fdt.Dtm.CommonComponent.Contract.IDeviceModel: the device model of a DTM as the Common Components drive it: life span, data, communication and user interface access.
using System;
using Fdt.Dtm.AccessControl;
using Fdt.Dtm.CommonComponent.Contract.Topology;
using Fdt.Dtm.CommonComponent.Contract.UserInterface;
using Fdt.Dtm.DataAccess;
using Fdt.Dtm.Functions;
using Fdt.Dtm.IO;
using Fdt.Dtm.Network;
using Fdt.Dtm.ProcessImage;
using Fdt.Frame;

namespace Fdt.Dtm.CommonComponent.Contract
{
    public interface IDeviceModel
    {
        INetworkData NetworkData { get; }

        IDeviceCustomConfiguration DeviceCustomConfiguration { get; }

        IInstanceCustomConfiguration InstanceCustomConfiguration { get; }

        IInstanceData InstanceData { get; }

        IProcessData ProcessData { get; }

        IProcessImage ProcessImage { get; }

        IDtmMessageConnector DtmMessageConnector { get; }

        INetworkInfoValidation NetworkInfoValidation { get; }

        IDeviceData DeviceData { get; }

        IComparison Comparison { get; }

        IPorts Ports { get; }

        IUserInterfaceConnector UserInterfaceConnector { get; }

        ICommandFunction CommandFunction { get; }

        IOnlineOperation OnlineOperations { get; }

        ChildCommunicationChannel ChildCommunicationChannel { get; }

        ICommunicationController CommunicationController { get; }

        IReporting Reporting { get; }

        IHardwareInformation HardwareInformation { get; }

        IChildDtmEvents ChildDtmEvents { get; }

        void Initialize(IDtmComponent dtmComponent, DatasetState datasetState, FdtList<ChangedTopologyNodes> newChildTopology, ProgressCallback progressCallback);

        IAsyncResult BeginRelease(bool deleteInstance, ProgressCallback progress, AsyncCallback callback, object asyncState);

        void EndRelease(IAsyncResult asyncResult);

        IDeviceModelRoleAccess CreateDeviceModelRoleAccess(Guid roleId);

        void PossibleDeadlockDetected(DtmDiagnosticInformation diagnosticInformation);
    }
}
