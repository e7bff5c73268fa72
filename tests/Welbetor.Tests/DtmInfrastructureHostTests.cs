/*
 * Runs a minimal device DTM inside DtmComponentHost against an in-memory field device and checks
 * the host lifecycle: Initialize, StartCommunication, opening a user interface, connect and
 * disconnect sent as UI messages, StopCommunication and Release. A stub user interface records the
 * DTM-specific events it receives, so tests can read the online state the DTM reported.
 * Communication requests get error responses until StartCommunication has been called. One dataset
 * object is given to two hosts to show that instance data written on a New initialization is read
 * back on Open.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Fdt;
using Fdt.Communication;
using Fdt.Communication.Hart;
using Fdt.Dtm;
using Fdt.Dtm.CommonComponent.Contract;
using Fdt.Dtm.CommonComponent.Contract.Configuration;
using Fdt.Dtm.CommonComponent.Contract.Topology;
using Fdt.Dtm.CommonComponent.Contract.UserInterface;
using Fdt.Dtm.CommonComponent.Infrastructure;
using Fdt.Dtm.CommonComponent.Infrastructure.DtmOperations;
using Fdt.Dtm.Functions;
using Fdt.Dtm.Infrastructure;
using Fdt.Dtm.Infrastructure.UserInterface.Messages;
using Fdt.Dtm.Ui;
using Fdt.Frame;
using Xunit;

namespace Welbetor.Tests
{
    /// <summary>
    /// Part 133 (Fdt.Dtm.Infrastructure): the device model base as the Common Components host
    /// runs a DTM instance. The device DTM here is the least a DTM derives from the base: its
    /// communication controller connects to the HART device at polling address 0 and gives the
    /// connection back on disconnect; it offers no functions of its own.
    /// </summary>
    public class DtmInfrastructureHostTests
    {
        /// <summary>
        /// Host registers DeviceTypeConfig under this id and also passes the id as the type to run,
        /// so the host's lookup finds that configuration.
        /// </summary>
        private static readonly Guid DeviceTypeId = new Guid("{6C0E27A2-7D0B-4B8A-9A7B-3D5E7D1B2C01}");
        /// <summary>
        /// The dataset format that DeviceTypeConfig declares, which a New initialization stamps on
        /// the dataset.
        /// </summary>
        private static readonly Guid FormatId = new Guid("{0B3E6C55-2F1A-4B77-8C0D-6E9F1A2B3C4D}");

        /// <summary>
        /// Supplies only the HART connect and disconnect requests; the base controller sends them
        /// and tracks the connection state.
        /// </summary>
        private sealed class HartController : CommunicationController
        {
            public HartController(IDtmComponent component, DeviceModel model) : base(component, model)
            {
            }

            protected override ConnectRequest CreateParentChannelConnectRequest()
            {
                // The first argument is empty, yet the tests expect a non-empty
                // CommunicationReference after connecting, so that reference is set once the
                // connection is made.
                return new HartConnectRequest(Guid.Empty, DtmComponent.RuntimeInformation.DtmSystemTag, null);
            }

            protected override DisconnectRequest CreateParentChannelDisconnectRequest()
            {
                // The disconnect names the connection by the reference obtained when connecting.
                return new HartDisconnectRequest(CommunicationReference);
            }
        }

        /// <summary>
        /// Has no child channel, no online operations and no functions, and each function call
        /// returns an empty result, so only the base class's connection and dataset handling are
        /// tested.
        /// </summary>
        private sealed class DeviceDtm : DeviceModel
        {
            public override ChildCommunicationChannel ChildCommunicationChannel => null;
            public override IOnlineOperation OnlineOperations => null;
            protected override IEnumerable<int> OnlineFunctions => new int[0];
            /// <summary>
            /// The host takes its communication controller from here, and the tests cast it back to
            /// CommunicationController to read its state and reference.
            /// </summary>
            protected override ICommunicationController CreateCommunicationController() => new HartController(DtmComponent, this);
            protected override void OnInitialize(DatasetState datasetState, FdtList<ChangedTopologyNodes> newChildTopology) { }
            protected override FunctionInfo CreateFunctions() => new FunctionInfo { FunctionItems = new FdtList<FunctionItem>() };
            protected override FunctionResult ExecuteCommandFunction(int functionId, IEnumerable<FunctionArgument> parameters, Action<string, int> progress, DtmOperationContext context, DtmOperationCancellationToken cancellationToken) => new FunctionResult();
            protected override FunctionResult ExecuteStaticFunction(int functionId, IEnumerable<FunctionArgument> parameters, Action<string, int> progress, DtmOperationContext context, DtmOperationCancellationToken cancellationToken) => new FunctionResult();
        }

        private sealed class DeviceTypeConfig : TypeConfiguration
        {
            /// <summary>
            /// Gives no first argument, only the dataset format id that the New initialization
            /// writes.
            /// </summary>
            public DeviceTypeConfig() : base(null, new DatasetFormatId(FormatId))
            {
            }
        }

        /// <summary>A user interface that only keeps the events the DTM raises to it.</summary>
        private sealed class Ui : IUserInterfaceFunction
        {
            public readonly List<DtmEventMessage> Events = new List<DtmEventMessage>();
            public IUserInterfaceFunctionComponent Component;
            public string DtmSystemGuiLabel { get; set; }
            public UiOperationMode OperationMode => default(UiOperationMode);

            public IAsyncResult BeginInitialize(IUserInterfaceFunctionComponent component, ProgressCallback progress, AsyncCallback callback, object asyncState)
            {
                Component = component;
                // Subscribing during initialization means every event raised after the UI opens is
                // recorded, including the online-state messages; additions are made under a lock
                // on the list.
                component.DtmUiMessaging.DtmSpecificEventOccured += events => { lock (Events) Events.AddRange(events); };
                return null;
            }

            public void EndInitialize(IAsyncResult asyncResult) { }
            public object CreateControl() => new object();
            public void ControlLoaded() { }
            public IAsyncResult BeginClose(ProgressCallback progress, AsyncCallback callback, object asyncState) => null;
            public void EndClose(IAsyncResult asyncResult) { }
            public void InvokeStandardAction(StandardActionId action) { }
            public void InvokeCustomAction(int actionId) { }
            public void PossibleDeadlockDetected(DtmDiagnosticInformation diagnosticInformation) { }
        }

        /// <summary>
        /// Builds a host with one type configuration, a logger writing to TextWriter.Null, and a
        /// parent channel over the given device; giving two hosts the same device and dataset lets
        /// them share state.
        /// </summary>
        private static DtmComponentHost Host(FieldDevice.Device device, IDtmDataset dataset)
        {
            var types = new Dictionary<Guid, ITypeConfiguration> { { DeviceTypeId, new DeviceTypeConfig() } };
            return new DtmComponentHost(Guid.NewGuid(), "Device DTM", null, types, DeviceTypeId, new DtmLogger(TextWriter.Null, false), null,
                new ParentCommunicationChannel(device), dataset);
        }

        /// <summary>
        /// Sends one request through the component's begin/end pair, waits for the end
        /// synchronously, and requires exactly one response of type T.
        /// </summary>
        private static T Send<T>(UserInterfaceFunctionComponent component, DtmRequestMessage request) where T : DtmResponseMessage
        {
            var messaging = component.DtmUiMessaging;
            var responses = messaging.EndSendMessages(messaging.BeginSendMessages(new FdtList<DtmRequestMessage>(request), null, null, null));
            return Assert.IsType<T>(Assert.Single(responses));
        }

        [Fact]
        public void UiConnectAndDisconnectGoThroughTheParentChannelAndTheUiHearsTheOnlineState()
        {
            var device = new FieldDevice.Device();
            var host = Host(device, new DtmDataset());
            // StartCommunication in Offline mode only allows communication, and the connection
            // itself comes from the connect request below.
            host.Initialize(new DeviceDtm(), DatasetState.New, null, null);
            host.StartCommunication(ConnectMode.Offline);
            var ui = new Ui();
            // The UI is opened before connecting, so it is subscribed when the online-state event
            // is raised.
            var component = host.OpenUserInterface(ui, 1);

            var connected = Send<ConnectResponseMessage>(component, new ConnectRequestMessage());
            Assert.False(connected.ErrorOccured, connected.ErrorMessage);
            var controller = (CommunicationController)host.DeviceModel.CommunicationController;
            Assert.Equal(CommunicationControllerState.Connected, controller.ConnectionStatus);
            Assert.NotEqual(Guid.Empty, controller.CommunicationReference);

            // Going online is told to the open user interface.
            var online = ui.Events.OfType<UseOfOnlineFunctionAllowedMessage>().Last();
            Assert.True(online.IsCommunicationAllowed);
            Assert.True(online.IsAllowed);

            // Disconnecting gives the connection back, and the latest online message then has
            // IsAllowed false with the no-connection text.
            var disconnected = Send<DisconnectResponseMessage>(component, new DisconnectRequestMessage());
            Assert.False(disconnected.ErrorOccured, disconnected.ErrorMessage);
            Assert.Equal(CommunicationControllerState.Disconnected, controller.ConnectionStatus);
            var offline = ui.Events.OfType<UseOfOnlineFunctionAllowedMessage>().Last();
            Assert.False(offline.IsAllowed);
            Assert.Equal(DeviceModel.ParametersNotAvailableNoConnection, offline.ErrorMessage);

            // Teardown runs in reverse order of setup: close the UI, stop communication, then
            // release.
            host.CloseUserInterface(component);
            host.StopCommunication();
            host.Release(false);
        }

        [Fact]
        public void ConnectIsRefusedBeforeTheFrameAllowsCommunicationAndRepeatedWhenOnlineKeepsTheConnection()
        {
            var device = new FieldDevice.Device();
            var host = Host(device, new DtmDataset());
            host.Initialize(new DeviceDtm(), DatasetState.New, null, null);
            var component = host.OpenUserInterface(new Ui(), 1);

            // Before StartCommunication the DTM may not communicate: an error response, no exception.
            Assert.True(Send<ConnectResponseMessage>(component, new ConnectRequestMessage()).ErrorOccured);

            host.StartCommunication(ConnectMode.Offline);
            Assert.False(Send<ConnectResponseMessage>(component, new ConnectRequestMessage()).ErrorOccured);
            var controller = (CommunicationController)host.DeviceModel.CommunicationController;
            var reference = controller.CommunicationReference;

            // A second connect while already connected succeeds and keeps the same
            // CommunicationReference, so no second connection is opened.
            Assert.False(Send<ConnectResponseMessage>(component, new ConnectRequestMessage()).ErrorOccured);
            Assert.Equal(reference, controller.CommunicationReference);
        }

        [Fact]
        public void AStopBeforeTheFrameAllowsCommunicationLeavesTheNextStopFree()
        {
            var host = Host(new FieldDevice.Device(), new DtmDataset());
            host.Initialize(new DeviceDtm(), DatasetState.New, null, null);
            // Stopping before any start must not break the later start and stop pair, after which
            // the controller is back to CommunicationNotAllowed.
            host.StopCommunication();

            host.StartCommunication(ConnectMode.Offline);
            host.StopCommunication();
            var controller = (CommunicationController)host.DeviceModel.CommunicationController;
            Assert.Equal(CommunicationControllerState.CommunicationNotAllowed, controller.ConnectionStatus);
        }

        [Theory]
        [InlineData("%lf", "1.500000")]
        [InlineData("%8g", "     1.5")]
        public void AFloatFormatWithoutAPrecisionPrintsAsPrintfDoes(string format, string expected)
        {
            // With no precision given, %lf prints six decimals and %8g prints the shortest form
            // right-aligned in eight characters.
            Assert.Equal(expected, MsvcrtHandler.GetCsFormatString(format, 1.5));
        }

        [Fact]
        public void InstanceDataStoredOnNewIsReadBackByASecondInstanceOnOpen()
        {
            var device = new FieldDevice.Device();
            var dataset = new DtmDataset();
            var first = Host(device, dataset);
            var created = new DeviceDtm();
            // A New initialization writes FormatId and a "DemoDataset" entry into the dataset.
            first.Initialize(created, DatasetState.New, null, null);
            Assert.Equal(FormatId, dataset.FormatId);
            Assert.Contains("DemoDataset", dataset.Keys);

            var reopened = new DeviceDtm();
            // A second host over the same device and dataset opens it, so its DTM must rebuild its
            // data from what the first one stored.
            Host(device, dataset).Initialize(reopened, DatasetState.Open, null, null);

            Assert.Equal(created.Dataset.ConstVariable, reopened.Dataset.ConstVariable);
            Assert.Equal(1, reopened.Dataset.DeviceAddresses.DeviceAddresses.Count);
        }

        [Fact]
        public void OpeningADatasetThatHoldsNoInstanceDataFails()
        {
            var host = Host(new FieldDevice.Device(), new DtmDataset());
            // Opening an empty dataset finds no instance data and throws
            // InvalidOperationException.
            Assert.Throws<InvalidOperationException>(() => host.Initialize(new DeviceDtm(), DatasetState.Open, null, null));
        }
    }
}
