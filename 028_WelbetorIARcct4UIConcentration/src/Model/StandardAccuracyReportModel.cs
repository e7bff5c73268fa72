namespace Welbetor.IA.Rcct4.UI.Concentration.Model
{
    /// <summary>
    /// One line of the standard accuracy report: the quantity and its formatted value.
    /// </summary>
    public class StandardAccuracyReportModel
    {
        public StandardAccuracyReportModel(string name, string value)
        {
            this.Name = name;
            this.Value = value;
        }

        /// <summary>
        /// Gets the quantity name.
        /// </summary>
        public string Name { get; private set; }

        /// <summary>
        /// Gets the formatted value.
        /// </summary>
        public string Value { get; private set; }
    }
}
