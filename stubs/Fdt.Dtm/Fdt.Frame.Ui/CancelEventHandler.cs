// Stand-in for the FDT 2 standard library type Fdt.Frame.Ui.CancelEventHandler: called when the user cancels a progress display the frame shows for a DTM.
using System;

namespace Fdt.Frame.Ui
{
    public delegate void CancelEventHandler(object sender, EventArgs e);
}
