namespace Welbetor.IA.Rcct4.Dtm.Ui.Verification2.ViewModel.TubeHealthCheck
{
    /// <summary>
    /// Steps of Tube Health Check
    /// </summary>
    public enum TubeHealthCheckSteps
    {
        /// <summary>
        /// Lifecycle of the tube health check, from start to finished or canceled.
        /// </summary>
        Start,

        Executing,

        Finished,

        Canceled
    }
}
