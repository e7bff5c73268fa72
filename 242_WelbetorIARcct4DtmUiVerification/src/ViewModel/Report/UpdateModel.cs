/*
 * Callback type that receives a ReportViewModel to update.
 */
namespace Welbetor.IA.Rcct4.Dtm.Ui.Verification3.ViewModel.Report
{
    public delegate void UpdateModel(ReportViewModel viewModel);

}
