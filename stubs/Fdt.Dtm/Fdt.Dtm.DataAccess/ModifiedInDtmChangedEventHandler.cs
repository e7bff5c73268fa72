// Stand-in for the FDT 2 standard library type Fdt.Dtm.DataAccess.ModifiedInDtmChangedEventHandler: raised when the modified-in-DTM state of the data changed.
using System;

namespace Fdt.Dtm.DataAccess
{
    public delegate void ModifiedInDtmChangedEventHandler(Guid dtmSystemTag, bool modifiedInDtm);
}
