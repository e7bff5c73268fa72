/*
 * Names three trend steps: Trend, ReportGraph and Report, with Trend as the default value 0.
 */
namespace Welbetor.IA.Rcct4.Dtm.Ui.Verification3.ViewModel.Trend
{
    public enum TrendSteps
    {
        Trend,
        ReportGraph,
        Report
    }
}
