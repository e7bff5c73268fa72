namespace Fdt.Dtm.Infrastructure
{
    using System;

    using Fdt.Dtm.Network;
    using Fdt.Dtm.Network.Hart;
    using Fdt.Hart;

    /// <summary>
    /// This class holds and manages the Network data.
    /// </summary>
    public sealed class NetworkDataContainer : INetworkData
    {
        /// <summary>
        /// The parent device model.
        /// </summary>
        private readonly DeviceModel _DeviceModel;

        /// <summary>
        /// The network data info.
        /// </summary>
        private readonly NetworkDataInfo _NetworkDataInfo;

        /// <summary>
        /// Initializes a new instance of the <see cref="NetworkDataContainer"/> class.
        /// </summary>
        /// <param name="deviceModel">
        /// The parent device model.
        /// </param>
        public NetworkDataContainer(DeviceModel deviceModel)
        {
            // The device model is kept so the address calls below can read and write its dataset
            // and reach the runtime tag of the owning DTM.
            this._DeviceModel = deviceModel;

            // The info is created once here, and every later call hands out or changes this same
            // instance.
            _NetworkDataInfo = new NetworkDataInfo(HartBasicInfo.ProtocolId, false);

            _NetworkDataInfo.NetworkDataItems = new FdtList<NetworkDataItem>();

            // The container starts with one HART item at index 0 holding polling address 7, so
            // GetNetworkDataInfo never returns an empty list.
            NetworkData<HartNetworkData> networkData = new NetworkData<HartNetworkData>(
                0,
                new HartNetworkData(7, HartNetworkData.PollingAddressRangeSelection.PollingAddress));

            _NetworkDataInfo.NetworkDataItems.Add(networkData);
        }

        /// <summary>
        /// Occurs when the available FDT addresses are changed.
        /// </summary>
        public event AddressInfoChangedEventHandler AddressInfoChanged;

        /// <summary>
        /// Occurs when the network data is changed.
        /// </summary>
        public event NetworkDataInfoChangedEventHandler NetworkDataInfoChanged;

        #region INetworkData methods

        /// <summary>
        /// Gets the active protocols.
        /// </summary>
        public FdtList<BusCategory> ActiveProtocols { get; set; }

        /// <summary>
        /// The get addresses info.
        /// </summary>
        /// <param name="protocolId">
        /// The protocol id.
        /// </param>
        /// <returns>
        /// The device addresses.
        /// </returns>
        public AddressInfo GetAddressInfo(Guid protocolId)
        {
            // The protocol id is not checked; the same address set is returned for any protocol.
            return _DeviceModel.Dataset.DeviceAddresses;
        }

        /// <summary>
        /// The set addresses info.
        /// </summary>
        /// <param name="deviceAddresses">
        /// The device addresses.
        /// </param>
        public void SetAddressInfo(AddressInfo deviceAddresses)
        {
            // The new addresses are stored before the event is raised, so handlers that read them
            // back see the new set.
            _DeviceModel.Dataset.DeviceAddresses = deviceAddresses;

            FdtList<IdReference> changedIdReferences = new FdtList<IdReference>();
            // Each device address becomes one id reference, so three addresses give three entries
            // in the changed list; a null deviceAddresses throws here after the dataset has
            // already been updated.
            foreach (DeviceAddress deviceAddress in deviceAddresses.DeviceAddresses)
            {
                changedIdReferences.Add(new IdReference(deviceAddress.Address));
            }

            // The change is reported under this DTM's system tag and under the protocol of the set
            // that was passed in.
            Guid dtmSystemTag = this._DeviceModel.DtmComponent.RuntimeInformation.DtmSystemTag;
            Guid protocolId = deviceAddresses.ProtocolId;

            RaiseAddressInfoChangedEvent(dtmSystemTag, protocolId, changedIdReferences);
        }

        /// <summary>
        /// The get network data info.
        /// </summary>
        /// <param name="protocolId">
        /// The protocol id.
        /// </param>
        /// <returns>
        /// The NetworkDataInfo.
        /// </returns>
        public NetworkDataInfo GetNetworkDataInfo(Guid protocolId)
        {
            return _NetworkDataInfo;
        }

        /// <summary>
        /// The set network data.
        /// </summary>
        /// <param name="networkData">
        /// The network data.
        /// </param>
        public void SetNetworkData(NetworkData networkData)
        {
            // In release builds the assert is gone and a null argument is silently ignored, so the
            // stored item stays unchanged.
            System.Diagnostics.Debug.Assert(networkData != null, string.Empty);
            if (networkData != null)
            {
                // Setting network data replaces the whole list with the single given item rather
                // than adding to it.
                _NetworkDataInfo.NetworkDataItems.Clear();
                _NetworkDataInfo.NetworkDataItems.Add(networkData);
            }
        }

        /// <summary>
        /// The on network data info changed.
        /// </summary>
        /// <param name="dtmSystemTag">
        /// The dtm system tag.
        /// </param>
        /// <param name="protocolid">
        /// The protocolid.
        /// </param>
        /// <param name="changednetworkdataitems">
        /// The changednetworkdataitems.
        /// </param>
        internal void OnNetworkDataInfoChanged(Guid dtmSystemTag, Guid protocolid, FdtList<IdReference> changednetworkdataitems)
        {
            // The handler is only invoked when someone has subscribed, so raising with no
            // listeners does nothing.
            if (NetworkDataInfoChanged != null)
            {
                NetworkDataInfoChanged(dtmSystemTag, protocolid, changednetworkdataitems);
            }
        }

        /// <summary>
        /// Raises the event "AddressInfoChanged" to
        /// inform about changed device addresses.
        /// </summary>
        /// <param name="dtmSystemTag">
        /// The dtm system tag.
        /// </param>
        /// <param name="protocolId">
        /// The protocol id.
        /// </param>
        /// <param name="changedDeviceAddresses">
        /// The changed device addresses.
        /// </param>
        public void RaiseAddressInfoChangedEvent(Guid dtmSystemTag, Guid protocolId, FdtList<IdReference> changedDeviceAddresses)
        {
            // The null check and the call read the event field twice, so a handler removed on
            // another thread between them can cause a null call.
            if (AddressInfoChanged != null)
            {
                AddressInfoChanged(dtmSystemTag, protocolId, changedDeviceAddresses);
            }
        }
        #endregion
    }
}
