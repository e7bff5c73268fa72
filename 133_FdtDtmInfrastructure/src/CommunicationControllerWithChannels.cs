using Fdt.Communication;
using Fdt.Dtm.CommonComponent.Contract;
using Fdt.Dtm.CommonComponent.Infrastructure;

namespace Fdt.Dtm.Infrastructure
{
    /// <summary>
    /// Abstrakte Klasse für einen CommunicationController welcher Kindkomponenten
    /// verwaltet.
    /// </summary>
    public abstract class CommunicationControllerWithChannels : CommunicationController
    {
        private bool _HasChilds = false;
        private bool _HasActiveChilds = false;

        #region Constructor
        /// <summary>
        /// The model must be a DeviceModelWithChannels, because the private DeviceModel property
        /// casts whatever GetDeviceModel returns to that type.
        /// </summary>
        protected CommunicationControllerWithChannels(IDtmComponent dtmComponent, DeviceModelWithChannels deviceModel)
            : base(dtmComponent, deviceModel)
        {
        }
        #endregion

        #region CommunicationController
        /// <summary>
        /// Child connections are aborted as soon as the parent channel starts disconnecting, so no
        /// child keeps communicating through a channel that is going away.
        /// </summary>
        protected override void OnBeginParentChannelDisconnect()
        {
            DeviceModel.AbortChildConnections();
        }

        public override string GetCommunicationState()
        {
            lock (SyncObject)
            {
                // Both flags are read under the same lock that their setters take, so the reported
                // pair reflects one moment.
                return string.Format("{0}, HasActiveChilds={1}, HasChilds={2}", base.GetCommunicationState(), _HasActiveChilds, _HasChilds);
            }
        }

        protected override bool IsConnectNeedeOnStartCommunication
        {
            get
            {
                // Mit Kindern (HasChilds) oder im Online-Zustand (IsOnline) wird nur bei automatischem Connect connected.
                bool connectNeeded = true;
                // When the base already demands a connect, the child and online checks are skipped
                // and a connect is always needed.
                if (false == base.IsConnectNeedeOnStartCommunication)
                {
                    if (HasChilds || IsOnline)
                    {
                        // With children or while online, starting communication connects only in
                        // AutomaticConnect mode.
                        connectNeeded = (ConnectMode.AutomaticConnect == ConnectMode);
                    }
                }
                return connectNeeded;
            }
        }
        #endregion

        #region ICommunicationController
        /// <summary>
        /// An abort on the parent channel is passed on to every child connection.
        /// </summary>
        protected override void ParentChannelAbortCallback(AbortMessage abortMessage)
        {
            DeviceModel.AbortChildConnections();
        }
        #endregion

        #region Properties
        /// <summary>
        /// true, wenn der CommunicationController Kindkomponenten hat.
        /// </summary>
        public bool HasChilds
        {
            get
            {
                // Every access to the flags goes through SyncObject, the same lock used by the
                // combined state properties below.
                lock (SyncObject)
                {
                    return _HasChilds;
                }
            }
            set
            {
                lock (SyncObject)
                {
                    _HasChilds = value;
                }
            }
        }

        /// <summary>
        /// true, wenn die Kindkomponenten im Betrieb genutzt werden.
        /// </summary>
        public bool HasActiveChilds
        {
            get
            {
                lock (SyncObject)
                {
                    return _HasActiveChilds;
                }
            }
            set
            {
                lock (SyncObject)
                {
                    _HasActiveChilds = value;
                }
            }
        }

        /// <summary>
        /// true, wenn die Kindkomponenten im Betrieb genutzt werden und ein Connect möglich ist.
        /// </summary>
        public bool IsConnectPending
        {
            get
            {
                lock (SyncObject)
                {
                    // Active children and CanConnect are checked together under one lock, so a
                    // setter cannot change the flag between the two reads.
                    return (_HasActiveChilds && CanConnect);
                }
            }
        }

        /// <summary>
        /// Connect der Kindkomponenten möglich?
        /// </summary>
        public bool CanConnectChild
        {
            get
            {
                lock (SyncObject)
                {
                    // A child may connect only while communication is allowed and no disconnect is
                    // running.
                    return (CommunicationAllowed && false == DisconnectInProgress);
                }
            }
        }

        /// <summary>
        /// true, wenn die Kindkomponenten im Betrieb _nicht_ genutzt werden und ein Disconnect möglich ist.
        /// </summary>
        public bool IsDisconnectPending
        {
            get
            {
                lock (SyncObject )
                {
                    // This is the inverse of IsConnectPending on the flag: inactive children plus
                    // a possible disconnect.
                    return (false == _HasActiveChilds && CanDisconnect);
                }
            }
        }

        /// <summary>
        /// The cast throws InvalidCastException if the stored model is of another type.
        /// </summary>
        private DeviceModelWithChannels DeviceModel { get { return (DeviceModelWithChannels)GetDeviceModel(); } }
        #endregion
    }
}
