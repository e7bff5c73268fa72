// Stand-in for the FDT 2 standard library type Fdt.ProgressInfo<T>: progress that also carries the result gathered so far.
namespace Fdt
{
    public class ProgressInfo<T> : ProgressInfo
    {
        public ProgressInfo(int percentComplete, T intermediateResult) : base(percentComplete)
        {
            IntermediateResult = intermediateResult;
        }

        public T IntermediateResult { get; set; }
    }
}
