namespace Welbetor.IA.Rcct4.Dtm.Ui.Verification2.ViewModel.Standard
{
    /// <summary>
    /// Steps of Standard Verification process
    /// </summary>
    public enum StandardVerificationSteps
    {
        /// <summary>
        /// Lifecycle of the standard verification, from start to finished or canceled.
        /// </summary>
        Start,

        Executing,

        Finished,

        Canceled
    }
}
