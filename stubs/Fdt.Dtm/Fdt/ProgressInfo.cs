// Stand-in for the FDT 2 standard library type Fdt.ProgressInfo: the progress of a running operation in percent, with an optional message.
namespace Fdt
{
    public class ProgressInfo
    {
        public ProgressInfo()
        {
        }

        public ProgressInfo(int percentComplete)
        {
            PercentComplete = percentComplete;
        }

        public int PercentComplete { get; set; }

        public string Message { get; set; }
    }
}
