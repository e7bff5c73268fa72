namespace Welbetor.IA.Rcct4.UI.Concentration.Advanced.ViewModel
{
    /// <summary>
    /// Class for Dataranges in Report.
    /// </summary>
    public class DataRange
    {
        /// <summary>
        /// Gets or sets UnitName.
        /// </summary>
        public string UnitName { get; set; }

        /// <summary>
        /// Gets or sets Min value.
        /// </summary>
        public string Min { get; set; }

        /// <summary>
        /// Gets or sets max value.
        /// </summary>
        public string Max { get; set; }
    }
}
