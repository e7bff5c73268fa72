// Stand-in for the FDT 2 standard library type Fdt.Dtm.TransactionCommittedEventHandler: notifies a DTM user interface that a transaction was committed in its DTM.
using System;

namespace Fdt.Dtm
{
    public delegate void TransactionCommittedEventHandler(object sender, EventArgs e);
}
