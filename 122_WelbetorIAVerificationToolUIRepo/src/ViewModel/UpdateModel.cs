namespace Welbetor.IA.VerificationTool.UI.Report.ViewModel
{
    /// <summary>
    /// Handler of ReportViewModel.OnUpdateModel: the view rebuilds the report from the model passed.
    /// </summary>
    public delegate void UpdateModel(ReportViewModel viewModel);
}
