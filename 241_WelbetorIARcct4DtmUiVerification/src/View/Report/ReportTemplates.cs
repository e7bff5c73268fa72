namespace Welbetor.IA.Rcct4.Dtm.Ui.Verification2.View.Report
{
    /// <summary>
    /// Types of template
    /// </summary>
    public enum ReportTemplates
    {
        /// <summary>
        /// Verification type
        /// </summary>
        Verification,

        /// <summary>
        /// Trend type
        /// </summary>
        TrendChart
    }
}
