// Stand-in for the FDT 2 standard library type Fdt.ProgressCallback<T>: called during an asynchronous operation with its progress and partial result.
namespace Fdt
{
    public delegate void ProgressCallback<T>(ProgressInfo<T> progressInfo, object asyncState);
}
