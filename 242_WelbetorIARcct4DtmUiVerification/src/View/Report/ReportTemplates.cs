/*
 * Report layouts: Verification is 0 and TrendChart follows as 1.
 */
namespace Welbetor.IA.Rcct4.Dtm.Ui.Verification3.View.Report
{
    public enum ReportTemplates
    {
        Verification=0,

        TrendChart,
    }
}
