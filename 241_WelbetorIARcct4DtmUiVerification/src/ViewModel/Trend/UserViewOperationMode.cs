namespace Welbetor.IA.Rcct4.Dtm.Ui.Verification2.ViewModel.Trend
{
    /// <summary>
    /// Define action mode of Trending user maniplulation view 
    /// </summary>
    public enum UserViewOperationMode
    {
        /// <summary>
        /// Normal mode, hand pointer mode
        /// </summary>
        Normal,

        /// <summary>
        /// Zoom selection mode, rectangle pointer mode
        /// </summary>
        ZoomSelection,

        /// <summary>
        /// Move the trending position
        /// </summary>
        MovePosition
    }
}
