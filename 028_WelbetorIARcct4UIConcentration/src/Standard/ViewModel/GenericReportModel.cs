namespace Welbetor.IA.Rcct4.UI.Concentration.Standard.ViewModel
{
    /// <summary>
    /// A name/value row of a report table.
    /// </summary>
    public class GenericReportModel
    {
        public GenericReportModel(string name, string value)
        {
            this.Name = name;
            this.Value = value;
        }

        /// <summary>
        /// Gets the row name.
        /// </summary>
        public string Name { get; private set; }

        /// <summary>
        /// Gets the row value.
        /// </summary>
        public string Value { get; private set; }
    }
}
