namespace Welbetor.IA.SELVATRA.Maintenance.UI.Model
{
    using System.Xml.Serialization;

    /// <summary>
    /// DisplayInfo Model. It used to display some important info when user opended the test.
    /// </summary>
    public class DisplayInfo
    {
        /// <summary>
        /// Gets or sets the display label of item.
        /// </summary>
        /// <value>
        /// The label message.
        /// </value>
        public string Label { get; set; }

        /// <summary>
        /// Gets or sets the original value of item.
        /// </summary>
        /// <value>
        /// The original value.
        /// </value>
        public string OriginalValue { get; set; }

        /// <summary>
        /// Gets or sets the current value of item.
        /// </summary>
        /// <value>
        /// The current value.
        /// </value>
        public string CurrentValue { get; set; }
    }
}
