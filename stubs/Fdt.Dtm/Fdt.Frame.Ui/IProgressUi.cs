// Stand-in for the FDT 2 standard library type Fdt.Frame.Ui.IProgressUi: a progress display the frame shows for a DTM; disposing it closes the display.
using System;

namespace Fdt.Frame.Ui
{
    public interface IProgressUi : IDisposable
    {
        void UpdateProgress(ProgressInfo progressInfo);
    }
}
