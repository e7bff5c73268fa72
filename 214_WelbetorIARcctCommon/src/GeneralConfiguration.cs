namespace Welbetor.IA.Rcct.Common
{
    /// <summary>
    /// Holds settings that apply across the whole tool, deserialized from the general configuration
    /// element.
    /// </summary>
    public class GeneralConfiguration
    {
        /// <summary>
        /// Gets or sets the export readable key.
        /// </summary>
        public string ExportReadableKey { get; set; }
    }
}
