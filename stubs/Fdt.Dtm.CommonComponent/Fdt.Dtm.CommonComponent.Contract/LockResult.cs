// Stand-in for the FDT 2 Common Components type Fdt.Dtm.CommonComponent.Contract.LockResult: the result of starting a dataset transaction: whether the dataset is locked for this DTM, and why not.
namespace Fdt.Dtm.CommonComponent.Contract
{
    public class LockResult
    {
        public LockResult(bool isLocked, string message)
        {
            IsLocked = isLocked;
            Message = message;
        }

        public bool IsLocked { get; private set; }

        public string Message { get; private set; }
    }
}
