namespace Welbetor.IA.Rcct4.Dtm.Ui.Verification2.ViewModel.Trend
{
    /// <summary>
    /// Definition of direction lines moving when zooming
    /// </summary>
    public enum MoveTrendDirection
    {
        /// <summary>
        /// Move up
        /// </summary>
        Up,

        /// <summary>
        /// Move Down
        /// </summary>
        Down,
    }
}
