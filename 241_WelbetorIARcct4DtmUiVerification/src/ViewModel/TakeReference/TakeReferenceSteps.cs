namespace Welbetor.IA.Rcct4.Dtm.Ui.Verification2.ViewModel.TakeReference
{
    /// <summary>
    /// Steps of Take Reference process
    /// </summary>
    public enum TakeReferenceSteps
    {
        /// <summary>
        /// Lifecycle of taking a reference, from start to finished or canceled.
        /// </summary>
        Start,

        Executing,

        Finished,

        Canceled
    }
}
