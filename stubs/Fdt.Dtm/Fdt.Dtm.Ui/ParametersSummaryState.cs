// Stand-in for the FDT 2 standard library type Fdt.Dtm.Ui.ParametersSummaryState: the overall state of the parameters a DTM user interface shows.
namespace Fdt.Dtm.Ui
{
    public enum ParametersSummaryState
    {
        Default,
        Modified,
        Invalid,
        Added,
        IsModified,
        PreSetFinished,
        UpdatedNotUpload,
        Checked,
        Failure,
        Invalidate
    }
}
