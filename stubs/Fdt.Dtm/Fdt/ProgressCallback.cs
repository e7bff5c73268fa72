// Stand-in for the FDT 2 standard library type Fdt.ProgressCallback: called during an asynchronous operation with its progress.
namespace Fdt
{
    public delegate void ProgressCallback(ProgressInfo progressInfo, object asyncState);
}
