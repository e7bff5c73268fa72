// Stand-in for the FDT 2 standard library type Fdt.Dtm.Network.AddressInfoChangedEventHandler: raised when the device addresses of a DTM changed.
using System;

namespace Fdt.Dtm.Network
{
    public delegate void AddressInfoChangedEventHandler(Guid dtmSystemTag, Guid protocolId, FdtList<IdReference> changedDeviceAddresses);
}
