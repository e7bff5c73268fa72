// Stand-in for the FDT 2 standard library type Fdt.Dtm.Network.NetworkDataInfoChangedEventHandler: raised when the network data of a DTM changed.
using System;

namespace Fdt.Dtm.Network
{
    public delegate void NetworkDataInfoChangedEventHandler(Guid dtmSystemTag, Guid protocolId, FdtList<IdReference> changedNetworkDataItems);
}
