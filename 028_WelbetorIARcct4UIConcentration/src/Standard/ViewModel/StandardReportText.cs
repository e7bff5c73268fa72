namespace Welbetor.IA.Rcct4.UI.Concentration.Standard.ViewModel
{
    /// <summary>
    /// Texts of the standard report that depend on the input: the substance name and the
    /// reference temperature and temperature range headings with their unit.
    /// </summary>
    public class StandardReportText
    {
        /// <summary>
        /// Gets or sets the substance name.
        /// </summary>
        public string SubstanceName { get; set; }

        /// <summary>
        /// Gets or sets the reference temperature heading.
        /// </summary>
        public string ReferenceTemperature { get; set; }

        /// <summary>
        /// Gets or sets the temperature range heading.
        /// </summary>
        public string TemperatureRange { get; set; }
    }
}
