/*
 * Delegate that receives an RCCTProgressInfo, which carries a progress message and a percent
 * complete.
 */
namespace Welbetor.IA.Rcct.Common
{
    public delegate void ProgressCallback(RCCTProgressInfo progressInfo);
}
