// Stand-in for the FDT 2 standard library type Fdt.Dtm.Functions.StandardActionId: the standard actions a frame asks an open DTM user interface to do.
namespace Fdt.Dtm.Functions
{
    public enum StandardActionId
    {
        Apply,
        Close,
        Help,
        Undefined,
        Execute,
        ApplyAndCommit,
        Cancel,
        OK,
        ApplyAndClose,
        ReturnToHostWindow,
        Refresh,
        ApplyChanges,
        CloseRequest,
        Create,
        Rename,
        Copy,
        Save
    }
}
