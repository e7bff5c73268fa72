namespace Welbetor.IA.Rcct4.Dtm.Ui.Verification2.ViewModel.Trend
{
    /// <summary>
    /// Define Trend step
    /// </summary>
    public enum TrendSteps
    {
        /// <summary>
        /// Trend
        /// </summary>
        Trend = 0,

        /// <summary>
        /// Report Graph
        /// </summary>
        ReportGraph = 1,

        /// <summary>
        /// Report
        /// </summary>
        Report = 2
    }
}
