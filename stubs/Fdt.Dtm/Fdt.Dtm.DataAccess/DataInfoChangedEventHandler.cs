// Stand-in for the FDT 2 standard library type Fdt.Dtm.DataAccess.DataInfoChangedEventHandler: raised when the description or value of accessible data changed.
using System;

namespace Fdt.Dtm.DataAccess
{
    public delegate void DataInfoChangedEventHandler(Guid dtmSystemTag, FdtList<IdReference> changedAccessibleData);
}
