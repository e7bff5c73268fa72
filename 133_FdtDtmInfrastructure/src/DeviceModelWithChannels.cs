/*
 * Adds child channels to a DeviceModel. On initialization it builds the objects that manage child
 * connections, the per-channel child topology and scanning, and creates or restores the channel
 * layout from persisted data. It also answers the UI requests that read or change the channel
 * count and the child connection delay. A subclass supplies only the ChildCommunication, through
 * CreateChildCommunication. The layout is kept in a ChannelsConfiguration, written back under the
 * key "ChannelsConfiguration" whenever the topology reports a change or the UI sets a new channel
 * count. Members that touch the child objects rely on OnInitialize having run first, since the
 * constructor leaves them null.
 */
using System.Collections.Generic;
using System;
using System.Linq;
using Fdt.Dtm.CommonComponent.Contract;
using Fdt.Dtm.Infrastructure.UserInterface.Messages;
using Fdt.Dtm.Infrastructure.DtmMessages;
using Fdt.Dtm.CommonComponent.Infrastructure.DtmOperations;
using Fdt.Dtm.CommonComponent.Contract.Topology;
using Fdt.Frame;

namespace Fdt.Dtm.Infrastructure
{
    public abstract class DeviceModelWithChannels : DeviceModel
    {
        #region (+) Constants

        /// <summary>
        /// Channel count for a dataset the user has just created; restored or partially modified
        /// datasets take the persisted count instead.
        /// </summary>
        private const int IntialChannelCount = 2;

        #endregion

        #region (-) Fields

        /// <summary>
        /// Bundles the three objects below; exposed through ChildCommunicationChannel and null
        /// until InitializeChannesSupport runs.
        /// </summary>
        private ChildCommunicationChannel _ChildCommunicationChannel;
        private ChildCommunication _ChildCommunication;
        private ChildSubTopology _ChildSubTopology;
        private ChildScanning _ChildScanning;
      
        /// <summary>
        /// Persisted channel layout; each save recomputes NumberOfChannels from ChannelTopology, so
        /// the two stay in step.
        /// </summary>
        private ChannelsConfiguration _ChannelsConfiguration;
        
        #endregion

        #region (-) Methods

        protected abstract ChildCommunication CreateChildCommunication();

        #endregion

        #region (*) DeviceModelWithChannnels

        /// <summary>
        /// Registers, through the base class, the UI and DTM message types this model adds; the
        /// child objects are created later, in InitializeChannesSupport.
        /// </summary>
        protected DeviceModelWithChannels()
        {
            _ChildCommunicationChannel = null;
            _ChildCommunication = null;
            _ChildSubTopology = null;
            _ChildScanning = null;
            _ChannelsConfiguration = null;

            // register ui messages to be handled:
            AddKnownUiMessageType(typeof(GetChildConnectionDelayRequestMessage));
            AddKnownUiMessageType(typeof(GetChildConnectionDelayResponseMessage));
            AddKnownUiMessageType(typeof(GetNumberOfChannelsRequestMessage));
            AddKnownUiMessageType(typeof(GetNumberOfChannelsResponseMessage));
            AddKnownUiMessageType(typeof(NumberOfChannelsChangedEventMessage));
            AddKnownUiMessageType(typeof(SetChildConnectionDelayRequestMessage));
            AddKnownUiMessageType(typeof(SetChildConnectionDelayResponseMessage));
            AddKnownUiMessageType(typeof(SetNumberOfChannelsRequestMessage));
            AddKnownUiMessageType(typeof(SetNumberOfChannelsResponseMessage));

            // register dtm messages to process:
            AddKnownDtmMessageType(typeof(GoOnlineRequestMessage));
            AddKnownDtmMessageType(typeof(GoOnlineResponseMessage));
        }

        #endregion

        #region (*) Members

        #region (+) From DeviceModel

        /// <summary>
        /// Returns null here; the property is not sealed, so a subclass can still override it.
        /// </summary>
        public override IOnlineOperation OnlineOperations
        {
            get { return null; }
        }

        /// <summary>
        /// Sealed so subclasses cannot replace the channel bundle; null until OnInitialize has run.
        /// </summary>
        public sealed override ChildCommunicationChannel ChildCommunicationChannel
        {
            get { return _ChildCommunicationChannel; }
        }

        #endregion

        #region (+) Life span management

        /// <summary>
        /// Channel setup is the whole of this model's initialization step.
        /// </summary>
        protected override void OnInitialize(DatasetState datasetState, Fdt.FdtList<Frame.ChangedTopologyNodes> newChildTopology)
        {
            InitializeChannesSupport(datasetState, newChildTopology);
        }
        #endregion

        #region (+) Messages

        /// <summary>
        /// Handles the four channel and delay requests here and passes every other request type to
        /// the base class. Each request is matched by its runtime type and cast only after that
        /// check succeeds.
        /// </summary>
        protected override DtmResponseMessage ProcessUiMessage(DtmRequestMessage requestMessage, Fdt.ProgressCallback<Fdt.FdtList<DtmResponseMessage>> progressCallback, DtmOperationContext asyncOperationContext, DtmOperationCancellationToken cancellationToken)
        {
            DtmResponseMessage result;

            if (requestMessage is GetNumberOfChannelsRequestMessage)
            {
                result = ProcessGetNumberOfChannels();
            }
            else if (requestMessage is SetNumberOfChannelsRequestMessage)
            {
                result = ProcessSetNumberOfChannels((SetNumberOfChannelsRequestMessage)requestMessage);
            }
            else if (requestMessage is GetChildConnectionDelayRequestMessage)
            {
                result = ProcessUiGetChildConnectionDelay();
            }
            else if (requestMessage is SetChildConnectionDelayRequestMessage)
            {
                result = ProcessUiSetChildConnectionDelay((SetChildConnectionDelayRequestMessage)requestMessage);
            }
            else
            {
                result = base.ProcessUiMessage(requestMessage, progressCallback, asyncOperationContext, cancellationToken);
            }
            return result;
        }
        #endregion


        /// <summary>
        /// Needs OnInitialize to have run, because _ChildCommunication is null before that.
        /// </summary>
        public void AbortChildConnections()
        {
            _ChildCommunication.AbortConnections();
        }
        #endregion

        #region (+) Properties

        protected ChildSubTopology ChildSubTopology
        {
            get { return _ChildSubTopology; }
        }
        #endregion

        #region (+) Methods

        /// <summary>
        /// Creates the child objects first, because ChildCommunicationChannel needs all three, then
        /// builds the channels according to datasetState. New datasets get IntialChannelCount
        /// channels, while unmodified and partially modified ones rebuild from the persisted
        /// configuration with its recorded topology. Modified throws NotSupportedException and any
        /// other value ArgumentOutOfRangeException, in both cases after the child objects were
        /// already assigned.
        /// </summary>
        protected void InitializeChannesSupport(DatasetState datasetState, Fdt.FdtList<Frame.ChangedTopologyNodes> newChildTopology)
        {
            Logger.LogVerbose(this, "InitializeChannesSupport...");

            _ChildCommunication = CreateChildCommunication();
            // TopologyChanged is wired here, so every later topology change updates the host's
            // child flag and saves the configuration.
            _ChildSubTopology = new ChildSubTopology(DtmComponent) { TopologyChanged = OnTopologyChanged };
            _ChildScanning = new ChildScanning(DtmComponent);

            _ChildCommunicationChannel = new ChildCommunicationChannel(_ChildCommunication, _ChildSubTopology, _ChildScanning);

            switch (datasetState)
            {
                case DatasetState.CreatedByUser:
                    // ChannelTopology is not set here; SaveChannelsConfiguration assigns it later
                    // from the live topology.
                    _ChannelsConfiguration = new ChannelsConfiguration { NumberOfChannels = IntialChannelCount };
                    _ChildSubTopology.CreateChannels(IntialChannelCount, true);
                    break;

                case DatasetState.NotModified:
                    // The cast assumes the object stored under this key is a
                    // ChannelsConfiguration, as written by SaveChannelsConfiguration.
                    _ChannelsConfiguration = (ChannelsConfiguration)LoadPersistentData("ChannelsConfiguration", typeof(ChannelsConfiguration));
                    _ChildSubTopology.CreateChannels(_ChannelsConfiguration.NumberOfChannels, false, _ChannelsConfiguration.ChannelTopology);
                    break;

                case DatasetState.Modified:
                    throw new NotSupportedException("datasetState");

                case DatasetState.PartiallyModified:
                    #region PartiallyModified

                    _ChannelsConfiguration = (ChannelsConfiguration)LoadPersistentData("ChannelsConfiguration", typeof(ChannelsConfiguration));

                    // Each change swaps one child's system tag inside the channel its old node
                    // belonged to. For example, if the old node sits in channel c with tag A and
                    // the new node has tag B, channel c's set loses A and gains B. The edited
                    // layout is rebuilt below but not saved in this step.
                    foreach (var change in newChildTopology)
                    {
                        var channelSet = _ChannelsConfiguration.ChannelTopology[change.OldTopologyNode.ParentInfo.ChannelId];
                        channelSet.Remove(change.OldTopologyNode.DtmSystemTag);
                        channelSet.Add(change.NewTopologyNode.DtmSystemTag);
                    }
                    _ChildSubTopology.CreateChannels(_ChannelsConfiguration.NumberOfChannels, false, _ChannelsConfiguration.ChannelTopology);

                    #endregion
                    break;

                default:
                    throw new ArgumentOutOfRangeException("datasetState");
            }
        }

        /// <summary>
        /// Casts the base controller and throws InvalidCastException if it is of another type, so a
        /// model of this kind has to be given a CommunicationControllerWithChannels.
        /// </summary>
        private CommunicationControllerWithChannels CommunicationControllerInternal
        {
            get { return (CommunicationControllerWithChannels)CommunicationController; }
        }

        /// <summary>
        /// Called by ChildSubTopology; pushes the has-children flag to the controller first, then
        /// persists the layout.
        /// </summary>
        private void OnTopologyChanged(bool hasChilds)
        {
            // send Has child message to host
            CommunicationControllerInternal.HasChilds = hasChilds;

            SaveChannelsConfiguration();
        }

        /// <summary>
        /// Snapshots the live topology into the configuration and derives the count from it, so a
        /// topology with three channels stores NumberOfChannels = 3. It saves under the same key
        /// that InitializeChannesSupport loads from.
        /// </summary>
        private void SaveChannelsConfiguration()
        {
            // update configuration
            _ChannelsConfiguration.ChannelTopology = _ChildSubTopology.GetChannelTopology();
            _ChannelsConfiguration.NumberOfChannels = _ChannelsConfiguration.ChannelTopology.Count;

            // save configuration
            SavePersistentData("ChannelsConfiguration", _ChannelsConfiguration);
        }

        private DtmResponseMessage ProcessGetNumberOfChannels()
        {
            // Counts the live channel configurations, not the persisted count.
            GetNumberOfChannelsResponseMessage result = new GetNumberOfChannelsResponseMessage(_ChildSubTopology.ChannelConfigurations.Count());
            return result;
        }

        /// <summary>
        /// Rebuilds the channels with the requested count, saves them, then raises
        /// NumberOfChannelsChangedEventMessage. The stored count is taken from the rebuilt
        /// topology, not copied from the request, and the response carries no data.
        /// </summary>
        private DtmResponseMessage ProcessSetNumberOfChannels(SetNumberOfChannelsRequestMessage request)
        {
            SetNumberOfChannelsResponseMessage result = new SetNumberOfChannelsResponseMessage();

            _ChildSubTopology.CreateChannels(request.NewNumberOfChannels, true);

            SaveChannelsConfiguration();

            // update ui
            UpdateUiNumberOfChannels();

            return result;
        }

        private void UpdateUiNumberOfChannels()
        {
            DtmComponent.Functions.SendUiFunctionEvent(
              new NumberOfChannelsChangedEventMessage(
                _ChildSubTopology.ChannelConfigurations.Count()));
        }

        private DtmResponseMessage ProcessUiGetChildConnectionDelay()
        {
            // Read straight from the child communication object; the response reports this value
            // as seconds.
            int delaySeconds = _ChildCommunication.ChildConnectionDelay;

            return new GetChildConnectionDelayResponseMessage(delaySeconds);
        }

        private DtmResponseMessage ProcessUiSetChildConnectionDelay(SetChildConnectionDelayRequestMessage request)
        {
            // The requested value is passed on without any range check in this method.
            _ChildCommunication.ChildConnectionDelay = request.DelaySeconds;

            return new SetChildConnectionDelayResponseMessage();
        }

        #endregion
    }
}
