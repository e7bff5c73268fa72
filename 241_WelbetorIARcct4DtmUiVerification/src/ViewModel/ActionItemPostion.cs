namespace Welbetor.IA.Rcct4.Dtm.Ui.Verification2.ViewModel
{
    /// <summary>
    /// Position to order action
    /// </summary>
    public enum ActionItemPostion
    {
        /// <summary>
        /// Right Pane
        /// </summary>
        Right,

        /// <summary>
        /// Left Pane
        /// </summary>
        Left
    } 
}
