namespace Welbetor.IA.Rcct4.UI.Concentration.Advanced.ViewModel
{
    /// <summary>
    /// Struct indicating zoom range
    /// </summary>
    public struct ZoomRange
    {
        /// <summary>
        /// Gets or sets lower MV value
        /// </summary>
        public float LowMV { get; set; }

        /// <summary>
        /// Gets or sets higher MV value
        /// </summary>
        public float HighMV { get; set; }

        /// <summary>
        /// Gets or sets lower CV value
        /// </summary>
        public float LowCV { get; set; }

        /// <summary>
        /// Gets or sets higher CV value
        /// </summary>
        public float HighCV { get; set; }
    }
}
