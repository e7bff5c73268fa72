// Stand-in for the FDT 2 standard library type Fdt.Dtm.DataAccess.ModifiedInDeviceChangedEventHandler: raised when the modified-in-device state of the data changed.
using System;

namespace Fdt.Dtm.DataAccess
{
    public delegate void ModifiedInDeviceChangedEventHandler(Guid dtmSystemTag, bool modifiedInDevice);
}
