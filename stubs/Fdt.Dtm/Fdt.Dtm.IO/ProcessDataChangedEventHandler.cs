// Stand-in for the FDT 2 standard library type Fdt.Dtm.IO.ProcessDataChangedEventHandler: raised when IO signals of a DTM changed.
using System;

namespace Fdt.Dtm.IO
{
    public delegate void ProcessDataChangedEventHandler(Guid dtmSystemTag, Guid protocolId, FdtList<IdReference> changedIOSignalInfos);
}
