namespace Welbetor.IA.Rcct4.Dtm.Ui.Verification2.ViewModel.Report
{
    /// <summary>
    /// Update Report Model
    /// </summary>
    /// <param name="viewModel">View model</param>
    public delegate void UpdateModel(ReportViewModel viewModel);
}
