/*
 * Forwards every IDeviceModel and IUserInterfaceConnector member to a concrete DeviceModel. A
 * subclass builds that model through CreateDeviceModel when Initialize runs, choosing it by the
 * component's active device type. The _DeviceModel field is the only state, and most members are
 * pass-throughs to it. Initialize therefore has to be called before any other forwarding member;
 * until then the field is null and each of them throws NullReferenceException. The two
 * custom-configuration properties return null instead of delegating. Release and message
 * processing each run as a Begin/End pair handed to that same model.
 */
using Fdt.Dtm.CommonComponent.Contract;
using Fdt.Dtm.CommonComponent.Contract.Topology;
using Fdt.Dtm.CommonComponent.Contract.UserInterface;
using Fdt.Dtm.AccessControl;
using System;
using System.Collections.Generic;
using Fdt.Dtm.CommonComponent.Contract.DtmOperations;

namespace Fdt.Dtm.Infrastructure
{
    public abstract class DeviceModelProxy : Fdt.Dtm.CommonComponent.Contract.IDeviceModel, Fdt.Dtm.CommonComponent.Contract.UserInterface.IUserInterfaceConnector
    {
        /// <summary>
        /// Assigned on each Initialize call; every forwarding member reads it without a null check.
        /// </summary>
        private DeviceModel _DeviceModel = null;

        /// <summary>
        /// Factory hook that receives dtmComponent.RuntimeInformation.ActiveDeviceType, so a
        /// subclass can return a model matching the active device type; the returned model is
        /// initialized straight after.
        /// </summary>
        protected abstract DeviceModel CreateDeviceModel(Guid activeDeviceType);

        #region *** IDeviceModel ***

        #region (*) Properties

        public Fdt.Dtm.Network.INetworkData NetworkData
        {
            get { return _DeviceModel.NetworkData; }
        }
        /// <summary>
        /// Returns null without consulting the model, unlike the neighbouring properties.
        /// </summary>
        public Fdt.Dtm.AccessControl.IDeviceCustomConfiguration DeviceCustomConfiguration
        {
            get { return null; }
        }

        public Fdt.Dtm.AccessControl.IInstanceCustomConfiguration InstanceCustomConfiguration
        {
            get { return null; }
        }
        public Fdt.Dtm.DataAccess.IInstanceData InstanceData
        {
            get { return _DeviceModel.InstanceData; }
        }

        public Fdt.Dtm.IO.IProcessData ProcessData
        {
            get { return _DeviceModel.ProcessData; }
        }

        public Fdt.Dtm.ProcessImage.IProcessImage ProcessImage
        {
            get { return _DeviceModel.ProcessImage; }
        }

        public IDtmMessageConnector DtmMessageConnector
        {
            get { return _DeviceModel.DtmMessageConnector; }
        }

        public INetworkInfoValidation NetworkInfoValidation
        {
            get { return _DeviceModel.NetworkInfoValidation; }
        }

        public Fdt.Dtm.DataAccess.IDeviceData DeviceData
        {
            get { return _DeviceModel.DeviceData; }
        }

        public IComparison Comparison
        {
            get { return _DeviceModel.Comparison; }
        }

        public Fdt.Dtm.Network.IPorts Ports
        {
            get { return _DeviceModel.Ports; }
        }

        #endregion

        #region (*) IDeviceModels lifespan methods

        /// <summary>
        /// dtmComponent is checked first because its RuntimeInformation is read to pick the model.
        /// The model is created and stored before its own Initialize gets the same four arguments,
        /// so the field already holds the new model if that call throws.
        /// </summary>
        public void Initialize(IDtmComponent dtmComponent, DatasetState datasetState, Fdt.FdtList<Frame.ChangedTopologyNodes> newChildTopology, ProgressCallback progressCallback)
        {
            if (dtmComponent == null)
            {
                throw new ArgumentNullException("dtmComponent");
            }
            _DeviceModel = CreateDeviceModel(dtmComponent.RuntimeInformation.ActiveDeviceType);
            _DeviceModel.Initialize(dtmComponent, datasetState, newChildTopology, progressCallback);
        }

        /// <summary>
        /// The IAsyncResult comes from the model, so the same object must later be passed to
        /// EndRelease, which hands it back to that model.
        /// </summary>
        public IAsyncResult BeginRelease(bool deleteInstance, ProgressCallback progress, AsyncCallback callback, object asyncState)
        {
            return _DeviceModel.BeginRelease(deleteInstance, progress, callback, asyncState);
        }

        public void EndRelease(IAsyncResult asyncResult)
        {
            _DeviceModel.EndRelease(asyncResult);
        }

        public IDeviceModelRoleAccess CreateDeviceModelRoleAccess(Guid roleId)
        {
            return _DeviceModel.CreateDeviceModelRoleAccess(roleId);
        }

        public void PossibleDeadlockDetected(DtmDiagnosticInformation diagnosticInformation)
        {
            _DeviceModel.PossibleDeadlockDetected(diagnosticInformation);
        }

        #endregion

        #endregion

        #region *** IUserInterfaceConnector  ***

        #region (*) Properties

        /// <summary>
        /// Returns the model's own connector rather than this proxy, even though the proxy also
        /// implements IUserInterfaceConnector.
        /// </summary>
        public Fdt.Dtm.CommonComponent.Contract.UserInterface.IUserInterfaceConnector UserInterfaceConnector
        {
            get { return _DeviceModel.UserInterfaceConnector; }
        }

        public Fdt.Dtm.Functions.ICommandFunction CommandFunction
        {
            get { return _DeviceModel.CommandFunction; }
        }

        public IOnlineOperation OnlineOperations
        {
            get { return _DeviceModel.OnlineOperations; }
        }

        public ChildCommunicationChannel ChildCommunicationChannel
        {
            get { return _DeviceModel.ChildCommunicationChannel; }
        }
        
        public ICommunicationController CommunicationController
        {
            get { return _DeviceModel.CommunicationController; }
        }

        public IReporting Reporting
        {
            get { return _DeviceModel.Reporting; }
        }

        public IHardwareInformation HardwareInformation
        {
            get { return _DeviceModel.HardwareInformation; }
        }

        public IChildDtmEvents ChildDtmEvents
        {
            get { return _DeviceModel.ChildDtmEvents; }
        }

        #endregion

        #region (*) Methods

        /// <summary>
        /// The caller keeps the model's IAsyncResult and passes it to CancelProcessMessages or
        /// EndProcessMessages, which forward it unchanged.
        /// </summary>
        public IAsyncResult BeginProcessMessages(IEnumerable<DtmRequestMessage> requestMessages, ProgressCallback<Fdt.FdtList<DtmResponseMessage>> progressCallback, AsyncCallback callback, object asyncState)
        {
            return _DeviceModel.BeginProcessMessages(requestMessages, progressCallback, callback, asyncState);
        }

        public void CancelProcessMessages(IAsyncResult asyncResult)
        {
            _DeviceModel.CancelProcessMessages(asyncResult);
        }

        public IEnumerable<DtmResponseMessage> EndProcessMessages(IAsyncResult asyncResult)
        {
            return _DeviceModel.EndProcessMessages(asyncResult);
        }

        public void RegisterUserInterface(int functionId, Guid invokeId)
        {
            _DeviceModel.RegisterUserInterface(functionId, invokeId);
        }

        public void UnregisterUserInterface(Guid invokeId)
        {
            _DeviceModel.UnregisterUserInterface(invokeId);
        }

        /// <summary>
        /// The cast reaches the model's IUserInterfaceConnector member, which matters if the model
        /// implements that member explicitly.
        /// </summary>
        public IEnumerable<Type> KnownMessageTypes
        {
            get { return ((Fdt.Dtm.CommonComponent.Contract.UserInterface.IUserInterfaceConnector)_DeviceModel).KnownMessageTypes; }
        }

        #endregion

        #endregion
    }  
}
