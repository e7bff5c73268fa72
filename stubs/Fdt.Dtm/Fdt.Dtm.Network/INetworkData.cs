// Stand-in for the FDT 2 standard library type Fdt.Dtm.Network.INetworkData: the network (address) data of a DTM: its device addresses and bus parameters per protocol.
using System;

namespace Fdt.Dtm.Network
{
    public interface INetworkData
    {
        event AddressInfoChangedEventHandler AddressInfoChanged;

        event NetworkDataInfoChangedEventHandler NetworkDataInfoChanged;

        FdtList<BusCategory> ActiveProtocols { get; set; }

        AddressInfo GetAddressInfo(Guid protocolId);

        void SetAddressInfo(AddressInfo deviceAddresses);

        NetworkDataInfo GetNetworkDataInfo(Guid protocolId);

        void SetNetworkData(NetworkData networkData);
    }
}
