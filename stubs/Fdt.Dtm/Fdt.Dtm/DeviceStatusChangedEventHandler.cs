// Stand-in for the FDT 2 standard library type Fdt.Dtm.DeviceStatusChangedEventHandler: tells the frame that the device status of the DTM with the given system tag changed.
using System;

namespace Fdt.Dtm
{
    public delegate void DeviceStatusChangedEventHandler(Guid dtmSystemTag, DeviceStatus deviceStatus);
}
