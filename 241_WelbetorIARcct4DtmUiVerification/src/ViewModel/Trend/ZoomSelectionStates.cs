namespace Welbetor.IA.Rcct4.Dtm.Ui.Verification2.ViewModel.Trend
{
    /// <summary>
    /// Zoom selection status define
    /// </summary>
    public enum ZoomSelectionStates
    {
        /// <summary>
        /// Disable zoom selection
        /// </summary>
        Disabled,

        /// <summary>
        /// Enable zoom selection
        /// </summary>
        Enabled
    }
}
