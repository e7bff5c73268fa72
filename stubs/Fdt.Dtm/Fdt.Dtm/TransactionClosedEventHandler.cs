// Stand-in for the FDT 2 standard library type Fdt.Dtm.TransactionClosedEventHandler: notifies a DTM user interface that a transaction was closed in its DTM.
using System;

namespace Fdt.Dtm
{
    public delegate void TransactionClosedEventHandler(object sender, EventArgs e);
}
