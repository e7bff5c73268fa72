namespace Welbetor.IA.Rcct4.UI.Concentration.ConcentrationModel
{
    /// <summary>
    /// Additional information printed on the concentration reports; it is stored with the
    /// calculation result.
    /// </summary>
    public class AdditionalReportModel
    {
        /// <summary>
        /// Gets or sets the revision (calculation version) printed on the report.
        /// </summary>
        public string RevisionNumber { get; set; }
    }
}
