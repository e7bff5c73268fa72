/*
 * Tracks which child DTMs sit on which communication channel of a DTM and enforces limits on how
 * many may be added, overall and per channel. CreateChannels must run first: it builds the channel
 * list and the channel-to-children map that every later call reads. The FDT topology callbacks
 * then run as DtmOperations started on the owning component; the Validate calls check the map and
 * the ChildAdded/ChildRemoved calls change it. All reads and writes of the map and the child count
 * happen under one lock object, and each change to the topology ends by calling TopologyChanged
 * with whether any children remain.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Fdt.Communication;
using Fdt.Dtm.CommonComponent.Contract;
using Fdt.Dtm.CommonComponent.Contract.DtmOperations;
using Fdt.Dtm.CommonComponent.Contract.Topology;
using Fdt.Dtm.CommonComponent.Infrastructure.DtmOperations;
using Fdt.Hart;

namespace Fdt.Dtm.Infrastructure
{
    public sealed class ChildSubTopology : IChildSubTopology
    {
        #region Constants

        /// <summary>
        /// With these defaults a second child is the last one accepted, both overall and on a
        /// single channel, unless a caller changes the limits.
        /// </summary>
        private const int DefaultMaxChildDtms = 2;
        private const int DefaultMaxChildDtmsPerChannel = 2;

        #endregion

        #region Fields

        private readonly IDtmComponent _DtmComponent;
        /// <summary>
        /// Maps channel id to the system tags of the child DTMs on that channel; CreateChannels
        /// replaces the whole dictionary rather than editing it.
        /// </summary>
        private Dictionary<string, HashSet<Guid>> _ChannelChildDtms;
        /// <summary>
        /// Cached sum of all set sizes in _ChannelChildDtms, kept in step by CreateChannels,
        /// ChildAdded and ChildRemoved so the limit check does not recount.
        /// </summary>
        private int _ChildDtmCount;
        /// <summary>
        /// Guards both _ChannelChildDtms and _ChildDtmCount; the two are always changed together
        /// under this lock.
        /// </summary>
        private readonly object _ChannelChildDtmsSyncObject;

        #endregion

        #region Constructors

        public ChildSubTopology(IDtmComponent dtmComponent)
        {
            _DtmComponent = dtmComponent;
            _ChildDtmCount = 0;
            _ChannelChildDtms = new Dictionary<string, HashSet<Guid>>();
            _ChannelChildDtmsSyncObject = new object();
            TopologyChanged = null;

            MaxChildDtms = DefaultMaxChildDtms;
            MaxChildDtmsPerChannel = DefaultMaxChildDtmsPerChannel;
        }

        #endregion

        #region Properties

        public int MaxChildDtms { get; set; }

        public int MaxChildDtmsPerChannel { get; set; }

        /// <summary>
        /// Null until CreateChannels runs, so GetFreeChannel fails if called before it.
        /// </summary>
        public IEnumerable<CommunicationChannelConfiguration> ChannelConfigurations { get; private set; }

        #endregion

        #region IChildSubTopology

        /// <summary>
        /// Write-only callback; the bool passed is true while at least one child DTM is registered.
        /// </summary>
        public Action<bool> TopologyChanged { private get; set; }

        /// <summary>
        /// Builds channel ids from the index, so count 3 gives "channel0", "channel1" and
        /// "channel2", each offering only the primary HART bus category.
        /// </summary>
        public void CreateChannels(int count, bool reconfigureChannels, Dictionary<string, HashSet<Guid>> channelChildDtms = null)
        {
            var channelConfigurations = new List<CommunicationChannelConfiguration>();
            BusCategory busCategory = HartBasicInfo.CreateBusCategory(BusCategory.CategoryType.Primary);
            for (int i = 0; i < count; i++)
            {
                var channelConfiguration = new CommunicationChannelConfiguration("channel" + i, "HART Channel " + i, new List<BusCategory> { busCategory });
                channelConfigurations.Add(channelConfiguration);
            }

            ChannelConfigurations = channelConfigurations;

            if (reconfigureChannels)
            {
                // Update the communication channels in order to get real communication channels from the channel information.
                _DtmComponent.Channels.SetCommunicationChannels(channelConfigurations);
            }

            // When no map is passed, each new channel keeps its old child set if the id existed
            // before, else gets an empty set. Example: old map channel0 with one child, new count
            // 2, gives channel0 with that child and channel1 empty, so the count becomes 1;
            // children on ids that no longer exist drop out of the count.
            lock (_ChannelChildDtmsSyncObject)
            {
                if (channelChildDtms == null)
                {
                    channelChildDtms = new Dictionary<string, HashSet<Guid>>();
                    foreach (CommunicationChannelConfiguration channelConfiguration in channelConfigurations)
                    {
                        HashSet<Guid> existingChildDtmList = _ChannelChildDtms.ContainsKey(channelConfiguration.Id)
                            ? _ChannelChildDtms[channelConfiguration.Id] : new HashSet<Guid>();
                        
                        channelChildDtms.Add(channelConfiguration.Id, existingChildDtmList);
                    }
                }

                _ChannelChildDtms = channelChildDtms;
                // The count is recomputed from the map actually stored, which keeps it correct
                // when the caller supplies its own map.
                _ChildDtmCount = channelChildDtms.Sum(channel => channel.Value.Count);
            }

            OnTopologyChanged();
        }

        /// <summary>
        /// Returns the live dictionary itself, not a copy, so the lock covers only the read of the
        /// field.
        /// </summary>
        public Dictionary<string, HashSet<Guid>> GetChannelTopology()
        {
            lock (_ChannelChildDtmsSyncObject)
            {
                return _ChannelChildDtms;
            }
        }

        /// <summary>
        /// Picks the first channel, in creation order, that offers the protocol as a primary bus
        /// category and still has room under MaxChildDtmsPerChannel; First throws when no channel
        /// qualifies.
        /// </summary>
        public ChannelReference GetFreeChannel(Guid supportedProtocolId)
        {
            CommunicationChannelConfiguration channelConfiguration;
            lock (_ChannelChildDtmsSyncObject)
            {
                channelConfiguration = ChannelConfigurations.First(channelConfig => channelConfig.InitiallySupportedProtocols.Any(busCategory =>
                   busCategory.CommunicationType == BusCategory.CategoryType.Primary  && busCategory.ProtocolId == supportedProtocolId) &&
                        _ChannelChildDtms[channelConfig.Id].Count < MaxChildDtmsPerChannel);
            }

            // The reference combines this DTM's own system tag with the chosen channel id.
            return new ChannelReference(_DtmComponent.RuntimeInformation.DtmSystemTag, channelConfiguration.Id);
        }
        
        private void OnTopologyChanged()
        {
            if (TopologyChanged != null)
            {
                // Invoked outside the lock by the add and remove paths, so a handler that calls
                // back into this class does not run while the map is locked.
                TopologyChanged(_ChildDtmCount > 0);
            }
        }

        /// <summary>
        /// Linear search over every channel; returns null when the tag is on none. Callers already
        /// holding the lock re-enter it, which the C# lock allows on the same thread.
        /// </summary>
        private string GetChannelOfChildDtm(Guid childDtmSystemTag)
        {
            lock (_ChannelChildDtmsSyncObject)
            {
                foreach (var channel in _ChannelChildDtms)
                {
                    if (channel.Value.Contains(childDtmSystemTag))
                    {
                        return channel.Key;
                    }
                }
            }

            return null;
        }

        #endregion

        #region IChildSubTopology Members
                
        /// <summary>
        /// Result is true only if the child is new, the channel exists and neither limit is
        /// reached.
        /// </summary>
        public IAsyncResult BeginValidateAddChild(string channelId, TypeInfo typeInfo, Guid dtmSystemTag, Guid dtmSystemTagOfPredecessor, AsyncCallback callback, object asyncState)
        {
            var operation = new DtmOperation<bool>("ChildSubTopology.ValidateAddChild", 
                op =>
                {
                    lock (_ChannelChildDtmsSyncObject)
                    {
                        //Check if created with same ChildGUID;
                        if (GetChannelOfChildDtm(dtmSystemTag) != null)
                        {
                            return false;
                        }

                        // An unknown channel id is treated as a configuration error rather than a
                        // refusal.
                        if (!_ChannelChildDtms.ContainsKey(channelId))
                        {
                            throw new FdtConfigurationErrorException();
                        }

                        // Example: with MaxChildDtms 2 and one child on each of two channels, the
                        // count is 2 and any further add is refused, even on a channel with room.
                        if (_ChildDtmCount >= MaxChildDtms)
                        {
                            return false;
                        }
                        
                        if (_ChannelChildDtms[channelId].Count >= MaxChildDtmsPerChannel)
                        {
                            return false;
                        }
                    }
                    
                    return true;
                }, callback, asyncState);
            // ExclusiveLocal is used for every topology operation here, so these operations run
            // under the component's exclusive execution mode.
            _DtmComponent.DtmOperation.Start(operation, DtmOperationExecutionType.ExclusiveLocal);
            return operation;
        }

        public bool EndValidateAddChild(IAsyncResult asyncResult)
        {
            // Blocks on or returns the operation's result; the cast requires the IAsyncResult from
            // BeginValidateAddChild.
            return ((DtmOperation<bool>)asyncResult).GetResult();
        }

        
        public IAsyncResult BeginChildAdded(string channelId, TypeInfo typeInfo, Guid dtmSystemTag, Guid dtmSystemTagOfPredecessor, AsyncCallback callback, object asyncState)
        {
            var operation = new DtmOperation("ChildSubTopology.ChildAdded", 
                op =>
                {
                    // Adds without rechecking limits, relying on a prior ValidateAddChild; the
                    // indexer throws if channelId is not in the map.
                    lock (_ChannelChildDtmsSyncObject)
                    {
                        _ChannelChildDtms[channelId].Add(dtmSystemTag);
                        _ChildDtmCount++;
                    }
                    // Notification follows the lock so the handler sees the updated count.
                    OnTopologyChanged();
                }, callback, asyncState);
            _DtmComponent.DtmOperation.Start(operation, DtmOperationExecutionType.ExclusiveLocal);
            return operation;
        }

        public void EndChildAdded(IAsyncResult asyncResult)
        {
            try
            {
                // A cancelled operation is not waited on, and any exception from waiting is
                // swallowed by the catch below.
                var operation = asyncResult as DtmOperation;
                if (!operation.IsCancelled)
                {
                    operation.Wait();
                }
            }
            catch (Exception)
            {
                // The method is called within a "fire and forget" context. If it fails, the framework will cancel the operation later in time.
            }
        }

        public IAsyncResult BeginValidateRemoveChild(string channelId, Guid dtmSystemTag, AsyncCallback callback, object asyncState)
        {
            var operation = new DtmOperation<bool>("ChildSubTopology.ValidateRemoveChild", 
                (op) =>
                {
                    lock (_ChannelChildDtmsSyncObject)
                    {
                        if (!_ChannelChildDtms.ContainsKey(channelId))
                        {
                            throw new FdtConfigurationErrorException();
                        }

                        // True only when the child is registered on exactly the named channel; a
                        // tag on another channel or on none gives false.
                        return GetChannelOfChildDtm(dtmSystemTag) == channelId;
                    }
                }, callback, asyncState);
            _DtmComponent.DtmOperation.Start(operation, DtmOperationExecutionType.ExclusiveLocal);
            return operation;
        }

        public bool EndValidateRemoveChild(IAsyncResult asyncResult)
        {
            return ((DtmOperation<bool>)asyncResult).GetResult();
        }

        public IAsyncResult BeginChildRemoved(string channelId, Guid dtmSystemTag, AsyncCallback callback, object asyncState)
        {
            var operation = new DtmOperation("ChildSubTopology.ChildRemoved", 
                op =>
                {
                    lock (_ChannelChildDtmsSyncObject)
                    {
                        // Guards the count against going below zero when nothing is registered.
                        if (_ChildDtmCount == 0)
                        {
                            throw new FdtOperationFailedException("Failed to remove a child DTM. No child DTMs is available.");
                        }

                        // The count is decreased whether or not the tag was in that channel's set,
                        // so callers are expected to have passed ValidateRemoveChild first.
                        _ChannelChildDtms[channelId].Remove(dtmSystemTag);
                        _ChildDtmCount--;
                    }

                    OnTopologyChanged();
                }, callback, asyncState);
            _DtmComponent.DtmOperation.Start(operation, DtmOperationExecutionType.ExclusiveLocal);
            return operation;
        }

        public void EndChildRemoved(IAsyncResult asyncResult)
        {
            try
            {
                var operation = asyncResult as DtmOperation;
                if (!operation.IsCancelled)
                {
                    operation.Wait();
                }
            }
            catch (Exception)
            {
                // The method is called within a "fire and forget" context. If it fails, the framework will cancel the operation later in time.
            }
        }

        public IAsyncResult BeginValidateRepositionChild(string channelId, Guid dtmSystemTag, Guid dtmSystemTagOfPredecessor, AsyncCallback callback, object asyncState)
        {
            // Repositioning is always accepted, since only channel membership is tracked and not
            // order.
            var operation = new DtmOperation<bool>("ChildSubTopology.ValidateRepositionChild", 
                op => true, callback, asyncState);
            _DtmComponent.DtmOperation.Start(operation, DtmOperationExecutionType.ExclusiveLocal);
            return operation;
        }

        public bool EndValidateRepositionChild(IAsyncResult asyncResult)
        {
            return ((DtmOperation<bool>)asyncResult).GetResult();
        }

        public IAsyncResult BeginChildRepositioned(string channelId, Guid dtmSystemTag, Guid dtmSystemTagOfPredecessor, AsyncCallback callback, object asyncState)
        {
            var operation = new DtmOperation("ChildSubTopology.ChildRepositioned",
                op =>
                {
                    // The command track does not contain any information about a child DTM's (HART) address,
                    // nor does the topology, thus we do not care about this notification.
                }, callback, asyncState);
            _DtmComponent.DtmOperation.Start(operation, DtmOperationExecutionType.ExclusiveLocal);
            return operation;
        }

        public void EndChildRepositioned(IAsyncResult asyncResult)
        {
            try
            {
                var operation = asyncResult as DtmOperation;
                if (!operation.IsCancelled)
                {
                    operation.Wait();
                }
            }
            catch (Exception)
            {
                // The method is called within a "fire and forget" context. If it fails, the framework will cancel the operation later in time.
            }
        }

        #region Set Device Address

        public IAsyncResult BeginSetChildrenAddresses(string channelId, FdtList<DeviceAddressInfo> addressList, SetDeviceAddressMethod setAddressMode, ProgressCallback progress, AsyncCallback callback, object asyncState)
        {
            // Runs with progress support but reports no progress; the list passed in is returned
            // unchanged, so callers get back exactly the addresses they sent.
            var dtmOperation = new DtmOperation<FdtList<DeviceAddressInfo>>("SetChildrenAddresses",
                operationContext => 
                {
                    // we can not modify addresses, so just return the list we already have

                    return addressList;
                },
                callback, asyncState
            );
            _DtmComponent.DtmOperation.Start(dtmOperation, DtmOperationExecutionType.ExclusiveLocalWithProgress);
            return dtmOperation;
        }

        public FdtList<DeviceAddressInfo> EndSetChildrenAddresses(IAsyncResult asyncResult)
        {
            // The cast requires the IAsyncResult from BeginSetChildrenAddresses.
            return ((DtmOperation<FdtList<DeviceAddressInfo>>)asyncResult).GetResult();
        }

        #endregion

        #endregion

    }

}
