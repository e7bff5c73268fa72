/*
 * Receives an RCCTProgressInfo; BeginCalculate accepts one optionally.
 */
namespace Welbetor.RCCT.Common
{
    public delegate void ProgressCallback(RCCTProgressInfo progressInfo);
}
