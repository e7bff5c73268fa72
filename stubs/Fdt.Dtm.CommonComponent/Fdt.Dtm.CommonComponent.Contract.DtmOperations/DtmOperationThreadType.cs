// Stand-in for the FDT 2 Common Components type Fdt.Dtm.CommonComponent.Contract.DtmOperations.DtmOperationThreadType: the thread a started DtmOperation's body runs on.
namespace Fdt.Dtm.CommonComponent.Contract.DtmOperations
{
    public enum DtmOperationThreadType
    {
        Caller,
        Ui,
        Background
    }
}
