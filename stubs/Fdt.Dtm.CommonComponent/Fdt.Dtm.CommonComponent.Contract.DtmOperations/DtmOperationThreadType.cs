// Stand-in for the FDT 2 Common Components type Fdt.Dtm.CommonComponent.Contract.DtmOperations.DtmOperationThreadType: the thread a started DtmOperation's body runs on.
namespace Fdt.Dtm.CommonComponent.Contract.DtmOperations
{
    public enum DtmOperationThreadType
    {
        Caller,
        Ui,
        Background,
        /// <summary>The thread that raises the DTM's events.</summary>
        EventThread,
        /// <summary>A thread of the operation generator (a worker thread).</summary>
        Generator
    }
}
