// Stand-in for the FDT 2 standard library type Fdt.Dtm.TransactionStartedEventHandler: notifies a DTM user interface that a transaction was started in its DTM.
using System;

namespace Fdt.Dtm
{
    public delegate void TransactionStartedEventHandler(object sender, EventArgs e);
}
